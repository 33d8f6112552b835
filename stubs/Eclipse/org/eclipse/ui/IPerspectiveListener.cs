// Stand-in for org.eclipse.ui.IPerspectiveListener (the Eclipse workbench): told when a page's perspective is activated or changed

namespace org.eclipse.ui
{
    public interface IPerspectiveListener
    {
        void perspectiveActivated(IWorkbenchPage page, IPerspectiveDescriptor perspective);
        void perspectiveChanged(IWorkbenchPage page, IPerspectiveDescriptor perspective, string changeId);
    }
}
