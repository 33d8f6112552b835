// Stand-in for org.eclipse.ui.IPartService (the Eclipse workbench): tracks the parts of a page and which one is active

namespace org.eclipse.ui
{
    public interface IPartService
    {
        void addPartListener(IPartListener listener);
        void removePartListener(IPartListener listener);
        IWorkbenchPart getActivePart();
    }
}
