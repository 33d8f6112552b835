// Stand-in for org.eclipse.ui.IWindowListener (the Eclipse workbench): told when workbench windows open, close, activate or deactivate

namespace org.eclipse.ui
{
    public interface IWindowListener
    {
        void windowActivated(IWorkbenchWindow window);
        void windowDeactivated(IWorkbenchWindow window);
        void windowClosed(IWorkbenchWindow window);
        void windowOpened(IWorkbenchWindow window);
    }
}
