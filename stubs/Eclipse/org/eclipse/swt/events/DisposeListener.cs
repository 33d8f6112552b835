// Stand-in for org.eclipse.swt.events.DisposeListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface DisposeListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void widgetDisposed(DisposeEvent e);
    }
}
