// Stand-in for java.util.LinkedHashMap (the Java class library, served by IKVM in the product): insertion order, or
// access order when asked, with removeEldestEntry for bounded caches.
using System;

namespace java.util
{
    [Serializable]
    public class LinkedHashMap : HashMap
    {
        private readonly bool _accessOrder;

        public LinkedHashMap() { }
        public LinkedHashMap(int initialCapacity) : base(initialCapacity) { }
        public LinkedHashMap(int initialCapacity, float loadFactor) : base(initialCapacity, loadFactor) { }
        public LinkedHashMap(int initialCapacity, float loadFactor, bool accessOrder) : base(initialCapacity, loadFactor) { _accessOrder = accessOrder; }
        public LinkedHashMap(Map m) : base(m) { }

        protected virtual bool removeEldestEntry(Map.Entry eldest) => false;

        internal override void afterNodeAccess(Node n)
        {
            if (!_accessOrder || n == _tail) return;
            unlink(n);
            linkLast(n);
            _modCount++;
        }

        internal override void afterNodeInsertion()
        {
            var eldest = _head;
            if (eldest != null && removeEldestEntry(eldest)) removeNode(eldest);
        }
    }
}
