/*
 * Attachment as a MAPI object: path, name, extension, a data object and a hidden flag, plus the
 * inherited property getters and disposal.
 */
namespace com.daltedor.common.win32.mapi
{
    using global::org.eclipse.ui.services;
    
    [global::IKVM.Attributes.Implements(new string[] { "com.daltedor.common.win32.mapi.IMapiObject" })]
    public interface IAttachment : IMapiObject, IDisposable
    {
        string getPath();
        
        string getName();

        object getData();

        string getExtension();

        bool isHidden();
    }
}
