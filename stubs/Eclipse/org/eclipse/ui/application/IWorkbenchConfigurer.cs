// Stand-in for org.eclipse.ui.application.IWorkbenchConfigurer (the Eclipse workbench): what a workbench advisor may set on the workbench

namespace org.eclipse.ui.application
{
    public interface IWorkbenchConfigurer
    {
        IWorkbench getWorkbench();
        void setExitOnLastWindowClose(bool enabled);
        void setSaveAndRestore(bool enabled);
    }
}
