// Stand-in for Redemption.RDOStore (the Redemption MAPI library).
// A store of the Outlook stand-in's mailbox; on Exchange it is an RDOExchangeMailboxStore.
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOStore : IRDOStore
    {
    }

    public class RDOStoreClass : RDOStore
    {
        protected readonly RDOSessionClass Session;
        protected readonly StoreClass Store;

        internal RDOStoreClass(RDOSessionClass session, StoreClass store)
        {
            Session = session;
            Store = store;
        }

        internal static RDOStore For(RDOSessionClass session, StoreClass store) =>
            store.ExchangeStoreType == OlExchangeStoreType.olNotExchange ? new RDOStoreClass(session, store) : new RDOExchangeMailboxStoreClass(session, store);

        public MAPIFields Fields => new MAPIFields(Store.Props);
        public string Name => Store.DisplayName;
        public string EntryID => Store.StoreID;
        public TxStoreKind StoreKind => Store.ExchangeStoreType == OlExchangeStoreType.olNotExchange ? TxStoreKind.skPstUnicode : TxStoreKind.skPrimaryExchangeMailbox;
        public bool Default => Session.Ns.Stores[1] == Store;
        public RDOFolder IPMRootFolder => new RDOFolderClass(Session, Store.Root);

        /// <summary>The account whose mailbox this is.</summary>
        public RDOAccount StoreAccount => Session.Ns.Accounts.Cast<AccountClass>().Select(a => new RDOAccountClass(Session, a)).FirstOrDefault();

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) => new RDOFolderClass(Session, (FolderClass)Store.GetDefaultFolder((OlDefaultFolders)(int)FolderType));
    }
}
