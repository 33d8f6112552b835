// Stand-in for Redemption.IRDOAddressEntry (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOAddressEntry
    {
        string EntryID { get; }
        string Name { get; }
        string Address { get; }
        string SMTPAddress { get; }
        string Type { get; }
        int DisplayType { get; }
        string JobTitle { get; }
        string Department { get; }
        string CompanyName { get; }
        string MobileTelephoneNumber { get; }
        string BusinessTelephoneNumber { get; }
        IRDOContactItem GetContact();
    }
}
