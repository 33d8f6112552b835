/*
 * Hook that is called with a MessageDialog when that dialog opens.
 */
namespace com.daltedor.common
{
    public interface IDialogMessageHook
    {
        
        void onDialogOpen(org.eclipse.jface.dialogs.MessageDialog md);
    }
}
