// Stand-in for java.util.Comparator (the Java class library, served by IKVM in the product). As IKVM compiles it,
// the default methods are interface members that implementers forward to the static bodies; the static bodies
// carry the names the compiled implementers call them by.
namespace java.util
{
    public interface Comparator
    {
        int compare(object o1, object o2);
        bool equals(object obj);
        Comparator reversed();
        Comparator thenComparing(Comparator other);
        Comparator thenComparing(function.Function keyExtractor, Comparator keyComparator);
        Comparator thenComparing(function.Function keyExtractor);
        Comparator thenComparingInt(function.ToIntFunction keyExtractor);
        Comparator thenComparingLong(function.ToLongFunction keyExtractor);
        Comparator thenComparingDouble(function.ToDoubleFunction keyExtractor);

        // <default>reversed
        static Comparator __n0fc25931f46fc65a052dbe47(Comparator self) => new Comparators.Reversed(self);
        // <default>thenComparing
        static Comparator __n992a14a2cb15bee3f22bad92(Comparator self, Comparator other) => new Comparators.Then(self, other);
        static Comparator __n992a14a2cb15bee3f22bad92(Comparator self, function.Function key, Comparator keyComparator) =>
            new Comparators.Then(self, new Comparators.ByKey((a, b) => keyComparator.compare(key.apply(a), key.apply(b))));
        static Comparator __n992a14a2cb15bee3f22bad92(Comparator self, function.Function key) =>
            new Comparators.Then(self, new Comparators.ByKey((a, b) => java.lang.Comparable.__Helper.compareTo(key.apply(a), key.apply(b))));
        // <default>thenComparingInt / Long / Double
        static Comparator __nb04b953c84fde04b7646fdaf(Comparator self, function.ToIntFunction key) =>
            new Comparators.Then(self, new Comparators.ByKey((a, b) => java.lang.Integer.compare(key.applyAsInt(a), key.applyAsInt(b))));
        static Comparator __na9863834c1fecd6e3862a9ac(Comparator self, function.ToLongFunction key) =>
            new Comparators.Then(self, new Comparators.ByKey((a, b) => java.lang.Long.compare(key.applyAsLong(a), key.applyAsLong(b))));
        static Comparator __nf585929e0bbd59de4c59f838(Comparator self, function.ToDoubleFunction key) =>
            new Comparators.Then(self, new Comparators.ByKey((a, b) => java.lang.Double.compare(key.applyAsDouble(a), key.applyAsDouble(b))));

        /// <summary>The same default-method bodies under their plain names, as other implementers call them.</summary>
        public static class __DefaultMethods
        {
            public static Comparator reversed(Comparator self) => __n0fc25931f46fc65a052dbe47(self);
            public static Comparator thenComparing(Comparator self, Comparator other) => __n992a14a2cb15bee3f22bad92(self, other);
            public static Comparator thenComparing(Comparator self, function.Function key, Comparator keyComparator) => __n992a14a2cb15bee3f22bad92(self, key, keyComparator);
            public static Comparator thenComparing(Comparator self, function.Function key) => __n992a14a2cb15bee3f22bad92(self, key);
            public static Comparator thenComparingInt(Comparator self, function.ToIntFunction key) => __nb04b953c84fde04b7646fdaf(self, key);
            public static Comparator thenComparingLong(Comparator self, function.ToLongFunction key) => __na9863834c1fecd6e3862a9ac(self, key);
            public static Comparator thenComparingDouble(Comparator self, function.ToDoubleFunction key) => __nf585929e0bbd59de4c59f838(self, key);
        }
    }
}
