// Stand-in for org.eclipse.ui.IWorkbenchSite (the Eclipse workbench): where a part lives: its page, window, shell and selection provider
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;

namespace org.eclipse.ui
{
    public interface IWorkbenchSite : org.eclipse.ui.services.IServiceLocator, org.eclipse.core.runtime.IAdaptable
    {
        IWorkbenchPage getPage();
        Shell getShell();
        IWorkbenchWindow getWorkbenchWindow();
        void setSelectionProvider(ISelectionProvider provider);
    }
}
