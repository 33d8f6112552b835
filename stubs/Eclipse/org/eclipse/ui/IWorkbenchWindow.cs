// Stand-in for org.eclipse.ui.IWorkbenchWindow (the Eclipse workbench): a workbench window: its shell and its pages
using org.eclipse.swt.widgets;
using org.eclipse.ui.services;

namespace org.eclipse.ui
{
    public interface IWorkbenchWindow : IServiceLocator
    {
        void addPerspectiveListener(IPerspectiveListener listener);
        bool close();
        IWorkbenchPage getActivePage();
        IWorkbenchPage[] getPages();
        ISelectionService getSelectionService();
        Shell getShell();
        IWorkbench getWorkbench();
        void run(bool fork, bool cancelable, org.eclipse.jface.operation.IRunnableWithProgress runnable);
        void setActivePage(IWorkbenchPage page);
    }
}
