// Stand-in for ADODB.Recordset (ADO, Microsoft ActiveX Data Objects), as Redemption's MAPITable returns it.
// A read-only list of records walked forward.
namespace ADODB
{
    public interface Recordset
    {
        bool EOF { get; }
        Fields Fields { get; }
        void MoveNext();
    }

    public class RecordsetClass : Recordset
    {
        private readonly string[] _names;
        private readonly object[][] _rows;
        private int _at;

        internal RecordsetClass(string[] names, object[][] rows)
        {
            _names = names;
            _rows = rows;
        }

        public bool EOF => _at >= _rows.Length;

        /// <summary>The fields of the current record.</summary>
        public Fields Fields => EOF ? throw new System.InvalidOperationException("Either BOF or EOF is True.") : new FieldsClass(_names, _rows[_at]);

        public void MoveNext() => _at++;
    }
}
