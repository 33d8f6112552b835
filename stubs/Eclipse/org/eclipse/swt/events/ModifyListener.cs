// Stand-in for org.eclipse.swt.events.ModifyListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface ModifyListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void modifyText(ModifyEvent e);
    }
}
