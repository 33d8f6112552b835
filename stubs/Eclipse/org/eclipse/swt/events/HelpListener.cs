// Stand-in for org.eclipse.swt.events.HelpListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface HelpListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void helpRequested(HelpEvent e);
    }
}
