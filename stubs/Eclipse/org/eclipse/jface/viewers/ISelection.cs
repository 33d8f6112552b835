// Stand-in for org.eclipse.jface.viewers.ISelection (JFace): what is selected in a viewer or part

namespace org.eclipse.jface.viewers
{
    public interface ISelection
    {
        bool isEmpty();
    }
}
