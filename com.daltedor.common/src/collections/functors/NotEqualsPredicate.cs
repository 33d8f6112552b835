/*
 * The complement of EqualsPredicate: a predicate fixed on one item that returns true for values
 * not equal to it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.common.collections.functors
{
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<TT;>;")]
    [SourceFile("NotEqualsPredicate.java")]
    public class NotEqualsPredicate : Object, Predicate
    {
        [Modifiers(Modifiers.Final)]
        [Signature("TT;")]
        internal object _item;

        [LineNumberTable(new byte[] { 159, 140, 98, 137, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)V")]
        public NotEqualsPredicate(object item)
        {
            _item = item;
        }

        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)Z")]
        public virtual bool evaluate(object item)
        {
            // With a stored item, its Equals decides and the answer is inverted. With a null
            // stored item, any non-null value counts as different, so itemNotEquals(null) rejects
            // only null.
            if (_item != null)
            {
                return !_item.Equals(item);
            }
            return item != null;
        }
    }
}
