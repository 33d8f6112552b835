// Stand-in for org.eclipse.ui.IWorkbench (the Eclipse workbench): the workbench: its display, windows, preference pages and services
using org.eclipse.jface.preference;
using org.eclipse.swt.widgets;
using org.eclipse.ui.services;

namespace org.eclipse.ui
{
    public interface IWorkbench : IServiceLocator
    {
        void addWindowListener(IWindowListener listener);
        void addWorkbenchListener(IWorkbenchListener listener);
        void removeWorkbenchListener(IWorkbenchListener listener);
        bool close();
        IWorkbenchWindow getActiveWorkbenchWindow();
        org.eclipse.ui.browser.IWorkbenchBrowserSupport getBrowserSupport();
        IDecoratorManager getDecoratorManager();
        Display getDisplay();
        org.eclipse.ui.help.IWorkbenchHelpSystem getHelpSystem();
        PreferenceManager getPreferenceManager();
        org.eclipse.ui.progress.IProgressService getProgressService();
        org.eclipse.ui.themes.IThemeManager getThemeManager();
        int getWorkbenchWindowCount();
        IWorkbenchWindow[] getWorkbenchWindows();
        bool isClosing();
        IWorkbenchWindow openWorkbenchWindow(org.eclipse.core.runtime.IAdaptable input);
        IWorkbenchWindow openWorkbenchWindow(string perspectiveId, org.eclipse.core.runtime.IAdaptable input);
    }
}
