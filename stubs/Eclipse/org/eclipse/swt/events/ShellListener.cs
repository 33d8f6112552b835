// Stand-in for org.eclipse.swt.events.ShellListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface ShellListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void shellActivated(ShellEvent e);
        void shellClosed(ShellEvent e);
        void shellDeactivated(ShellEvent e);
        void shellDeiconified(ShellEvent e);
        void shellIconified(ShellEvent e);
    }
}
