// Stand-in for java.util.HashMap (the Java class library, served by IKVM in the product): a .NET dictionary over
// linked entries, so iteration follows insertion order (one of the orders Java allows) and LinkedHashMap can
// reuse it. Null keys and values are allowed.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace java.util
{
    [Serializable]
    public class HashMap : AbstractMap, ISerializable
    {
        private static readonly object NullKey = new object();

        [NonSerialized] private Dictionary<object, Node> _index;
        [NonSerialized] internal Node _head, _tail;
        internal int _modCount;

        public HashMap() { _index = new Dictionary<object, Node>(); }
        public HashMap(int initialCapacity) : this(initialCapacity, 0.75f) { }
        public HashMap(int initialCapacity, float loadFactor)
        {
            if (initialCapacity < 0) throw new java.lang.IllegalArgumentException("Illegal initial capacity: " + initialCapacity);
            _index = new Dictionary<object, Node>(initialCapacity);
        }
        public HashMap(Map m) : this() { putAll(m); }

        /// <summary>Serialized as its fields plus the entries as one key, value, key, value ... array.</summary>
        protected HashMap(SerializationInfo info, StreamingContext context) : this()
        {
            ikvm.@internal.Serialization.readObject(this, info);
            var entries = (object[])info.GetValue("java.util.HashMap:entries", typeof(object[]));
            for (int i = 0; i + 1 < entries.Length; i += 2) put(entries[i], entries[i + 1]);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
            var entries = new List<object>();
            for (var n = _head; n != null; n = n.next) { entries.Add(n.key); entries.Add(n.value); }
            info.AddValue("java.util.HashMap:entries", entries.ToArray());
        }

        internal Node getNode(object key) => _index.TryGetValue(key ?? NullKey, out Node n) ? n : null;

        public override int size() => _index.Count;
        public override bool isEmpty() => _index.Count == 0;
        public override bool containsKey(object key) => _index.ContainsKey(key ?? NullKey);

        public override bool containsValue(object value)
        {
            for (var n = _head; n != null; n = n.next)
                if (AbstractCollection.eq(value, n.value)) return true;
            return false;
        }

        public override object get(object key)
        {
            var n = getNode(key);
            if (n == null) return null;
            afterNodeAccess(n);
            return n.value;
        }

        public override object getOrDefault(object key, object defaultValue)
        {
            var n = getNode(key);
            return n == null ? defaultValue : n.value;
        }

        public override object put(object key, object value)
        {
            var n = getNode(key);
            if (n != null)
            {
                object old = n.value;
                n.value = value;
                afterNodeAccess(n);
                return old;
            }
            n = new Node(key, value);
            _index[key ?? NullKey] = n;
            n.prev = _tail;
            if (_tail == null) _head = n; else _tail.next = n;
            _tail = n;
            _modCount++;
            afterNodeInsertion();
            return null;
        }

        public override object remove(object key)
        {
            var n = getNode(key);
            if (n == null) return null;
            removeNode(n);
            return n.value;
        }

        internal void removeNode(Node n)
        {
            _index.Remove(n.key ?? NullKey);
            unlink(n);
            _modCount++;
        }

        internal void unlink(Node n)
        {
            if (n.prev == null) _head = n.next; else n.prev.next = n.next;
            if (n.next == null) _tail = n.prev; else n.next.prev = n.prev;
            n.prev = n.next = null;
        }

        internal void linkLast(Node n)
        {
            n.prev = _tail;
            if (_tail == null) _head = n; else _tail.next = n;
            _tail = n;
        }

        public override void clear()
        {
            _index.Clear();
            _head = _tail = null;
            _modCount++;
        }

        // Hooks LinkedHashMap uses for access order and eviction.
        internal virtual void afterNodeAccess(Node n) { }
        internal virtual void afterNodeInsertion() { }

        public override Set keySet() => new View(this, 0);
        public override Collection values() => new ValueCollection(this);
        public override Set entrySet() => new View(this, 2);

        public override object clone()
        {
            var copy = (HashMap)base.clone();
            copy._index = new Dictionary<object, Node>();
            copy._head = copy._tail = null;
            copy._modCount = 0;
            for (var n = _head; n != null; n = n.next) copy.put(n.key, n.value);
            return copy;
        }

        internal sealed class Node : AbstractMap.SimpleEntry
        {
            internal readonly object key;
            internal object value;
            internal Node prev, next;

            internal Node(object key, object value) : base(key, value) { this.key = key; this.value = value; }

            public override object getKey() => key;
            public override object getValue() => value;
            public override object setValue(object v) { object old = value; value = v; return old; }
        }

        /// <summary>Walks the entries in order; kind 0 gives keys, 1 values, 2 entries.</summary>
        private sealed class Itr : java.lang.Object, Iterator
        {
            private readonly HashMap _map;
            private readonly int _kind;
            private Node _next, _last;
            private int _expected;

            internal Itr(HashMap map, int kind) { _map = map; _kind = kind; _next = map._head; _expected = map._modCount; }

            public bool hasNext() => _next != null;

            public object next()
            {
                if (_map._modCount != _expected) throw new ConcurrentModificationException();
                if (_next == null) throw new NoSuchElementException();
                _last = _next;
                _next = _next.next;
                return _kind == 0 ? _last.key : _kind == 1 ? _last.value : (object)_last;
            }

            public void remove()
            {
                if (_last == null) throw new java.lang.IllegalStateException();
                if (_map._modCount != _expected) throw new ConcurrentModificationException();
                _map.removeNode(_last);
                _last = null;
                _expected = _map._modCount;
            }

            public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
        }

        private sealed class View : AbstractSet
        {
            private readonly HashMap _map;
            private readonly int _kind;
            internal View(HashMap map, int kind) { _map = map; _kind = kind; }
            public override int size() => _map.size();
            public override void clear() => _map.clear();
            public override Iterator iterator() => new Itr(_map, _kind);
            public override bool contains(object o)
            {
                if (_kind == 0) return _map.containsKey(o);
                return o is Map.Entry e && _map.getNode(e.getKey()) is Node n && AbstractCollection.eq(n.value, e.getValue());
            }
            public override bool remove(object o)
            {
                var n = _kind == 0 ? _map.getNode(o) : o is Map.Entry e && contains(o) ? _map.getNode(e.getKey()) : null;
                if (n == null) return false;
                _map.removeNode(n);
                return true;
            }
        }

        private sealed class ValueCollection : AbstractCollection
        {
            private readonly HashMap _map;
            internal ValueCollection(HashMap map) { _map = map; }
            public override int size() => _map.size();
            public override void clear() => _map.clear();
            public override bool contains(object o) => _map.containsValue(o);
            public override Iterator iterator() => new Itr(_map, 1);
        }
    }
}
