// Stand-in for org.eclipse.swt.events.TraverseEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class TraverseEvent : KeyEvent
    {
        public int detail;

        public TraverseEvent(Event e) : base(e)
        {
            detail = e.detail;
        }
    }
}
