// Stand-in for org.eclipse.jface.viewers.ITreeViewerListener (JFace): told when tree elements expand or collapse

namespace org.eclipse.jface.viewers
{
    public interface ITreeViewerListener
    {
        void treeCollapsed(TreeExpansionEvent @event);
        void treeExpanded(TreeExpansionEvent @event);
    }
}
