// Stand-in for org.eclipse.swt.events.TypedEvent (base of SWT's typed event objects).
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.events
{
    public class TypedEvent : java.util.EventObject
    {
        public Display display;
        public Widget widget;
        public int time;
        public object data;

        public TypedEvent(object @object) : base(@object) { }

        public TypedEvent(Event e) : base(e.widget)
        {
            display = e.display;
            widget = e.widget;
            time = e.time;
            data = e.data;
        }

        public override string toString() => getClass().getName() + "{" + widget + " time=" + time + " data=" + data + "}";
    }
}
