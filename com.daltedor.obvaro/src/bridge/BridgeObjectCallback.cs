/*
 * Declares a callback that takes an object array and returns an object.
 */
namespace com.daltedor.obvaro.bridge
{
    public interface BridgeObjectCallback
    {
        object execute(object[] parameters);
    }
}
