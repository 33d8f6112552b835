// Stand-in for org.eclipse.swt.events.MouseMoveListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface MouseMoveListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void mouseMove(MouseEvent e);
    }
}
