/*
 * Callback that is generic in T and returns a value, typed object in C#.
 */
namespace com.daltedor.common
{
    [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface RunnableWithResult
    {
        [global::IKVM.Attributes.Signature("()TT;")]
        object run();
    }
}
