// Stand-in for Redemption.RDOExchangeMailboxStore (the Redemption MAPI library).
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOExchangeMailboxStore : RDOStore
    {
        RDOAddressEntry Owner { get; }
    }

    public class RDOExchangeMailboxStoreClass : RDOStoreClass, RDOExchangeMailboxStore
    {
        internal RDOExchangeMailboxStoreClass(RDOSessionClass session, StoreClass store) : base(session, store) { }

        /// <summary>The mailbox is the session user's own.</summary>
        public RDOAddressEntry Owner => Session.CurrentUser;
    }
}
