/*
 * Callback that is generic in T and takes one argument, typed object in C#.
 */
namespace com.daltedor.common
{
    [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface RunnableWithArgument
    {
        [global::IKVM.Attributes.Signature("(TT;)V")]
        void run(object obj);
    }
}
