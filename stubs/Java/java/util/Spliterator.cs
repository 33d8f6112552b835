// Stand-in for java.util.Spliterator (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface Spliterator
    {
        bool tryAdvance(function.Consumer action);
        void forEachRemaining(function.Consumer action);

        /// <summary>The spliterator Iterable's default method returns: walks the iterator one element at a time.</summary>
        public sealed class IteratorSpliterator : java.lang.Object, Spliterator
        {
            private readonly Iterator _it;

            public IteratorSpliterator(Iterator it) { _it = it; }

            public bool tryAdvance(function.Consumer action)
            {
                if (!_it.hasNext()) return false;
                action.accept(_it.next());
                return true;
            }

            public void forEachRemaining(function.Consumer action)
            {
                while (_it.hasNext()) action.accept(_it.next());
            }
        }
    }
}
