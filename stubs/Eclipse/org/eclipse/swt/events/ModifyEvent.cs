// Stand-in for org.eclipse.swt.events.ModifyEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class ModifyEvent : TypedEvent
    {
        public ModifyEvent(Event e) : base(e)
        {
        }
    }
}
