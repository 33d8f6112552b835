// Stand-in for Redemption.rdoDisplayType (the Redemption MAPI library).
namespace Redemption
{
    public enum rdoDisplayType
    {
        DT_MailUser = 0,
        DT_DistList = 1,
    }
}
