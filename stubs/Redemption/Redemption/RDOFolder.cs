// Stand-in for Redemption.RDOFolder (the Redemption MAPI library).
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOFolder : IRDOFolder
    {
    }

    public class RDOFolderClass : RDOFolder2
    {
        private readonly RDOSessionClass _session;

        internal RDOFolderClass(RDOSessionClass session, FolderClass folder)
        {
            _session = session;
            Folder = folder;
        }

        internal FolderClass Folder { get; }

        public MAPIFields Fields => new MAPIFields(Folder.Props);
        public RDOSession Session => _session;
        public string Name { get => Folder.Name; set => Folder.Name = value; }
        public string EntryID => Folder.EntryID;

        /// <summary>Null above the top of the folder tree.</summary>
        public RDOFolder Parent => Folder.ParentFolder == null ? null : new RDOFolderClass(_session, Folder.ParentFolder);

        public RDOStore Store => RDOStoreClass.For(_session, Folder.StoreObject);
        public RDOFolders Folders => new RDOFoldersClass(_session, Folder);
        public RDOItems Items => new RDOItemsClass(_session, Folder);
        public int DefaultItemType => (int)Folder.DefaultItemType;
        public string DefaultMessageClass => Folder.DefaultMessageClass;
        public rdoFolderKind FolderKind => Folder.ParentFolder == null ? rdoFolderKind.fkRoot : rdoFolderKind.fkGeneric;
        public string WebViewURL { get => Folder.WebViewURL; set => Folder.WebViewURL = value; }
        public void Delete() => Folder.Delete();

        /// <summary>Deletes the folder's items (and with DeleteHiddenMessages, its sub-folders too).</summary>
        public void EmptyFolder(object DeleteHiddenMessages = null)
        {
            foreach (OlItemClass item in Folder.ItemList) item.Remove();
            if (DeleteHiddenMessages is bool all && all)
                foreach (FolderClass sub in Folder.Folders) Folder.FolderList.Remove(sub);
        }

        public RDOFolderSynchronizer ExchangeSynchonizer => new RDOFolderSynchronizerClass(_session, Folder);
    }
}
