/*
 * A one-method mapping from one value to another, with Id as the identity mapping that hands back
 * its argument unchanged.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.common.collections
{
    [Signature("<T1:Ljava/lang/Object;T2:Ljava/lang/Object;>Ljava/lang/Object;")]
    [SourceFile("Transformer.java")]
    public interface Transformer
    {
        [Signature("(TT1;)TT2;")]
        object transform(object obj);

        [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<TT;TT;>;")]
        [SourceFile("Transformer.java")]
        public class Id : Object, Transformer
        {
            [LineNumberTable(7)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Id()
            {
            }

            /// <summary>
            /// Returns the same reference, null included, so the output type equals the input type.
            /// </summary>
            [LineNumberTable(9)]
            [Signature("(TT;)TT;")]
            public virtual object transform(object val)
            {
                return val;
            }
        }
    }
}
