// Stand-in for Redemption.IRDOMAPIAccount (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOMAPIAccount : IRDOAccount, _MAPIProp
    {
        RDOAddressEntry CurrentUser { get; }
    }
}
