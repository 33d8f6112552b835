// Stand-in for org.eclipse.swt.widgets.Listener (untyped SWT event handler).
namespace org.eclipse.swt.widgets
{
    public interface Listener
    {
        void handleEvent(Event @event);
    }
}
