// Stand-in for org.eclipse.swt.events.ControlEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class ControlEvent : TypedEvent
    {
        public ControlEvent(Event e) : base(e)
        {
        }
    }
}
