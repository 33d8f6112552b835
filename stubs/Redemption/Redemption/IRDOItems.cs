// Stand-in for Redemption.IRDOItems (the Redemption MAPI library).
using System.Collections;

namespace Redemption
{
    public interface IRDOItems : IEnumerable
    {
        int Count { get; }
        RDOMail this[object Index] { get; }
        RDOMail Add(object Type = null);
        RDOMail Find(string Filter);
        MAPITable MAPITable { get; }
    }
}
