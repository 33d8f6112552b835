// Stand-in for Redemption.rdoAccountType (the Redemption MAPI library).
namespace Redemption
{
    public enum rdoAccountType
    {
        rdoExchange = 0,
        atExchange = rdoExchange,
        rdoSmtp = 1,
        rdoImap = 2,
        rdoHotmail = 3,
    }
}
