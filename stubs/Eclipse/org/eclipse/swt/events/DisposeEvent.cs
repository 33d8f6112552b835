// Stand-in for org.eclipse.swt.events.DisposeEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class DisposeEvent : TypedEvent
    {
        public DisposeEvent(Event e) : base(e)
        {
        }
    }
}
