// Stand-in for Redemption.RDOAccount (the Redemption MAPI library).
// The mail account of the Outlook stand-in's mailbox: Exchange, or SMTP otherwise.
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOAccount : IRDOMAPIAccount
    {
    }

    public class RDOAccountClass : RDOAccount
    {
        private readonly RDOSessionClass _session;
        private readonly AccountClass _account;
        private readonly PropertyAccessorClass _props;

        internal RDOAccountClass(RDOSessionClass session, AccountClass account)
        {
            _session = session;
            _account = account;
            // PR_IDENTITY_ENTRYID (0x2002) is the entry id of the account's user.
            _props = new PropertyAccessorClass(id => id == 0x2002 ? account.User.ID : null);
        }

        public MAPIFields Fields => new MAPIFields(_props);
        public string Name => _account.DisplayName;
        public string ID => _account.ID;
        public rdoAccountType AccountType => _account.User.IsExchange ? rdoAccountType.rdoExchange : rdoAccountType.rdoSmtp;
        public string AccountTypeStr => _account.User.IsExchange ? "Microsoft Exchange" : "POP/SMTP";
        public RDOAddressEntry CurrentUser => new RDOAddressEntryClass(_session, _account.User);
    }
}
