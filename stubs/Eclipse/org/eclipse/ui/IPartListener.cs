// Stand-in for org.eclipse.ui.IPartListener (the Eclipse workbench): told when parts open, close, activate or deactivate

namespace org.eclipse.ui
{
    public interface IPartListener
    {
        void partActivated(IWorkbenchPart part);
        void partBroughtToTop(IWorkbenchPart part);
        void partClosed(IWorkbenchPart part);
        void partDeactivated(IWorkbenchPart part);
        void partOpened(IWorkbenchPart part);
    }
}
