/*
 * Static factory methods that build Predicate objects: equality and reference-equality tests
 * against a fixed item, null and not-null tests, negation, logical or, and constant true or false.
 * Each factory returns an object whose evaluate method answers the test for one item at a time.
 * The not and or factories wrap other predicates, so results can be nested, as in not(or(isNull(),
 * itemEquals(x))). notNull hands back one shared instance, while itemEquals, itemNotEquals, or,
 * alwaysTrue and alwaysFalse build a new object on every call.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common.collections.functors;
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.common.collections
{
    [SourceFile("JPred.java")]
    public class JPred : Object
    {
        /// <summary>
        /// Returns the single shared NotNullPredicate instead of a new object, so repeated calls
        /// yield the same reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(119)]
        [Signature("()Lcom/daltedor/common/collections/Predicate<Ljava/lang/Object;>;")]
        public static Predicate notNull()
        {
            return NotNullPredicate.getInstance();
        }

        /// <summary>
        /// Passes the item to a new RefEqualsPredicate on each call; the comparison itself is done
        /// there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(72)]
        [Signature("<T:Ljava/lang/Object;>(TT;)Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate itemEqualsByRef(object item)
        {
            return new RefEqualsPredicate(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(12)]
        public JPred()
        {
        }

        /// <summary>
        /// Goes through NotPredicate.getInstance, which throws IllegalArgumentException for a null
        /// predicate, so a missing argument fails here rather than at the first evaluate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(25)]
        [Signature("<T:Ljava/lang/Object;>(Lcom/daltedor/common/collections/Predicate<TT;>;)Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate not(Predicate predicate)
        {
            return NotPredicate.getInstance(predicate);
        }

        /// <summary>
        /// The params array is stored by reference, so a caller that passes its own array sees
        /// later changes to that array in the result. Example: or(isNull(), itemEquals(5)) is true
        /// for null and for 5, and false for 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(38)]
        [Signature("<T:Ljava/lang/Object;>([Lcom/daltedor/common/collections/Predicate<TT;>;)Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate or(params Predicate[] predicates)
        {
            return new OrPredicate(predicates);
        }

        /// <summary>
        /// The EqualsPredicate built here lets a null item match only null, and otherwise uses the
        /// item's Equals on the tested value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(58)]
        [Signature("<T:Ljava/lang/Object;>(TT;)Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate itemEquals(object item)
        {
            return new EqualsPredicate(item);
        }

        /// <summary>
        /// Builds a fresh predicate whose evaluate answers true for every input, null included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(82)]
        [Signature("<T:Ljava/lang/Object;>([TT;)Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate alwaysTrue(params object[] items)
        {
            return new AlwaysTruePredicate();
        }

        /// <summary>
        /// Builds a fresh predicate whose evaluate answers false for every input, null included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(93)]
        [Signature("<T:Ljava/lang/Object;>()Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate alwaysFalse()
        {
            return new AlwaysFalsePredicate();
        }

        /// <summary>
        /// Complement of itemEquals: NotEqualsPredicate is true exactly where an EqualsPredicate on
        /// the same item is false, including the null cases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(108)]
        [Signature("<T:Ljava/lang/Object;>(TT;)Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate itemNotEquals(object item)
        {
            return new NotEqualsPredicate(item);
        }

        /// <summary>
        /// Returns whatever NullPredicate.getInstance supplies; the test itself is defined in
        /// NullPredicate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(131)]
        [Signature("<T:Ljava/lang/Object;>()Lcom/daltedor/common/collections/Predicate<TT;>;")]
        public static Predicate isNull()
        {
            return NullPredicate.getInstance();
        }

        /// <summary>
        /// Logical or over an array of predicates, created only through the or factory.
        /// </summary>
        [InnerClass(null, 0)]
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<TT;>;")]
        [EnclosingMethod(null, "or", "([Lcom.daltedor.common.collections.Predicate;)Lcom.daltedor.common.collections.Predicate;")]
        internal class OrPredicate : Object, Predicate
        {
            /// <summary>
            /// Held as the same array the caller passed and read in index order on every evaluate
            /// call.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
            private Predicate[] predArray;

            [LineNumberTable(new byte[] { 159, 142, 98, 232, 101 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal OrPredicate(Predicate[] parr)
            {
                predArray = parr;
            }

            /// <summary>
            /// Short-circuits: the predicates are asked in array order, and the first true answer
            /// ends the loop, so later predicates are not evaluated. An empty array yields false.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 132, 66, 115, 106, 3, 169 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [Signature("(TT;)Z")]
            public virtual bool evaluate(object item)
            {
                Predicate[] array = predArray;
                int count = array.Length;
                for (int i = 0; i < count; i++)
                {
                    Predicate predicate = array[i];
                    if (predicate.evaluate(item))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Constant predicate: each alwaysTrue call makes a new instance, and evaluate returns true
        /// without looking at the item.
        /// </summary>
        [InnerClass(null, 0)]
        [EnclosingMethod(null, "alwaysTrue", "([Ljava.lang.Object;)Lcom.daltedor.common.collections.Predicate;")]
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<TT;>;")]
        internal class AlwaysTruePredicate : Object, Predicate
        {
            [LineNumberTable(new byte[] { 159, 122, 130, 233, 159, 175 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal AlwaysTruePredicate()
            {
            }

            [LineNumberTable(83)]
            [Signature("(TT;)Z")]
            public virtual bool evaluate(object item)
            {
                return true;
            }
        }

        /// <summary>
        /// Constant predicate: each alwaysFalse call makes a new instance, and evaluate returns
        /// false without looking at the item.
        /// </summary>
        [InnerClass(null, 0)]
        [EnclosingMethod(null, "alwaysFalse", "()Lcom.daltedor.common.collections.Predicate;")]
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<TT;>;")]
        internal class AlwaysFalsePredicate : Object, Predicate
        {
            [LineNumberTable(new byte[] { 159, 119, 98, 233, 159, 164 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal AlwaysFalsePredicate()
            {
            }

            [LineNumberTable(94)]
            [Signature("(TT;)Z")]
            public virtual bool evaluate(object item)
            {
                return false;
            }
        }
    }
}
