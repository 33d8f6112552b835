// Stand-in for org.eclipse.ui.forms.events.ExpansionEvent (the Eclipse workbench): the new expansion state of an expandable composite
using org.eclipse.swt.events;

namespace org.eclipse.ui.forms.events
{
    public sealed class ExpansionEvent : TypedEvent
    {
        public ExpansionEvent(object obj, bool state) : base(obj) { data = java.lang.Boolean.valueOf(state); }
    }
}
