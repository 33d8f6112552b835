// Stand-in for org.eclipse.swt.events.MenuAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class MenuAdapter : java.lang.Object, MenuListener
    {
        public virtual void menuHidden(MenuEvent e) { }
        public virtual void menuShown(MenuEvent e) { }
    }
}
