using java.lang;

namespace com.daltedor.common.collections.functors
{
    /// <summary>True only for the very item given (same reference).</summary>
    public class RefEqualsPredicate : Object, Predicate
    {
        internal readonly object _item;

        public RefEqualsPredicate(object item)
        {
            _item = item;
        }

        public virtual bool evaluate(object item)
        {
            return ReferenceEquals(_item, item);
        }
    }
}
