// Stand-in for java.util.Iterator (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface Iterator
    {
        bool hasNext();
        object next();
        void remove();
        void forEachRemaining(function.Consumer action);

        public static class __DefaultMethods
        {
            public static void forEachRemaining(Iterator self, function.Consumer action)
            {
                while (self.hasNext()) action.accept(self.next());
            }

            public static void remove(Iterator self) => throw new java.lang.UnsupportedOperationException("remove");
        }
    }
}
