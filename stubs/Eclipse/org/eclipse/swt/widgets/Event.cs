// Stand-in for org.eclipse.swt.widgets.Event (untyped SWT event record).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Event : java.lang.Object
    {
        public Display display;
        public Widget widget;
        public int type, detail, index, x, y, width, height, count, time, button, keyCode, keyLocation, stateMask,
            start, end;
        public Widget item;
        public GC gc;
        public char character;
        public string text;
        public bool doit = true;
        public object data;

        public override string toString() =>
            "Event {type=" + type + " " + widget + " time=" + time + " data=" + data + " x=" + x + " y=" + y +
            " width=" + width + " height=" + height + " detail=" + detail + "}";
    }
}
