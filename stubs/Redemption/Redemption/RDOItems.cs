// Stand-in for Redemption.RDOItems (the Redemption MAPI library).
// The messages of a folder. Find takes a filter such as "Subject = 'x' OR SenderEmailAddress = 'y'" (fields of the
// message compared for equality, joined by AND / OR); ItemAdd is raised for each message that lands in the folder.
// The MAPITable's restriction and sort order apply to what the collection lists.
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOItems : IRDOItems
    {
        event IRDOItemsEvents_ItemAddEventHandler ItemAdd;
    }

    public class RDOItemsClass : RDOItems
    {
        private readonly RDOSessionClass _session;
        private readonly FolderClass _folder;
        private IRDOItemsEvents_ItemAddEventHandler _itemAdd;
        private MAPITableClass _table;

        internal RDOItemsClass(RDOSessionClass session, FolderClass folder)
        {
            _session = session;
            _folder = folder;
        }

        public event IRDOItemsEvents_ItemAddEventHandler ItemAdd
        {
            add { if (_itemAdd == null) _folder.ItemsCollection.ItemAdd += OnItemAdd; _itemAdd += value; }
            remove { _itemAdd -= value; if (_itemAdd == null) _folder.ItemsCollection.ItemAdd -= OnItemAdd; }
        }

        private void OnItemAdd(object item) => _itemAdd?.Invoke(new RDOMailClass(_session, (OlItemClass)item));

        /// <summary>The folder's messages as the table's restriction and sort leave them.</summary>
        private RDOMail[] All() => (_table == null ? _folder.ItemList : _table.Apply(_folder.ItemList, i => i.Props, (i, field) => typeof(OlItemClass).GetProperty(field)?.GetValue(i, null) ?? i.Props.Get(field)))
            .Select(i => (RDOMail)new RDOMailClass(_session, i)).ToArray();

        public MAPITable MAPITable => _table ?? (_table = new MAPITableClass(() => _folder.ItemList.Select(i => i.Props).ToArray()));

        public int Count => All().Length;
        public RDOMail this[object Index] => All()[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => All().GetEnumerator();

        /// <summary>A new message of the given class, filed in this folder when saved.</summary>
        public RDOMail Add(object Type = null)
        {
            var item = (OlItemClass)_session.Ns.App.CreateItem(OlItemType.olMailItem);
            item.MessageClass = Type as string ?? "IPM.Note";
            item.PendingFolder = _folder;
            return new RDOMailClass(_session, item);
        }

        /// <summary>The first message matching the filter; null when none does.</summary>
        public RDOMail Find(string Filter)
        {
            var terms = Regex.Split(Filter, @"\s+OR\s+", RegexOptions.IgnoreCase)
                .Select(or => Regex.Split(or, @"\s+AND\s+", RegexOptions.IgnoreCase)
                    .Select(t => Regex.Match(t.Trim(), @"^\[?""?([^""\]=]+)""?\]?\s*=\s*'((?:[^']|'')*)'$")).ToArray()).ToArray();
            return All().FirstOrDefault(m => terms.Any(and => and.All(t => t.Success && Matches((RDOMailClass)m, t.Groups[1].Value.Trim(), t.Groups[2].Value.Replace("''", "'")))));
        }

        private static bool Matches(RDOMailClass m, string field, string value)
        {
            var property = typeof(RDOMailClass).GetProperty(field);
            var actual = property != null ? property.GetValue(m, null) : m.Fields[field];
            return string.Equals(Convert.ToString(actual), value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
