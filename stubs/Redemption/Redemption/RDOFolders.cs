// Stand-in for Redemption.RDOFolders (the Redemption MAPI library).
using System;
using System.Collections;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOFolders : IEnumerable
    {
        int Count { get; }
        RDOFolder this[object Index] { get; }
        RDOFolder get__Item(object Index);
        RDOFolder Add(string Name, object Type = null);
    }

    public class RDOFoldersClass : RDOFolders
    {
        private readonly RDOSessionClass _session;
        private readonly FolderClass _parent;

        internal RDOFoldersClass(RDOSessionClass session, FolderClass parent)
        {
            _session = session;
            _parent = parent;
        }

        private RDOFolder[] All() => _parent.Folders.Cast<FolderClass>().Select(f => (RDOFolder)new RDOFolderClass(_session, f)).ToArray();

        public int Count => _parent.Folders.Count;

        /// <summary>By 1-based position, or by name (null when there is no such folder).</summary>
        public RDOFolder this[object Index] => Index is string name
            ? All().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
            : All()[Convert.ToInt32(Index) - 1];

        public RDOFolder get__Item(object Index) => this[Index];

        /// <summary>A new sub-folder; Type (a default folder kind) makes it a calendar or contacts folder.</summary>
        public RDOFolder Add(string Name, object Type = null)
        {
            var kind = Type == null ? 0 : Convert.ToInt32(Type);
            var itemType = kind == (int)OlDefaultFolders.olFolderCalendar ? OlItemType.olAppointmentItem
                : kind == (int)OlDefaultFolders.olFolderContacts ? OlItemType.olContactItem : _parent.DefaultItemType;
            return new RDOFolderClass(_session, _parent.AddFolder(Name, itemType));
        }

        public IEnumerator GetEnumerator() => All().GetEnumerator();
    }
}
