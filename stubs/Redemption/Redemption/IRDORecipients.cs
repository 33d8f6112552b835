// Stand-in for Redemption.IRDORecipients (the Redemption MAPI library).
using System.Collections;

namespace Redemption
{
    public interface IRDORecipients : IEnumerable
    {
        int Count { get; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        RDORecipient this[int Index] { get; }
        RDORecipient Item(object Index);
        RDORecipient AddEx(string Name, string Address, string AddressType, object Type = null);
        MAPITable MAPITable { get; }
        void Clear();
    }
}
