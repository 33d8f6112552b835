/*
 * Callback that receives one long value through its finalize method.
 */
namespace com.daltedor.common
{
    using global::System;

    using global::org.eclipse.swt.widgets;

    public interface IFinalizer
    {
        
        void finalize(long l);
    }
}
