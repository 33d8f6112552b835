// Stand-in for org.eclipse.ui.internal.browser.WorkbenchBrowserSupport (the Eclipse workbench): opens URLs in the system's web browser
using System.Collections.Generic;
using org.eclipse.ui.browser;

namespace org.eclipse.ui.@internal.browser
{
    public sealed class WorkbenchBrowserSupport : java.lang.Object, IWorkbenchBrowserSupport
    {
        private static readonly WorkbenchBrowserSupport instance = new WorkbenchBrowserSupport();
        private readonly Dictionary<string, IWebBrowser> browsers = new Dictionary<string, IWebBrowser>();

        private WorkbenchBrowserSupport() { }

        public static WorkbenchBrowserSupport getInstance() => instance;

        public IWebBrowser createBrowser(int style, string browserId, string name, string tooltip) => createBrowser(browserId);

        /// <summary>The browser with the id (one per id), made on first use.</summary>
        public IWebBrowser createBrowser(string browserId)
        {
            string id = browserId ?? "org.eclipse.ui.browser." + browsers.Count;
            lock (browsers)
            {
                if (!browsers.TryGetValue(id, out IWebBrowser browser)) browsers[id] = browser = new ExternalBrowser(this, id);
                return browser;
            }
        }

        private sealed class ExternalBrowser : java.lang.Object, IWebBrowser
        {
            private readonly WorkbenchBrowserSupport owner;
            private readonly string id;
            internal ExternalBrowser(WorkbenchBrowserSupport owner, string id) { this.owner = owner; this.id = id; }

            public void openURL(java.net.URL url)
            {
                if (!org.eclipse.swt.program.Program.launch(url.toExternalForm()))
                    throw new org.eclipse.ui.PartInitException("Unable to open the web browser on " + url);
            }
        }
    }
}
