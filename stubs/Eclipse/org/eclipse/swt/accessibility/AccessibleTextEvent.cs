// Stand-in for org.eclipse.swt.accessibility.AccessibleTextEvent (caret/selection request).
namespace org.eclipse.swt.accessibility
{
    public class AccessibleTextEvent : java.util.EventObject
    {
        public AccessibleTextEvent(object source) : base(source) { }
    }
}
