// Stand-in for Redemption.MAPIUtils (the Redemption MAPI library).
// The callers only create it; none of its utilities is used.
namespace Redemption
{
    public interface MAPIUtils
    {
    }

    public class MAPIUtilsClass : MAPIUtils
    {
    }
}
