// Stand-in for org.eclipse.swt.accessibility.AccessibleEvent (name/help/description request).
namespace org.eclipse.swt.accessibility
{
    public class AccessibleEvent : java.util.EventObject
    {
        public int childID;
        public string result;

        public AccessibleEvent(object source) : base(source) { }
    }
}
