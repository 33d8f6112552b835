// Stand-in for Microsoft.Office.Interop.Outlook.AddressEntry (the Outlook object model; Outlook is the host program).
// An address book entry: an SMTP address, or an Exchange user whose address is a directory path.
namespace Microsoft.Office.Interop.Outlook
{
    public interface AddressEntry
    {
        string ID { get; }
        string Name { get; }
        string Address { get; }
        string Type { get; }
        OlDisplayType DisplayType { get; }
        OlAddressEntryUserType AddressEntryUserType { get; }
        AddressEntries Members { get; }
        PropertyAccessor PropertyAccessor { get; }
        ExchangeUser GetExchangeUser();
        ExchangeDistributionList GetExchangeDistributionList();
    }

    public class AddressEntryClass : AddressEntry
    {
        internal AddressEntryClass(NameSpaceClass session, string name, string smtpAddress)
        {
            Session = session;
            Name = string.IsNullOrEmpty(name) ? smtpAddress : name;
            SmtpAddress = smtpAddress;
            PropertyAccessor = new PropertyAccessorClass(id => id == 0x39FE ? SmtpAddress : id == 0x3001 ? Name : id == 0x3002 ? Type : id == 0x3003 ? Address : null);
        }

        internal NameSpaceClass Session { get; }
        internal string SmtpAddress { get; }
        internal bool IsExchange { get; set; }

        public string ID { get; } = NameSpaceClass.NewEntryId();
        public string Name { get; }
        public string Address => IsExchange ? "/o=Stand-in/ou=Exchange Administrative Group/cn=Recipients/cn=" + SmtpAddress.Split('@')[0] : SmtpAddress;
        public string Type => IsExchange ? "EX" : "SMTP";
        public OlDisplayType DisplayType => OlDisplayType.olUser;
        public OlAddressEntryUserType AddressEntryUserType => IsExchange ? OlAddressEntryUserType.olExchangeUserAddressEntry : OlAddressEntryUserType.olSmtpAddressEntry;

        /// <summary>Members of a distribution list; the stand-in's address book holds people only.</summary>
        public AddressEntries Members => null;

        public PropertyAccessor PropertyAccessor { get; }

        public ExchangeUser GetExchangeUser() => IsExchange ? new ExchangeUserClass(this) : null;

        /// <summary>The address book holds people only.</summary>
        public ExchangeDistributionList GetExchangeDistributionList() => null;
    }
}
