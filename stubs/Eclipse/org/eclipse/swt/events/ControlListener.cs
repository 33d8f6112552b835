// Stand-in for org.eclipse.swt.events.ControlListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface ControlListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void controlMoved(ControlEvent e);
        void controlResized(ControlEvent e);
    }
}
