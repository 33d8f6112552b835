// Stand-in for org.eclipse.swt.events.FocusAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class FocusAdapter : java.lang.Object, FocusListener
    {
        public virtual void focusGained(FocusEvent e) { }
        public virtual void focusLost(FocusEvent e) { }
    }
}
