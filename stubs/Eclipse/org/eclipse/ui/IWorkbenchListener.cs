// Stand-in for org.eclipse.ui.IWorkbenchListener (the Eclipse workbench): asked before and told after the workbench shuts down

namespace org.eclipse.ui
{
    public interface IWorkbenchListener
    {
        bool preShutdown(IWorkbench workbench, bool forced);
        void postShutdown(IWorkbench workbench);
    }
}
