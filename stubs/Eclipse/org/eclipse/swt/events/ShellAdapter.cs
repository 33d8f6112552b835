// Stand-in for org.eclipse.swt.events.ShellAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class ShellAdapter : java.lang.Object, ShellListener
    {
        public virtual void shellActivated(ShellEvent e) { }
        public virtual void shellClosed(ShellEvent e) { }
        public virtual void shellDeactivated(ShellEvent e) { }
        public virtual void shellDeiconified(ShellEvent e) { }
        public virtual void shellIconified(ShellEvent e) { }
    }
}
