// Stand-in for org.eclipse.ui.IWorkbenchPart (the Eclipse workbench): a part (view) of a workbench page
using org.eclipse.swt.widgets;

namespace org.eclipse.ui
{
    public interface IWorkbenchPart : org.eclipse.core.runtime.IAdaptable
    {
        void createPartControl(Composite parent);
        void dispose();
        IWorkbenchPartSite getSite();
        void setFocus();
    }
}
