// Part of the stand-in for java.util.Collections (the Java class library, served by IKVM in the product): the
// read-only views unmodifiableXxx and the empty collections return.
namespace java.util
{
    internal static class Unmodifiable
    {
        private static java.lang.UnsupportedOperationException refuse() => new java.lang.UnsupportedOperationException();

        internal sealed class ReadOnlyIterator : java.lang.Object, Iterator
        {
            private readonly Iterator _it;
            internal ReadOnlyIterator(Iterator it) { _it = it; }
            public bool hasNext() => _it.hasNext();
            public object next() => _it.next();
            public void remove() => throw refuse();
            public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
        }

        internal class CollectionView : AbstractCollection
        {
            private readonly Collection _c;
            internal CollectionView(Collection c) { _c = c; }
            public override int size() => _c.size();
            public override bool contains(object o) => _c.contains(o);
            public override Iterator iterator() => new ReadOnlyIterator(_c.iterator());
            public override bool add(object e) => throw refuse();
            public override bool remove(object o) => throw refuse();
            public override void clear() => throw refuse();
        }

        internal sealed class SetView : CollectionView, Set
        {
            internal SetView(Set s) : base(s) { }
        }

        internal sealed class ListView : AbstractList
        {
            private readonly List _l;
            internal ListView(List l) { _l = l; }
            public override int size() => _l.size();
            public override object get(int index) => _l.get(index);
            public override int indexOf(object o) => _l.indexOf(o);
        }

        internal sealed class MapView : AbstractMap
        {
            private readonly Map _m;
            internal MapView(Map m) { _m = m; }
            public override int size() => _m.size();
            public override bool containsKey(object key) => _m.containsKey(key);
            public override bool containsValue(object value) => _m.containsValue(value);
            public override object get(object key) => _m.get(key);
            public override object put(object key, object value) => throw refuse();
            public override object remove(object key) => throw refuse();
            public override void clear() => throw refuse();
            public override Set keySet() => new SetView(_m.keySet());
            public override Collection values() => new CollectionView(_m.values());
            public override Set entrySet() => new SetView(_m.entrySet());
        }
    }
}
