// Stand-in for org.eclipse.swt.events.MouseTrackListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface MouseTrackListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void mouseEnter(MouseEvent e);
        void mouseExit(MouseEvent e);
        void mouseHover(MouseEvent e);
    }
}
