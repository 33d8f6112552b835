// Stand-in for org.eclipse.swt.events.MenuEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class MenuEvent : TypedEvent
    {
        public MenuEvent(Event e) : base(e)
        {
        }
    }
}
