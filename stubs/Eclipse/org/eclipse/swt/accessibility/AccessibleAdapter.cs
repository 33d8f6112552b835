// Stand-in for org.eclipse.swt.accessibility.AccessibleAdapter (empty AccessibleListener).
namespace org.eclipse.swt.accessibility
{
    public abstract class AccessibleAdapter : java.lang.Object, AccessibleListener
    {
        public virtual void getName(AccessibleEvent e) { }
        public virtual void getHelp(AccessibleEvent e) { }
        public virtual void getKeyboardShortcut(AccessibleEvent e) { }
        public virtual void getDescription(AccessibleEvent e) { }
    }
}
