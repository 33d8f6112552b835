// Stand-in for Redemption.RDOSession (the Redemption MAPI library).
// A MAPI session on the mailbox of the Outlook session given as MAPIOBJECT.
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOSession : IRDOSession
    {
    }

    public class RDOSessionClass : RDOSession
    {
        private NameSpaceClass _ns;

        /// <summary>The Outlook session (NameSpace.MAPIOBJECT) to work on.</summary>
        public object MAPIOBJECT
        {
            get => _ns;
            set => _ns = value as NameSpaceClass ?? throw new ArgumentException("Not a MAPI session.");
        }

        internal NameSpaceClass Ns => _ns ?? throw new InvalidOperationException("The session is not logged on.");

        public RDOStores Stores => new RDOStoresClass(this);
        public RDOAccounts Accounts => new RDOAccountsClass(this);
        public RDOAddressEntry CurrentUser => new RDOAddressEntryClass(this, Ns.CurrentUserEntry);
        public RDOAddressBook AddressBook => new RDOAddressBookClass(this);
        public rdoExchangeConnectionMode ExchangeConnectionMode =>
            ((StoreClass)Ns.Stores[1]).ExchangeStoreType == OlExchangeStoreType.olNotExchange ? rdoExchangeConnectionMode.olNoExchange : rdoExchangeConnectionMode.olOnline;

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) => Folder(Ns.GetDefaultFolder((OlDefaultFolders)(int)FolderType));

        public RDOFolder GetFolderFromID(string EntryID, object EntryIDStore = null, object Flags = null) => Folder(Ns.GetFolderFromID(EntryID));

        /// <summary>A path such as "\\Mailbox - user\Inbox\Sub" (store name, then folder names); null when there is none.</summary>
        public RDOFolder GetFolderFromPath(string FolderPath)
        {
            var names = FolderPath.Trim('\\').Split('\\');
            var folder = Ns.AllFolders().FirstOrDefault(f => f.ParentFolder == null && f.Name == names[0]);
            foreach (var name in names.Skip(1))
                folder = folder?.Folders.Cast<FolderClass>().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            return folder == null ? null : Folder(folder);
        }

        public RDOMail GetMessageFromID(string EntryIDMessage, object EntryIDStore = null, object Flags = null) =>
            new RDOMailClass(this, (OlItemClass)Ns.GetItemFromID(EntryIDMessage));

        /// <summary>Opens a message file (or, with CreateNew, a new empty message to be saved there).</summary>
        public RDOMail GetMessageFromMsgFile(string FileName, object CreateNew = null) =>
            new RDOMailClass(this, CreateNew is bool b && b && !File.Exists(FileName) ? (OlItemClass)Ns.App.CreateItem(OlItemType.olMailItem) : MsgFile.Read(Ns, FileName), FileName);

        public RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null)
        {
            var entry = Ns.AddressBook.FirstOrDefault(e => e.ID == EntryID) ?? throw new ArgumentException("No address entry with id " + EntryID);
            return new RDOAddressEntryClass(this, entry);
        }

        public object GetRDOObjectFromOutlookObject(object OutlookObject, object ShareSession = null)
        {
            switch (OutlookObject)
            {
                case OlItemClass item: return new RDOMailClass(this, item);
                case FolderClass folder: return Folder(folder);
                case StoreClass store: return RDOStoreClass.For(this, store);
                case AddressEntryClass entry: return new RDOAddressEntryClass(this, entry);
                default: throw new ArgumentException("Not an Outlook object: " + OutlookObject);
            }
        }

        public bool CompareEntryIDs(string EntryID1, string EntryID2) => string.Equals(EntryID1, EntryID2, StringComparison.OrdinalIgnoreCase);

        internal RDOFolder Folder(MAPIFolder folder) => new RDOFolderClass(this, (FolderClass)folder);
    }
}
