// Stand-in for org.eclipse.swt.events.PaintEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class PaintEvent : TypedEvent
    {
        public GC gc; public int x, y, width, height, count;

        public PaintEvent(Event e) : base(e)
        {
            gc = e.gc; x = e.x; y = e.y; width = e.width; height = e.height; count = e.count;
        }
    }
}
