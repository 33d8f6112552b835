// Stand-in for java.util.WeakHashMap (the Java class library, served by IKVM in the product): keys are held weakly,
// and entries whose key has been collected disappear.
using System;
using System.Collections.Generic;

namespace java.util
{
    public class WeakHashMap : AbstractMap
    {
        private readonly Dictionary<Key, object> _map = new Dictionary<Key, object>();
        private static readonly object NullKey = new object();

        public WeakHashMap() { }

        /// <summary>A weak key that compares by the Java equality of its target.</summary>
        private sealed class Key
        {
            private readonly WeakReference _ref;
            private readonly int _hash;
            internal Key(object target) { _ref = new WeakReference(target); _hash = target.GetHashCode(); }
            internal object target => _ref.Target;
            public override int GetHashCode() => _hash;
            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj)) return true;
                if (!(obj is Key k)) return false;
                object a = target, b = k.target;
                return a != null && a.Equals(b);
            }
        }

        private void expunge()
        {
            var dead = new List<Key>();
            foreach (var k in _map.Keys) if (k.target == null) dead.Add(k);
            foreach (var k in dead) _map.Remove(k);
        }

        public override int size() { lock (_map) { expunge(); return _map.Count; } }
        public override bool containsKey(object key) { lock (_map) return _map.ContainsKey(new Key(key ?? NullKey)); }
        public override object get(object key) { lock (_map) return _map.TryGetValue(new Key(key ?? NullKey), out object v) ? v : null; }

        public override object put(object key, object value)
        {
            lock (_map)
            {
                expunge();
                var k = new Key(key ?? NullKey);
                _map.TryGetValue(k, out object old);
                _map.Remove(k);
                _map[k] = value;
                return old;
            }
        }

        public override object remove(object key)
        {
            lock (_map)
            {
                var k = new Key(key ?? NullKey);
                if (!_map.TryGetValue(k, out object old)) return null;
                _map.Remove(k);
                return old;
            }
        }

        public override void clear() { lock (_map) _map.Clear(); }

        /// <summary>The live entries at the time of the call; removing through it removes from the map.</summary>
        public override Set entrySet()
        {
            var snapshot = new HashMap();
            lock (_map)
            {
                expunge();
                foreach (var e in _map)
                {
                    object k = e.Key.target;
                    if (k != null) snapshot.put(k == NullKey ? null : k, e.Value);
                }
            }
            return new Entries(this, snapshot);
        }

        private sealed class Entries : AbstractSet
        {
            private readonly WeakHashMap _owner;
            private readonly HashMap _snapshot;
            internal Entries(WeakHashMap owner, HashMap snapshot) { _owner = owner; _snapshot = snapshot; }
            public override int size() => _snapshot.size();
            public override Iterator iterator() => new Itr(_owner, _snapshot.entrySet().iterator());

            private sealed class Itr : java.lang.Object, Iterator
            {
                private readonly WeakHashMap _owner;
                private readonly Iterator _it;
                private Map.Entry _last;
                internal Itr(WeakHashMap owner, Iterator it) { _owner = owner; _it = it; }
                public bool hasNext() => _it.hasNext();
                public object next() => _last = (Map.Entry)_it.next();
                public void remove() { _owner.remove(_last.getKey()); _it.remove(); }
                public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
            }
        }
    }
}
