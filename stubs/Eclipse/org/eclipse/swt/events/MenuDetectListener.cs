// Stand-in for org.eclipse.swt.events.MenuDetectListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface MenuDetectListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void menuDetected(MenuDetectEvent e);
    }
}
