/*
 * Answers a direct message that expects a long result with the native handle of the dialogs shell,
 * or with zero.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public class GetWindowOperation : com.daltedor.sharepoint.sidebar.messaging.DirectMessage.Long
    {
        
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(6)]
        public GetWindowOperation() : 
                base()
        {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(10)]
        public override long lHandle(string[] msgParams)
        {
            // When MailHelper.isRCP() reports true, the shell is never read and 0L is returned
            // instead of a handle.
            return !MailHelper.isRCP() ? this.getDialogsShell().handle : 0L;
        }
    }
}
