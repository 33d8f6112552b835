// Stand-in for org.eclipse.swt.custom.PaintObjectEvent (asks a PaintObjectListener to draw an inline object).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class PaintObjectEvent : TypedEvent
    {
        public GC gc;
        public int x, y, ascent;
        public StyleRange style;

        public PaintObjectEvent(Event e) : base(e)
        {
            gc = e.gc;
            x = e.x;
            y = e.y;
        }
    }
}
