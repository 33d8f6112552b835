// Stand-in for org.eclipse.swt.events.KeyAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class KeyAdapter : java.lang.Object, KeyListener
    {
        public virtual void keyPressed(KeyEvent e) { }
        public virtual void keyReleased(KeyEvent e) { }
    }
}
