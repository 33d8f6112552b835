using java.lang;

namespace com.daltedor.common.collections.functors
{
    /// <summary>True only for null; one shared instance.</summary>
    public sealed class NullPredicate : Object, Predicate
    {
        private static readonly Predicate instance = new NullPredicate();

        public static Predicate getInstance()
        {
            return instance;
        }

        public bool evaluate(object item)
        {
            return item == null;
        }
    }
}
