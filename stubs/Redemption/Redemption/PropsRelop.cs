// Stand-in for Redemption.PropsRelop (the Redemption MAPI library).
namespace Redemption
{
    public enum PropsRelop
    {
        RELOP_LT = 0,
        RELOP_LE = 1,
        RELOP_GT = 2,
        RELOP_GE = 3,
        RELOP_EQ = 4,
        RELOP_NE = 5,
    }
}
