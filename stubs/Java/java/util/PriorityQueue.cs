// Stand-in for java.util.PriorityQueue (the Java class library, served by IKVM in the product): poll and peek give
// the least element by the comparator or natural order.
using System;
using System.Collections.Generic;

namespace java.util
{
    [Serializable]
    public class PriorityQueue : AbstractCollection, Queue
    {
        private readonly List<object> _items = new List<object>();
        private readonly Comparator _comparator;
        private readonly Comparators.Dotnet _order;

        public PriorityQueue() : this(11, null) { }
        public PriorityQueue(int initialCapacity) : this(initialCapacity, null) { }
        public PriorityQueue(int initialCapacity, Comparator comparator) { _comparator = comparator; _order = new Comparators.Dotnet(comparator); }
        public PriorityQueue(Collection c) : this(11, c is PriorityQueue pq ? pq._comparator : c is TreeSet ts ? ts.comparator() : null) { addAll(c); }

        public virtual Comparator comparator() => _comparator;
        public override int size() => _items.Count;

        public override bool add(object e) => offer(e);

        /// <summary>Keeps the list sorted; equal elements stay in arrival order.</summary>
        public virtual bool offer(object e)
        {
            if (e == null) throw new java.lang.NullPointerException();
            int i = _items.Count;
            while (i > 0 && _order.Compare(_items[i - 1], e) > 0) i--;
            _items.Insert(i, e);
            return true;
        }

        public virtual object peek() => _items.Count == 0 ? null : _items[0];
        public virtual object element() => _items.Count == 0 ? throw new NoSuchElementException() : _items[0];

        public virtual object poll()
        {
            if (_items.Count == 0) return null;
            object e = _items[0];
            _items.RemoveAt(0);
            return e;
        }

        public virtual object remove() => _items.Count == 0 ? throw new NoSuchElementException() : poll();

        public override void clear() => _items.Clear();

        public override Iterator iterator() => new Itr(this);

        private sealed class Itr : java.lang.Object, Iterator
        {
            private readonly PriorityQueue _q;
            private int _next, _last = -1;
            internal Itr(PriorityQueue q) { _q = q; }
            public bool hasNext() => _next < _q._items.Count;
            public object next()
            {
                if (_next >= _q._items.Count) throw new NoSuchElementException();
                _last = _next;
                return _q._items[_next++];
            }
            public void remove()
            {
                if (_last < 0) throw new java.lang.IllegalStateException();
                _q._items.RemoveAt(_last);
                _next = _last;
                _last = -1;
            }
            public void forEachRemaining(function.Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
        }
    }
}
