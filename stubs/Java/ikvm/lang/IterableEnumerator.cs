// Stand-in for ikvm.lang.IterableEnumerator (IKVM's runtime): walks a Java Iterable as a .NET enumerator.
using System.Collections;

namespace ikvm.lang
{
    public sealed class IterableEnumerator : IEnumerator
    {
        private readonly java.lang.Iterable _iterable;
        private java.util.Iterator _iterator;
        private object _current;

        public IterableEnumerator(java.lang.Iterable iterable) { _iterable = iterable; }
        public IterableEnumerator(java.util.Iterator iterator) { _iterator = iterator; }

        public object Current => _current;

        public bool MoveNext()
        {
            if (_iterator == null) _iterator = _iterable.iterator();
            if (!_iterator.hasNext()) return false;
            _current = _iterator.next();
            return true;
        }

        public void Reset()
        {
            if (_iterable == null) throw new System.NotSupportedException();
            _iterator = null;
        }
    }
}
