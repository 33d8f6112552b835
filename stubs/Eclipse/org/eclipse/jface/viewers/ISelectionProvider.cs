// Stand-in for org.eclipse.jface.viewers.ISelectionProvider (JFace): something with a selection that others can watch and set

namespace org.eclipse.jface.viewers
{
    public interface ISelectionProvider
    {
        void addSelectionChangedListener(ISelectionChangedListener listener);
        ISelection getSelection();
        void removeSelectionChangedListener(ISelectionChangedListener listener);
        void setSelection(ISelection selection);
    }
}
