// Part of the stand-in for java.util.Collections (the Java class library, served by IKVM in the product): the
// views synchronizedXxx returns, each call made under one lock.
namespace java.util
{
    internal static class Synchronized
    {
        internal class CollectionView : AbstractCollection
        {
            protected readonly Collection _c;
            protected readonly object _mutex;
            internal CollectionView(Collection c, object mutex) { _c = c; _mutex = mutex ?? this; }
            public override int size() { lock (_mutex) return _c.size(); }
            public override bool contains(object o) { lock (_mutex) return _c.contains(o); }
            public override bool add(object e) { lock (_mutex) return _c.add(e); }
            public override bool remove(object o) { lock (_mutex) return _c.remove(o); }
            public override void clear() { lock (_mutex) _c.clear(); }
            public override object[] toArray() { lock (_mutex) return _c.toArray(); }
            public override Iterator iterator() => _c.iterator();
            public override string toString() { lock (_mutex) return _c.ToString(); }
        }

        internal sealed class SetView : CollectionView, Set
        {
            internal SetView(Set s, object mutex) : base(s, mutex) { }
            public override bool equals(object o) { lock (_mutex) return o == this || _c.Equals(o); }
            public override int hashCode() { lock (_mutex) return _c.GetHashCode(); }
        }

        internal sealed class ListView : AbstractList
        {
            private readonly List _l;
            internal ListView(List l) { _l = l; }
            public override int size() { lock (this) return _l.size(); }
            public override object get(int index) { lock (this) return _l.get(index); }
            public override object set(int index, object e) { lock (this) return _l.set(index, e); }
            public override void add(int index, object e) { lock (this) { _l.add(index, e); modCount++; } }
            public override object remove(int index) { lock (this) { modCount++; return _l.remove(index); } }
            public override bool add(object e) { lock (this) { modCount++; return _l.add(e); } }
            public override bool remove(object o) { lock (this) { modCount++; return _l.remove(o); } }
            public override int indexOf(object o) { lock (this) return _l.indexOf(o); }
            public override void clear() { lock (this) { modCount++; _l.clear(); } }
            public override object[] toArray() { lock (this) return _l.toArray(); }
        }

        internal sealed class MapView : AbstractMap
        {
            private readonly Map _m;
            internal MapView(Map m) { _m = m; }
            public override int size() { lock (this) return _m.size(); }
            public override bool containsKey(object key) { lock (this) return _m.containsKey(key); }
            public override bool containsValue(object value) { lock (this) return _m.containsValue(value); }
            public override object get(object key) { lock (this) return _m.get(key); }
            public override object put(object key, object value) { lock (this) return _m.put(key, value); }
            public override object remove(object key) { lock (this) return _m.remove(key); }
            public override void putAll(Map m) { lock (this) _m.putAll(m); }
            public override void clear() { lock (this) _m.clear(); }
            public override Set keySet() => new SetView(_m.keySet(), this);
            public override Collection values() => new CollectionView(_m.values(), this);
            public override Set entrySet() => new SetView(_m.entrySet(), this);
        }
    }
}
