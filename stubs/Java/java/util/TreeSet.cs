// Stand-in for java.util.TreeSet (the Java class library, served by IKVM in the product): a set kept sorted by its
// comparator or the natural order.
using System;
using System.Collections.Generic;

namespace java.util
{
    [Serializable]
    public class TreeSet : AbstractSet
    {
        private readonly Comparator _comparator;
        private readonly List<object> _items = new List<object>();
        private readonly Comparators.Dotnet _order;
        private int _modCount;

        public TreeSet() : this((Comparator)null) { }
        public TreeSet(Comparator comparator) { _comparator = comparator; _order = new Comparators.Dotnet(comparator); }
        public TreeSet(Collection c) : this((Comparator)null) { addAll(c); }

        public virtual Comparator comparator() => _comparator;

        public override int size() => _items.Count;
        public override bool contains(object o) => o != null && _items.BinarySearch(o, _order) >= 0;

        public override bool add(object e)
        {
            if (e == null) throw new java.lang.NullPointerException();
            int i = _items.BinarySearch(e, _order);
            if (i >= 0) return false;
            _items.Insert(~i, e);
            _modCount++;
            return true;
        }

        public override bool remove(object o)
        {
            int i = o == null ? -1 : _items.BinarySearch(o, _order);
            if (i < 0) return false;
            _items.RemoveAt(i);
            _modCount++;
            return true;
        }

        public override void clear() { _items.Clear(); _modCount++; }

        public virtual object first() => _items.Count == 0 ? throw new NoSuchElementException() : _items[0];
        public virtual object last() => _items.Count == 0 ? throw new NoSuchElementException() : _items[_items.Count - 1];

        public override Iterator iterator() => new Itr(this);

        private sealed class Itr : java.lang.Object, Iterator
        {
            private readonly TreeSet _set;
            private int _next, _last = -1, _expected;
            internal Itr(TreeSet set) { _set = set; _expected = set._modCount; }
            public bool hasNext() => _next < _set._items.Count;
            public object next()
            {
                if (_expected != _set._modCount) throw new ConcurrentModificationException();
                if (_next >= _set._items.Count) throw new NoSuchElementException();
                _last = _next;
                return _set._items[_next++];
            }
            public void remove()
            {
                if (_last < 0) throw new java.lang.IllegalStateException();
                _set._items.RemoveAt(_last);
                _next = _last;
                _last = -1;
                _expected = ++_set._modCount;
            }
            public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
        }
    }
}
