// Stand-in for org.eclipse.swt.events.VerifyListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface VerifyListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void verifyText(VerifyEvent e);
    }
}
