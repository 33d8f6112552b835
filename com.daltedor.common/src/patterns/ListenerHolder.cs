/*
 * Adds and removes listeners of type T; addListener returns a ListenerContainer.ListenerHandle
 * typed to T, and removeListener takes the listener itself.
 */
namespace com.daltedor.common.patterns
{
    using java.util;

    [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface ListenerHolder
    {
        [global::IKVM.Attributes.Signature("(TT;)Lcom/daltedor/common/patterns/ListenerContainer$ListenerHandle<TT;>;")]
        ListenerContainer.ListenerHandle addListener(object obj);
        
        [global::IKVM.Attributes.Signature("(TT;)V")]
        void removeListener(object obj);
    }
}
