// Stand-in for Microsoft.Office.Interop.Outlook.NameSpace (the Outlook object model; Outlook is the host program).
// The MAPI session: one mailbox store of the current user, its account and an address book of the people met.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public interface NameSpace : _NameSpace
    {
    }

    public class NameSpaceClass : NameSpace
    {
        private readonly StoresClass _stores = new StoresClass();
        private readonly AccountsClass _accounts = new AccountsClass();
        private readonly List<AddressEntryClass> _addressBook = new List<AddressEntryClass>();

        /// <summary>On an Exchange mailbox the user is an Exchange directory entry; the mailbox is kept in Cached Exchange
        /// Mode, as Outlook sets an Exchange account up (its store offline-capable: PR_STORE_OFFLINE).</summary>
        internal NameSpaceClass(ApplicationClass app, string userName, string smtpAddress, bool exchange)
        {
            App = app;
            CurrentUserEntry = AddressEntryFor(userName, smtpAddress);
            CurrentUserEntry.IsExchange = exchange;
            var store = new StoreClass(this, "Mailbox - " + userName);
            if (exchange)
            {
                store.ExchangeStoreType = OlExchangeStoreType.olPrimaryExchangeMailbox;
                store.Props.SetProperty(PropertyAccessorClass.Tag(0x6632, "000B"), true);
            }
            _stores.List.Add(store);
            _accounts.List.Add(new AccountClass(this, smtpAddress, CurrentUserEntry));
        }

        internal ApplicationClass App { get; }
        internal AddressEntryClass CurrentUserEntry { get; }
        internal StoreClass DefaultStore => (StoreClass)_stores[1];

        public Recipient CurrentUser => new RecipientClass(this, CurrentUserEntry);
        public Accounts Accounts => _accounts;
        public Stores Stores => _stores;

        /// <summary>The session object handed to MAPI libraries such as Redemption.</summary>
        public object MAPIOBJECT => this;

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => DefaultStore.GetDefaultFolder(FolderType);

        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null) =>
            AllFolders().SelectMany(f => f.ItemList).FirstOrDefault(i => i.EntryID == EntryIDItem)
            ?? throw new ArgumentException("The item with entry id " + EntryIDItem + " could not be found.");

        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null) =>
            AllFolders().FirstOrDefault(f => f.EntryID == EntryIDFolder)
            ?? throw new ArgumentException("The folder with entry id " + EntryIDFolder + " could not be found.");

        internal IEnumerable<FolderClass> AllFolders() => _stores.List.Cast<StoreClass>().SelectMany(s => s.Root.Descendants());

        public Recipient CreateRecipient(string RecipientName) => new RecipientClass(this, RecipientName);

        /// <summary>Opens a message file written by SaveAs as an item outside any folder.</summary>
        public object OpenSharedItem(string Path) => MsgFile.Read(this, Path);

        public SelectNamesDialog GetSelectNamesDialog() => new SelectNamesDialogClass(this);

        /// <summary>Finds a name or address in the address book; unknown names stay unresolved (null).</summary>
        internal AddressEntryClass Resolve(string nameOrAddress)
        {
            if (string.IsNullOrEmpty(nameOrAddress)) return null;
            var found = _addressBook.FirstOrDefault(e => string.Equals(e.SmtpAddress, nameOrAddress, StringComparison.OrdinalIgnoreCase)
                                                     || string.Equals(e.Address, nameOrAddress, StringComparison.OrdinalIgnoreCase)
                                                     || string.Equals(e.Name, nameOrAddress, StringComparison.OrdinalIgnoreCase));
            return found ?? (nameOrAddress.Contains("@") ? AddressEntryFor(nameOrAddress, nameOrAddress) : null);
        }

        /// <summary>The address book entry of an SMTP address, added on first use.</summary>
        internal AddressEntryClass AddressEntryFor(string name, string smtpAddress)
        {
            var entry = _addressBook.FirstOrDefault(e => string.Equals(e.SmtpAddress, smtpAddress, StringComparison.OrdinalIgnoreCase));
            if (entry == null) _addressBook.Add(entry = new AddressEntryClass(this, name, smtpAddress));
            return entry;
        }

        internal IEnumerable<AddressEntryClass> AddressBook => _addressBook;

        internal static string NewEntryId() => Guid.NewGuid().ToString("N").ToUpperInvariant();
    }
}
