// Stand-in for org.eclipse.swt.events.PaintListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface PaintListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void paintControl(PaintEvent e);
    }
}
