// Stand-in for Redemption.MAPITable (the Redemption MAPI library).
// The rows of MAPI properties behind a collection (messages of a folder, recipients of a message). The Filter
// restriction and Sort order apply to the collection; Columns only names the columns wanted. ExecSQL runs a query
//   SELECT "<schema name>" AS <column>, ... FROM <table>
// and gives an ADO recordset of those columns, one record a row.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ADODB;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface MAPITable
    {
        string Columns { get; set; }
        TableFilter Filter { get; }
        void Sort(object Columns, object Descending = null);
        object ExecSQL(string SQLCommand);
    }

    public class MAPITableClass : MAPITable
    {
        private readonly Func<PropertyAccessorClass[]> _rows;
        private readonly TableFilterClass _filter = new TableFilterClass();
        private string _sortBy;
        private bool _descending;

        internal MAPITableClass(Func<PropertyAccessorClass[]> rows) { _rows = rows; }

        public string Columns { get; set; }
        public TableFilter Filter => _filter;

        /// <summary>Sorts by a field of the rows (such as CreationTime) or a property tag.</summary>
        public void Sort(object Columns, object Descending = null)
        {
            _sortBy = Columns is int tag ? PropertyAccessorClass.NameOf(tag) : Convert.ToString(Columns);
            _descending = Descending is bool d && d;
        }

        /// <summary>The rows of the collection the restriction keeps, in the sort order.</summary>
        internal IEnumerable<T> Apply<T>(IEnumerable<T> rows, Func<T, PropertyAccessorClass> props, Func<T, string, object> field)
        {
            var kept = rows.Where(r => _filter.Keeps(props(r)));
            if (_sortBy == null) return kept;
            Func<T, object> key = r => field(r, _sortBy);
            return _descending ? kept.OrderByDescending(key) : kept.OrderBy(key);
        }

        public object ExecSQL(string SQLCommand)
        {
            var select = Regex.Match(SQLCommand, @"^\s*SELECT\s+(.*?)\s+FROM\s+\S+\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!select.Success) throw new ArgumentException("Unsupported query: " + SQLCommand);
            var columns = Regex.Matches(select.Groups[1].Value, @"""([^""]+)""\s+AS\s+(\w+)", RegexOptions.IgnoreCase).Cast<Match>()
                .Select(m => new { Property = m.Groups[1].Value, Name = m.Groups[2].Value }).ToArray();
            return new RecordsetClass(columns.Select(c => c.Name).ToArray(),
                _rows().Where(_filter.Keeps).Select(r => columns.Select(c => r.Get(c.Property)).ToArray()).ToArray());
        }
    }
}
