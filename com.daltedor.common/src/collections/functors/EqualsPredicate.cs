/*
 * A predicate fixed on one item that tests other values for equality with it, treating a null item
 * specially.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.common.collections.functors
{
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<TT;>;")]
    [SourceFile("EqualsPredicate.java")]
    public class EqualsPredicate : Object, Predicate
    {
        [Modifiers(Modifiers.Final)]
        [Signature("TT;")]
        internal object _item;

        [LineNumberTable(new byte[] { 159, 140, 98, 137, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)V")]
        public EqualsPredicate(object item)
        {
            _item = item;
        }

        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)Z")]
        public virtual bool evaluate(object item)
        {
            // A null stored item matches only null, and no call is made on a null reference.
            // Otherwise the stored item's Equals decides, so itemEquals("a") accepts "a" but
            // rejects null.
            if (_item == null)
            {
                return item == null;
            }
            return _item.Equals(item);
        }
    }
}
