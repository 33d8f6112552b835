// Stand-in for org.eclipse.jface.viewers.ITreeContentProvider (JFace): gives the children and parent of tree elements

namespace org.eclipse.jface.viewers
{
    public interface ITreeContentProvider : IStructuredContentProvider
    {
        object[] getChildren(object parentElement);
        object getParent(object element);
        bool hasChildren(object element);
    }
}
