/*
 * Test that is generic in T: evaluate returns a boolean for one object.
 */
namespace com.daltedor.common.collections
{
    [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface Predicate
    {
        [global::IKVM.Attributes.Signature("(TT;)Z")]
        bool evaluate(object obj);
    }
}
