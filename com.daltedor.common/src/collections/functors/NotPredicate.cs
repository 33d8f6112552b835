/*
 * Wraps another predicate and inverts its answer. JPred.not builds instances through getInstance,
 * which rejects a null inner predicate. Each evaluate call forwards the item to the wrapped
 * predicate and negates the result.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.common.collections.functors
{
    [SourceFile("NotPredicate.java")]
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<TT;>;")]
    public sealed class NotPredicate : Object, Predicate
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Lcom/daltedor/common/collections/Predicate<TT;>;")]
        private Predicate iPredicate;

        /// <summary>
        /// Each call makes a new wrapper. The null check turns a missing predicate into an
        /// immediate IllegalArgumentException.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 133, 162, 100, 145 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<T:Ljava/lang/Object;>(Lcom/daltedor/common/collections/Predicate<TT;>;)Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate getInstance(Predicate predicate)
        {
            if (predicate == null)
            {
                string message = "Predicate must not be null";
                throw new IllegalArgumentException(message);
            }
            return new NotPredicate(predicate);
        }

        [LineNumberTable(new byte[] { 159, 129, 66, 105, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/daltedor/common/collections/Predicate<TT;>;)V")]
        public NotPredicate(Predicate predicate)
        {
            iPredicate = predicate;
        }

        /// <summary>
        /// Example: wrapping a not-null test gives true for null and false for any other value. The
        /// wrapped predicate is asked again on every call, and nothing is cached.
        /// </summary>
        [LineNumberTable(63)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)Z")]
        public bool evaluate(object @object)
        {
            return !iPredicate.evaluate(@object);
        }
    }
}
