// Stand-in for org.eclipse.ui.ISelectionListener (the Eclipse workbench): told of a part's new selection
using org.eclipse.jface.viewers;

namespace org.eclipse.ui
{
    public interface ISelectionListener
    {
        void selectionChanged(IWorkbenchPart part, ISelection selection);
    }
}
