// Stand-in for Redemption.IRDOAddressEntries (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOAddressEntries
    {
        int Count { get; }
        IRDOAddressEntry this[int Index] { get; }
    }
}
