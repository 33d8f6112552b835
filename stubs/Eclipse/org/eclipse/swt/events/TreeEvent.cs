// Stand-in for org.eclipse.swt.events.TreeEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class TreeEvent : SelectionEvent
    {
        public TreeEvent(Event e) : base(e)
        {
        }
    }
}
