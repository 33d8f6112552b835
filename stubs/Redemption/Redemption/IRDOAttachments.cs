// Stand-in for Redemption.IRDOAttachments (the Redemption MAPI library).
using System.Collections;

namespace Redemption
{
    public interface IRDOAttachments : IEnumerable
    {
        int Count { get; }
        IRDOAttachment this[int Index] { get; }
    }
}
