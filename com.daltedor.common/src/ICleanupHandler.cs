/*
 * Single-method contract for objects that run their own cleanup step.
 */
namespace com.daltedor.common
{
    using global::System;

    public interface ICleanupHandler
    {
        
        void clean();
    }
}
