/*
 * Disposable MAPI object read by property name, either as an object or as a string, a 16-bit
 * value, a 32-bit value or a byte array.
 */
namespace com.daltedor.common.win32.mapi
{
    using global::org.eclipse.ui.services;
    
    [global::IKVM.Attributes.Implements(new string[] { "org.eclipse.ui.services.IDisposable" })]
    public interface IMapiObject : IDisposable
    {
        object getMapiProperty(string str);
        
        string getMapiPropertyString(string str);
        
        short getMapiPropertyInt16(string str);

        int getMapiPropertyInt32(string str);

        byte[] getMapiPropertyBytes(string str);
    }
}
