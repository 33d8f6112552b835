// Stand-in for org.eclipse.swt.events.TraverseListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface TraverseListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void keyTraversed(TraverseEvent e);
    }
}
