// Stand-in for org.eclipse.swt.accessibility.AccessibleControlAdapter (empty AccessibleControlListener).
namespace org.eclipse.swt.accessibility
{
    public abstract class AccessibleControlAdapter : java.lang.Object, AccessibleControlListener
    {
        public virtual void getChildAtPoint(AccessibleControlEvent e) { }
        public virtual void getLocation(AccessibleControlEvent e) { }
        public virtual void getChild(AccessibleControlEvent e) { }
        public virtual void getChildCount(AccessibleControlEvent e) { }
        public virtual void getDefaultAction(AccessibleControlEvent e) { }
        public virtual void getFocus(AccessibleControlEvent e) { }
        public virtual void getRole(AccessibleControlEvent e) { }
        public virtual void getSelection(AccessibleControlEvent e) { }
        public virtual void getState(AccessibleControlEvent e) { }
        public virtual void getValue(AccessibleControlEvent e) { }
        public virtual void getChildren(AccessibleControlEvent e) { }
    }
}
