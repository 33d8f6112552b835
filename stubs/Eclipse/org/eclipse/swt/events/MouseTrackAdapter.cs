// Stand-in for org.eclipse.swt.events.MouseTrackAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class MouseTrackAdapter : java.lang.Object, MouseTrackListener
    {
        public virtual void mouseEnter(MouseEvent e) { }
        public virtual void mouseExit(MouseEvent e) { }
        public virtual void mouseHover(MouseEvent e) { }
    }
}
