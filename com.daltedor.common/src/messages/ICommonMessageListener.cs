/*
 * Message listener that exposes an IProperties object through getProperties.
 */
namespace com.daltedor.common.messages
{
    using global::com.daltedor.utils;

    public interface ICommonMessageListener
    {
        
        IProperties getProperties();
    }
}
