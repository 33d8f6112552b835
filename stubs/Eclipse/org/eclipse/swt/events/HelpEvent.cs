// Stand-in for org.eclipse.swt.events.HelpEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class HelpEvent : TypedEvent
    {
        public HelpEvent(Event e) : base(e)
        {
        }
    }
}
