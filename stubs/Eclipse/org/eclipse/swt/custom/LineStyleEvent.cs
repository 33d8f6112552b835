// Stand-in for org.eclipse.swt.custom.LineStyleEvent (asks a LineStyleListener for the styles of one line).
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class LineStyleEvent : TypedEvent
    {
        public int lineOffset, alignment, indent, wrapIndent, bulletIndex, verticalIndent;
        public string lineText;
        public int[] ranges;
        public StyleRange[] styles;
        public bool justify;
        public int[] tabStops;

        public LineStyleEvent(Event e) : base(e)
        {
            lineOffset = e.detail;
            lineText = e.text;
        }
    }
}
