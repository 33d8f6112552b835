// Stand-in for org.eclipse.swt.events.MouseListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface MouseListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void mouseDoubleClick(MouseEvent e);
        void mouseDown(MouseEvent e);
        void mouseUp(MouseEvent e);
    }
}
