// Stand-in for org.eclipse.ui.ISelectionService (the Eclipse workbench): the selection of the active part, for others to follow
using org.eclipse.jface.viewers;

namespace org.eclipse.ui
{
    public interface ISelectionService
    {
        void addPostSelectionListener(ISelectionListener listener);
        void removePostSelectionListener(ISelectionListener listener);
    }
}
