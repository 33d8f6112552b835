// Stand-in for org.eclipse.swt.events.VerifyEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class VerifyEvent : KeyEvent
    {
        public int start, end; public string text;

        public VerifyEvent(Event e) : base(e)
        {
            start = e.start; end = e.end; text = e.text;
        }
    }
}
