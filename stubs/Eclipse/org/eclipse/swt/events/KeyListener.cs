// Stand-in for org.eclipse.swt.events.KeyListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface KeyListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void keyPressed(KeyEvent e);
        void keyReleased(KeyEvent e);
    }
}
