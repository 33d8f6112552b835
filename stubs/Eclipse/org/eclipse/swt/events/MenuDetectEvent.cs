// Stand-in for org.eclipse.swt.events.MenuDetectEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class MenuDetectEvent : TypedEvent
    {
        public int x, y, detail; public bool doit;

        public MenuDetectEvent(Event e) : base(e)
        {
            x = e.x; y = e.y; detail = e.detail; doit = e.doit;
        }
    }
}
