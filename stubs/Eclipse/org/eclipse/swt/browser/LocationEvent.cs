// Stand-in for org.eclipse.swt.browser.LocationEvent (a Browser navigation: target URL, veto flag).
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.browser
{
    public class LocationEvent : TypedEvent
    {
        public string location;
        public bool top, doit;

        public LocationEvent(Widget widget) : base(widget) { this.widget = widget; display = widget.getDisplay(); }
    }
}
