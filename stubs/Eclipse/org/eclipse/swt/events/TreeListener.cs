// Stand-in for org.eclipse.swt.events.TreeListener (SWT listener interface).
namespace org.eclipse.swt.events
{
    public interface TreeListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void treeCollapsed(TreeEvent e);
        void treeExpanded(TreeEvent e);
    }
}
