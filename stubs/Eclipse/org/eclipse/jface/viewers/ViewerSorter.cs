// Stand-in for org.eclipse.jface.viewers.ViewerSorter (JFace): the older name of ViewerComparator

namespace org.eclipse.jface.viewers
{
    public class ViewerSorter : ViewerComparator
    {
        public ViewerSorter() { }
    }
}
