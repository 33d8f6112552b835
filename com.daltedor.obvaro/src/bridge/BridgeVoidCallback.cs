/*
 * Declares a callback with no result; params lets callers pass arguments one by one.
 */
namespace com.daltedor.obvaro.bridge
{
    public interface BridgeVoidCallback
    {
        void execute(params object[] parameters);
    }
}
