// Stand-in for Microsoft.Office.Interop.Outlook.Folder (the Outlook object model; Outlook is the host program).
// A mailbox folder: its items, its sub-folders, its path under the store.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Folder : MAPIFolder
    {
    }

    public class FolderClass : Folder
    {
        private readonly FoldersClass _folders;
        private readonly ItemsClass _items;

        internal FolderClass(StoreClass store, FolderClass parent, string name, OlItemType itemType)
        {
            StoreObject = store;
            ParentFolder = parent;
            Name = name;
            DefaultItemType = itemType;
            _folders = new FoldersClass();
            _items = new ItemsClass(this);
        }

        internal StoreClass StoreObject { get; }
        internal FolderClass ParentFolder { get; private set; }
        internal List<OlItemClass> ItemList => _items.List.Cast<OlItemClass>().ToList();
        internal ItemsClass ItemsCollection => _items;
        internal List<MAPIFolder> FolderList => _folders.List;
        internal PropertyAccessorClass Props { get; } = new PropertyAccessorClass(null);

        public string Name { get; set; }
        public string EntryID { get; } = NameSpaceClass.NewEntryId();
        public string StoreID => StoreObject.StoreID;
        public object Parent => (object)ParentFolder ?? StoreObject.Session;
        public Store Store => StoreObject;
        public Folders Folders => _folders;
        public Items Items => _items;
        public OlItemType DefaultItemType { get; }
        public string DefaultMessageClass => DefaultItemType == OlItemType.olAppointmentItem ? "IPM.Appointment"
            : DefaultItemType == OlItemType.olContactItem ? "IPM.Contact" : "IPM.Note";
        public string WebViewURL { get; set; } = string.Empty;
        public string FullFolderPath => ParentFolder == null ? "\\\\" + Name : ParentFolder.FullFolderPath + "\\" + Name;

        /// <summary>Deleting moves the folder under Deleted Items, or removes it for good from there.</summary>
        public void Delete()
        {
            var deleted = (FolderClass)StoreObject.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            ParentFolder?._folders.List.Remove(this);
            if (ParentFolder == deleted || ParentFolder == null) return;
            ParentFolder = deleted;
            deleted._folders.List.Add(this);
        }

        internal FolderClass AddFolder(string name, OlItemType itemType)
        {
            var folder = new FolderClass(StoreObject, this, name, itemType);
            _folders.List.Add(folder);
            return folder;
        }

        internal IEnumerable<FolderClass> Descendants() =>
            new[] { this }.Concat(_folders.List.Cast<FolderClass>().SelectMany(f => f.Descendants()));

        internal bool IsDefault(OlDefaultFolders type) => StoreObject.GetDefaultFolder(type) == this;
    }
}
