// Stand-in for org.eclipse.swt.events.FocusEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class FocusEvent : TypedEvent
    {
        public FocusEvent(Event e) : base(e)
        {
        }
    }
}
