// Stand-in for org.eclipse.swt.events.SelectionListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface SelectionListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void widgetSelected(SelectionEvent e);
        void widgetDefaultSelected(SelectionEvent e);
    }
}
