// Stand-in for org.eclipse.swt.accessibility.AccessibleControlEvent (role/state/location request).
namespace org.eclipse.swt.accessibility
{
    public class AccessibleControlEvent : java.util.EventObject
    {
        public int detail;

        public AccessibleControlEvent(object source) : base(source) { }
    }
}
