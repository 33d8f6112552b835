// Stand-in for org.eclipse.swt.events.MenuListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface MenuListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void menuHidden(MenuEvent e);
        void menuShown(MenuEvent e);
    }
}
