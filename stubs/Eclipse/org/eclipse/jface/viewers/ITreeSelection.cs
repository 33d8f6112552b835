// Stand-in for org.eclipse.jface.viewers.ITreeSelection (JFace): a selection of tree elements, each with its path from the root

namespace org.eclipse.jface.viewers
{
    public interface ITreeSelection : IStructuredSelection
    {
        TreePath[] getPaths();
        TreePath[] getPathsFor(object element);
    }
}
