// Stand-in for java.lang.Iterable (the Java class library, served by IKVM in the product). As IKVM compiles it, the
// default methods are interface members whose bodies implementers reach through __DefaultMethods.
namespace java.lang
{
    public interface Iterable
    {
        java.util.Iterator iterator();
        void forEach(java.util.function.Consumer action);
        java.util.Spliterator spliterator();

        // <default>forEach and <default>spliterator, under the names some compiled implementers call them by.
        static void __ne59e9dd628fffef8b27c7139(Iterable self, java.util.function.Consumer action) => __DefaultMethods.forEach(self, action);
        static java.util.Spliterator __n1bd5dbd4bf6f78114827dc33(Iterable self) => __DefaultMethods.spliterator(self);

        public static class __DefaultMethods
        {
            public static void forEach(Iterable self, java.util.function.Consumer action)
            {
                for (var it = self.iterator(); it.hasNext();) action.accept(it.next());
            }

            public static java.util.Spliterator spliterator(Iterable self) => new java.util.Spliterator.IteratorSpliterator(self.iterator());
        }
    }
}
