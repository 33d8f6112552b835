// Stand-in for ADODB.Field (ADO, Microsoft ActiveX Data Objects).
namespace ADODB
{
    public interface Field
    {
        object Value { get; }
    }

    public class FieldClass : Field
    {
        internal FieldClass(object value) { Value = value; }

        public object Value { get; }
    }
}
