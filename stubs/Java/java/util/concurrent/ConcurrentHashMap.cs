// Stand-in for java.util.concurrent.ConcurrentHashMap (the Java class library, served by IKVM in the product): every
// operation is atomic under the map's lock; null keys and values are refused; iteration works on a snapshot.
using System;

namespace java.util.concurrent
{
    [Serializable]
    public class ConcurrentHashMap : AbstractMap
    {
        private readonly HashMap _map = new HashMap();

        public ConcurrentHashMap() { }
        public ConcurrentHashMap(int initialCapacity) { }
        public ConcurrentHashMap(Map m) { putAll(m); }

        public override int size() { lock (_map) return _map.size(); }
        public override bool isEmpty() { lock (_map) return _map.isEmpty(); }
        public override bool containsKey(object key) { lock (_map) return _map.containsKey(key ?? throw new java.lang.NullPointerException()); }
        public override bool containsValue(object value) { lock (_map) return _map.containsValue(value ?? throw new java.lang.NullPointerException()); }
        public override object get(object key) { lock (_map) return _map.get(key ?? throw new java.lang.NullPointerException()); }

        public override object put(object key, object value)
        {
            if (key == null || value == null) throw new java.lang.NullPointerException();
            lock (_map) return _map.put(key, value);
        }

        public override object putIfAbsent(object key, object value)
        {
            if (key == null || value == null) throw new java.lang.NullPointerException();
            lock (_map) return _map.containsKey(key) ? _map.get(key) : _map.put(key, value);
        }

        public override object remove(object key) { lock (_map) return _map.remove(key ?? throw new java.lang.NullPointerException()); }
        public override void clear() { lock (_map) _map.clear(); }

        public override Set entrySet()
        {
            var snapshot = new SnapshotSet(this);
            lock (_map)
                for (var it = _map.entrySet().iterator(); it.hasNext();)
                {
                    var e = (Map.Entry)it.next();
                    snapshot.add(new AbstractMap.SimpleEntry(e.getKey(), e.getValue()));
                }
            return snapshot;
        }

        /// <summary>Entries copied at one moment; removing through it removes from the map.</summary>
        private sealed class SnapshotSet : AbstractSet
        {
            private readonly ConcurrentHashMap _owner;
            private readonly ArrayList _entries = new ArrayList();
            internal SnapshotSet(ConcurrentHashMap owner) { _owner = owner; }
            public override bool add(object e) => _entries.add(e);
            public override int size() => _entries.size();
            public override Iterator iterator() => new Itr(this);

            private sealed class Itr : java.lang.Object, Iterator
            {
                private readonly SnapshotSet _set;
                private int _next;
                internal Itr(SnapshotSet set) { _set = set; }
                public bool hasNext() => _next < _set._entries.size();
                public object next() => _set._entries.get(_next++);
                public void remove() => _set._owner.remove(((Map.Entry)_set._entries.get(_next - 1)).getKey());
                public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
            }
        }
    }
}
