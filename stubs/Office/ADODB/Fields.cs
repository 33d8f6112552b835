// Stand-in for ADODB.Fields (ADO, Microsoft ActiveX Data Objects).
namespace ADODB
{
    public interface Fields
    {
        Field this[object Index] { get; }
    }

    public class FieldsClass : Fields
    {
        private readonly string[] _names;
        private readonly object[] _values;

        internal FieldsClass(string[] names, object[] values)
        {
            _names = names;
            _values = values;
        }

        /// <summary>By column name or 0-based position.</summary>
        public Field this[object Index]
        {
            get
            {
                int i = Index is string name ? System.Array.FindIndex(_names, n => string.Equals(n, name, System.StringComparison.OrdinalIgnoreCase)) : System.Convert.ToInt32(Index);
                if (i < 0 || i >= _names.Length) throw new System.ArgumentException("Item cannot be found in the collection.");
                return new FieldClass(_values[i]);
            }
        }
    }
}
