// Stand-in for org.eclipse.swt.events.FocusListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface FocusListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void focusGained(FocusEvent e);
        void focusLost(FocusEvent e);
    }
}
