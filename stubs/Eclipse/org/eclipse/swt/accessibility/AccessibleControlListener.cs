// Stand-in for org.eclipse.swt.accessibility.AccessibleControlListener.
namespace org.eclipse.swt.accessibility
{
    public interface AccessibleControlListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void getChildAtPoint(AccessibleControlEvent e);
        void getLocation(AccessibleControlEvent e);
        void getChild(AccessibleControlEvent e);
        void getChildCount(AccessibleControlEvent e);
        void getDefaultAction(AccessibleControlEvent e);
        void getFocus(AccessibleControlEvent e);
        void getRole(AccessibleControlEvent e);
        void getSelection(AccessibleControlEvent e);
        void getState(AccessibleControlEvent e);
        void getValue(AccessibleControlEvent e);
        void getChildren(AccessibleControlEvent e);
    }
}
