/*
 * Java Iterator extended with a reset call, for implementations that can restart iteration.
 */
namespace com.daltedor.common.collections
{
    [global::IKVM.Attributes.Signature("<E:Ljava/lang/Object;>Ljava/lang/Object;Ljava/util/Iterator<TE;>;")]
    [global::IKVM.Attributes.Implements(new string[] { "java.util.Iterator" })]
    public interface ResettableIterator : global::java.util.Iterator
    {
        void reset();
    }
}
