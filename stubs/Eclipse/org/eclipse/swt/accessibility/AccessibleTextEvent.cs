// Stand-in for org.eclipse.swt.accessibility.AccessibleTextEvent (caret/selection request).
namespace org.eclipse.swt.accessibility
{
    public class AccessibleTextEvent : java.util.EventObject
    {
        public int childID, offset, length, start, end, count, type, x, y, width, height;
        public string result;

        public AccessibleTextEvent(object source) : base(source) { }
    }
}
