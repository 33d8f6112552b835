// Stand-in for Redemption.IRDOContactItem (the Redemption MAPI library).
// The Outlook stand-in keeps no contact items, so nothing implements it.
namespace Redemption
{
    public interface IRDOContactItem : IRDOMail
    {
        string FullName { get; }
        string JobTitle { get; }
        string Department { get; }
        string CompanyName { get; }
        string MobileTelephoneNumber { get; }
        string BusinessTelephoneNumber { get; }
        bool HasPicture { get; }
    }
}
