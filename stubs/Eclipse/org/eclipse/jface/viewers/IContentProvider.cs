// Stand-in for org.eclipse.jface.viewers.IContentProvider (JFace): gives a viewer the model behind its input

namespace org.eclipse.jface.viewers
{
    public interface IContentProvider
    {
        void dispose();
        void inputChanged(Viewer viewer, object oldInput, object newInput);
    }
}
