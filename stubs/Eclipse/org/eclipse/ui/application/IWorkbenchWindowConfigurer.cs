// Stand-in for org.eclipse.ui.application.IWorkbenchWindowConfigurer (the Eclipse workbench): what a window advisor may set on its window before and while it opens
using org.eclipse.swt.graphics;

namespace org.eclipse.ui.application
{
    public interface IWorkbenchWindowConfigurer
    {
        IActionBarConfigurer getActionBarConfigurer();
        IWorkbenchWindow getWindow();
        IWorkbenchConfigurer getWorkbenchConfigurer();
        void setInitialSize(Point initialSize);
        void setShellStyle(int shellStyle);
        void setShowCoolBar(bool show);
        void setShowProgressIndicator(bool show);
        void setShowStatusLine(bool show);
        void setTitle(string title);
    }
}
