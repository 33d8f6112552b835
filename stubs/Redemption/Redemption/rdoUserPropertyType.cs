// Stand-in for Redemption.rdoUserPropertyType (the Redemption MAPI library).
namespace Redemption
{
    public enum rdoUserPropertyType
    {
        olText = 1,
        olNumber = 3,
        olDateTime = 5,
        olYesNo = 6,
        olCurrency = 14,
        olInteger = 20,
    }
}
