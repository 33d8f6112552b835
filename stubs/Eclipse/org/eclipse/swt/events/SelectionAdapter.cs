// Stand-in for org.eclipse.swt.events.SelectionAdapter (SWT adapter with empty listener methods).
namespace org.eclipse.swt.events
{
    public abstract class SelectionAdapter : java.lang.Object, SelectionListener
    {
        public virtual void widgetSelected(SelectionEvent e) { }
        public virtual void widgetDefaultSelected(SelectionEvent e) { }
    }
}
