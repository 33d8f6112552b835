// Stand-in for org.eclipse.swt.events.KeyEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class KeyEvent : TypedEvent
    {
        public char character; public int keyCode, keyLocation, stateMask; public bool doit;

        public KeyEvent(Event e) : base(e)
        {
            character = e.character; keyCode = e.keyCode; keyLocation = e.keyLocation; stateMask = e.stateMask; doit = e.doit;
        }
    }
}
