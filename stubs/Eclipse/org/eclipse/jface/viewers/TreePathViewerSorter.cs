// Stand-in for org.eclipse.jface.viewers.TreePathViewerSorter (JFace): a sorter that may look at the path of the parent of the elements it orders

namespace org.eclipse.jface.viewers
{
    public class TreePathViewerSorter : ViewerSorter
    {
        public virtual int compare(Viewer viewer, TreePath parentPath, object e1, object e2) => compare(viewer, e1, e2);

        public virtual void sort(Viewer viewer, TreePath parentPath, object[] elements) =>
            stableSort(elements, (a, b) => compare(viewer, parentPath, a, b));
    }
}
