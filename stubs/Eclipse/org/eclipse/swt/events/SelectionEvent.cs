// Stand-in for org.eclipse.swt.events.SelectionEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class SelectionEvent : TypedEvent
    {
        public Widget item; public int detail, x, y, width, height, stateMask; public string text; public bool doit;

        public SelectionEvent(Event e) : base(e)
        {
            item = e.item; detail = e.detail; x = e.x; y = e.y; width = e.width; height = e.height; stateMask = e.stateMask; text = e.text; doit = e.doit;
        }
    }
}
