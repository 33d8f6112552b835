// Stand-in for Redemption.RestrictionKind (the Redemption MAPI library).
namespace Redemption
{
    public enum RestrictionKind
    {
        RES_AND = 0,
        RES_OR = 1,
        RES_NOT = 2,
        RES_CONTENT = 3,
        RES_PROPERTY = 4,
    }
}
