// Stand-in for org.eclipse.ui.browser.IWebBrowser (the Eclipse workbench): a web browser the workbench opened

namespace org.eclipse.ui.browser
{
    public interface IWebBrowser
    {
        void openURL(java.net.URL url);
    }
}
