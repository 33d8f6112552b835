/*
 * Declares URL lookups by hook name, with an optional productNameOnly flag.
 */
namespace com.daltedor.obvaro.bridge
{
    public interface IHookBridge
    {
        string getHookUrl(string hookName);

        string getHookUrl(string hookName, bool productNameOnly);
    }
}
