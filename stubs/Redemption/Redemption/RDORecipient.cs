// Stand-in for Redemption.RDORecipient (the Redemption MAPI library).
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDORecipient : IRDORecipient
    {
    }

    public class RDORecipientClass : RDORecipient
    {
        private readonly RDOSessionClass _session;
        private readonly RecipientClass _recipient;

        internal RDORecipientClass(RDOSessionClass session, RecipientClass recipient)
        {
            _session = session;
            _recipient = recipient;
        }

        public string Name => _recipient.Name;
        public string Address => _recipient.Address;
        public string SMTPAddress => _recipient.Entry?.SmtpAddress;
        public string EntryID => _recipient.EntryID;
        public int Type { get => _recipient.Type; set => _recipient.Type = value; }
        public int DisplayType => (int)rdoDisplayType.DT_MailUser;
        public RDOAddressEntry AddressEntry => _recipient.Entry == null ? null : new RDOAddressEntryClass(_session, _recipient.Entry);
        public void Delete() => _recipient.Delete();
    }
}
