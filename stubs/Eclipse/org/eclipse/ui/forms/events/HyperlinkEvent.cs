// Stand-in for org.eclipse.ui.forms.events.HyperlinkEvent (the Eclipse workbench): a hyperlink event: the link's href and label
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui.forms.events
{
    public sealed class HyperlinkEvent : TypedEvent
    {
        private readonly string label;
        private readonly int stateMask;

        public HyperlinkEvent(Widget widget, object href, string label, int stateMask) : base(widget)
        {
            this.widget = widget;
            data = href;
            this.label = label;
            this.stateMask = stateMask;
        }
    }
}
