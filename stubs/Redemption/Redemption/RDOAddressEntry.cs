// Stand-in for Redemption.RDOAddressEntry (the Redemption MAPI library).
// An entry of the Outlook stand-in's address book. The book holds names and addresses only: no job or phone
// details, and no contact items behind them.
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public interface RDOAddressEntry : IRDOAddressEntry
    {
    }

    public class RDOAddressEntryClass : RDOAddressEntry
    {
        private readonly AddressEntryClass _entry;

        internal RDOAddressEntryClass(RDOSessionClass session, AddressEntryClass entry) { _entry = entry; }

        public string EntryID => _entry.ID;
        public string Name => _entry.Name;
        public string Address => _entry.Address;
        public string SMTPAddress => _entry.SmtpAddress;
        public string Type => _entry.Type;
        public int DisplayType => (int)rdoDisplayType.DT_MailUser;
        public string JobTitle => string.Empty;
        public string Department => string.Empty;
        public string CompanyName => string.Empty;
        public string MobileTelephoneNumber => string.Empty;
        public string BusinessTelephoneNumber => string.Empty;
        public IRDOContactItem GetContact() => null;
    }
}
