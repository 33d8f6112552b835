// Stand-in for Microsoft.Office.Interop.Outlook.ExchangeUser (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface ExchangeUser
    {
        string Name { get; }
        string FirstName { get; }
        string LastName { get; }
        string PrimarySmtpAddress { get; }
    }

    public class ExchangeUserClass : ExchangeUser
    {
        private readonly AddressEntryClass _entry;

        internal ExchangeUserClass(AddressEntryClass entry) { _entry = entry; }

        public string Name => _entry.Name;
        public string FirstName => _entry.Name.Split(' ')[0];
        public string LastName => _entry.Name.Contains(" ") ? _entry.Name.Substring(_entry.Name.IndexOf(' ') + 1) : string.Empty;
        public string PrimarySmtpAddress => _entry.SmtpAddress;
    }
}
