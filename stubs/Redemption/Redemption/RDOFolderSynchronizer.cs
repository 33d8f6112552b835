// Stand-in for Redemption.RDOFolderSynchronizer (the Redemption MAPI library).
// Lists the messages of a folder that changed since a synchronization state; an empty state lists them all.
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOFolderSynchronizer
    {
        RDOSyncMessagesCollection SyncItems(string SyncData, object Flags = null);
    }

    public class RDOFolderSynchronizerClass : RDOFolderSynchronizer
    {
        private readonly RDOSessionClass _session;
        private readonly FolderClass _folder;

        internal RDOFolderSynchronizerClass(RDOSessionClass session, FolderClass folder)
        {
            _session = session;
            _folder = folder;
        }

        /// <summary>The stand-in keeps no synchronization state, so every message is listed.</summary>
        public RDOSyncMessagesCollection SyncItems(string SyncData, object Flags = null) =>
            new RDOSyncMessagesCollectionClass(_folder.ItemList.Select(i => (RDOSyncMessageItem)new RDOSyncMessageItemClass(_session, i)).ToArray());
    }
}
