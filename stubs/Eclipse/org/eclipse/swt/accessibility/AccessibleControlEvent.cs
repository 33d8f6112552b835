// Stand-in for org.eclipse.swt.accessibility.AccessibleControlEvent (role/state/location request).
namespace org.eclipse.swt.accessibility
{
    public class AccessibleControlEvent : java.util.EventObject
    {
        public int childID, x, y, width, height, detail;
        public Accessible accessible;
        public string result;
        public object[] children;

        public AccessibleControlEvent(object source) : base(source) { }
    }
}
