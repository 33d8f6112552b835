/*
 * Declares a callback that takes an object array and returns a bool.
 */
namespace com.daltedor.obvaro.bridge
{
    /// <summary>
    /// Implementations receive every argument packed into one array.
    /// </summary>
    public interface BridgeBoolCallback
    {
        bool execute(object[] parameters);
    }
}
