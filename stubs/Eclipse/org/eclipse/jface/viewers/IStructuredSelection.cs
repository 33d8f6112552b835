// Stand-in for org.eclipse.jface.viewers.IStructuredSelection (JFace): a selection of elements

namespace org.eclipse.jface.viewers
{
    public interface IStructuredSelection : ISelection
    {
        object getFirstElement();
        java.util.Iterator iterator();
        int size();
        object[] toArray();
        java.util.List toList();
    }
}
