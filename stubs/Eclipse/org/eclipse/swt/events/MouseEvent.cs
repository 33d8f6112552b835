// Stand-in for org.eclipse.swt.events.MouseEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class MouseEvent : TypedEvent
    {
        public int button, stateMask, x, y, count;

        public MouseEvent(Event e) : base(e)
        {
            button = e.button; stateMask = e.stateMask; x = e.x; y = e.y; count = e.count;
        }
    }
}
