// Stand-in for org.eclipse.swt.events.ControlAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class ControlAdapter : java.lang.Object, ControlListener
    {
        public virtual void controlMoved(ControlEvent e) { }
        public virtual void controlResized(ControlEvent e) { }
    }
}
