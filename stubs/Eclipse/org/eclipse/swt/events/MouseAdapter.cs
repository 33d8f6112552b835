// Stand-in for org.eclipse.swt.events.MouseAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class MouseAdapter : java.lang.Object, MouseListener
    {
        public virtual void mouseDoubleClick(MouseEvent e) { }
        public virtual void mouseDown(MouseEvent e) { }
        public virtual void mouseUp(MouseEvent e) { }
    }
}
