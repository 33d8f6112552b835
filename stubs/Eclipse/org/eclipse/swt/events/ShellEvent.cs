// Stand-in for org.eclipse.swt.events.ShellEvent (SWT event object).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class ShellEvent : TypedEvent
    {
        public bool doit;

        public ShellEvent(Event e) : base(e)
        {
            doit = e.doit;
        }
    }
}
