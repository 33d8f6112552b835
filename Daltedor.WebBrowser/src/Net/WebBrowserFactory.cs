/*
 * Supplies the IE-based browser backend: it creates WBWebBrowser instances, reads cookies through
 * WebBrowserCookies and answers fixed property queries describing the browser. A WebHelperServer
 * worker is created lazily on the first BeginInvoke, and later calls reuse it. Dispose exits that
 * worker. The engine version is captured once at construction and reported through getString.
 */
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using Daltedor.Native;
using System;
using System.Windows.Forms;
namespace Daltedor.WebBrowser.Net
{
    [WebFactoryAttribute()]
    public class WebBrowserFactory : IWebFactory, IPropertiesBase, IDisposable
    {
        private WebHelperServer _workerThread;
        private Version _IEVersion;
        public WebBrowserFactory()
        {
            // A throwaway control is created only to read the installed engine version; the using
            // block disposes it at once.
            using (System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser())
            {
                _IEVersion = browser.Version;
            }
        }
        public IWebBrowser CreateWebBrowser(bool useClientSite)
        {
            return new WBWebBrowser(useClientSite);
        }

        public string GetCookies(string url)
        {
            return new WebBrowserCookies().GetCookies(url);
        }

        public bool Initialize(WebOptions options)
        {
            return true;
        }

        public void Dispose()
        {
            if (_workerThread != null)
            {
                _workerThread.Exit();
                // Clearing the field lets a later BeginInvoke start a fresh worker.
                _workerThread = null;
            }
        }

        public void BeginInvoke(MethodInvoker action)
        {
            if (_workerThread == null)
            {
                // The DPI awareness context is read from configuration, falling back to
                // DPIUtils.DPI_AWARENESS_CONTEXT_UNAWARE, and is passed to the worker as a handle
                // value.
                int dpiAwarenessValue = Office365Configuration.LoginDialogDPIAwareness.getInt(DPIUtils.DPI_AWARENESS_CONTEXT_UNAWARE);
                _workerThread = new WebHelperServer(new IntPtr(dpiAwarenessValue));
            }
            _workerThread.BeginInvoke(action);
        }

        public WebErrorHandler WebErrorHandler
        {
            get;
            set;
        }

        public string getString(string propertyName)
        {
            // Unknown names return null, and the boolean entries come from bool.ToString, so they
            // are "True" or "False".
            switch (propertyName)
            {
                case "IAuthenticationDialogBridge.BrowserType":
                    return "IE";

                case "IAuthenticationDialogBridge.BrowserVersion":
                    return _IEVersion.ToString();

                case "IAuthenticationDialogBridge.Supports365Preview":
                    return false.ToString();

                case "IAuthenticationDialogBridge.LoginSupports365Only":
                    return true.ToString();

                default:
                    return null;
            }
        }

        public bool isTrue(string propertyName)
        {
            return com.daltedor.utils.Utils.IsTrue(getString(propertyName));
        }
    }
}
