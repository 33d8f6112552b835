// Stand-in for org.eclipse.jface.viewers.IStructuredContentProvider (JFace): gives the elements of a viewer's input

namespace org.eclipse.jface.viewers
{
    public interface IStructuredContentProvider : IContentProvider
    {
        object[] getElements(object inputElement);
    }
}
