// Stand-in for org.eclipse.swt.accessibility.AccessibleControlAdapter (empty AccessibleControlListener).
namespace org.eclipse.swt.accessibility
{
    public abstract class AccessibleControlAdapter : java.lang.Object, AccessibleControlListener
    {
        public virtual void getRole(AccessibleControlEvent e) { }
    }
}
