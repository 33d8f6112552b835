// Stand-in for org.eclipse.ui.browser.IWorkbenchBrowserSupport (the Eclipse workbench): opens web browsers for the workbench

namespace org.eclipse.ui.browser
{
    public interface IWorkbenchBrowserSupport
    {
        IWebBrowser createBrowser(int style, string browserId, string name, string tooltip);
        IWebBrowser createBrowser(string browserId);
    }
}
