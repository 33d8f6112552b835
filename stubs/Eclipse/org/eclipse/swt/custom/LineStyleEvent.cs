// Stand-in for org.eclipse.swt.custom.LineStyleEvent (asks a LineStyleListener for the styles of one line).
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class LineStyleEvent : TypedEvent
    {
        public int lineOffset;
        public string lineText;
        public StyleRange[] styles;

        public LineStyleEvent(Event e) : base(e)
        {
            lineOffset = e.detail;
            lineText = e.text;
        }
    }
}
