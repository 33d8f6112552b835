// Stand-in for Redemption._MAPIProp (the Redemption MAPI library).
namespace Redemption
{
    public interface _MAPIProp
    {
        MAPIFields Fields { get; }
    }
}
