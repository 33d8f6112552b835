// Stand-in for Redemption.RDOSyncMessagesCollection (the Redemption MAPI library).
using System.Collections;

namespace Redemption
{
    public interface RDOSyncMessagesCollection : IEnumerable
    {
        int Count { get; }
        RDOSyncMessageItem this[int Index] { get; }
    }

    public class RDOSyncMessagesCollectionClass : RDOSyncMessagesCollection
    {
        private readonly RDOSyncMessageItem[] _items;

        internal RDOSyncMessagesCollectionClass(RDOSyncMessageItem[] items) { _items = items; }

        public int Count => _items.Length;
        public RDOSyncMessageItem this[int Index] => _items[Index - 1];
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
