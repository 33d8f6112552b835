/*
 * Supplies WebView2-based browsers, cookie lookups and browser properties to the host. A
 * WebHelperServer worker, started with a DPI awareness context from configuration, runs every
 * delegate passed to BeginInvoke. Before queuing, BeginInvoke waits under the object's monitor
 * until _ready is true. Env_ProcessExited sets _ready and pulses one waiter when the browser
 * process exits. Dispose stops the worker.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Daltedor.Native;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using com.daltedor.settings;
using com.daltedor.configurations;

namespace Daltedor.WebView
{
    [WebFactory]
    class WebView2Factory : IWebFactory, IPropertiesBase
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(WebView2Factory));

        private int _sysDPI;
        public WebOptions WebOptions { get; set; }

        private WebHelperServer _workerThread = null;

        private bool _ready = true;
        public WebView2Factory()
        {
            WebOptions = new WebOptions();

            // The configured awareness value, or the per-monitor v2 constant as the default, is
            // wrapped as an IntPtr context for the worker.
            int ctxAwarness = Office365Configuration.LoginDialogDPIAwareness.getInt(DPIUtils.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2);
            _workerThread = new WebHelperServer(new IntPtr(ctxAwarness));
        }

        public IWebBrowser CreateWebBrowser(bool useClientSite)
        {
            return new WBWebView2(this);
        }

        public string GetCookies(string url)
        {
            return WBWebViewCookiesHelper.getCookies(url, this);
        }

        /// <summary>
        /// Options are replaced only when the WebView2 runtime is reported as installed; otherwise
        /// the previous options stay and false is returned.
        /// </summary>
        public bool Initialize(WebOptions options)
        {
            bool ret = WebView2Env.IsInstalled(this);
            if (ret)
                WebOptions = options;
            return ret;
        }

        public void Dispose()
        {
            if (_workerThread != null)
            {
                _workerThread.Exit();
                _workerThread = null;
            }
        }

        public void BeginInvoke(MethodInvoker a)
        {
            Log.DebugFormat("BeginInvoke: _ready={0}", _ready);
            // Monitor.Wait releases the lock until it is pulsed, and the while loop checks the
            // flag again after each wake-up.
            lock (this)
            {
                while (!_ready)
                    Monitor.Wait(this);
            }
            // Keeps a single subscription; the handler removes itself when the browser process exits.
            WebView2Env env = WebView2Env.GetEnv(this);
            env.ProcessExited -= Env_ProcessExited;
            env.ProcessExited += Env_ProcessExited;
            // The delegate is queued to run on the worker, and this method returns without waiting
            // for it.
            _workerThread.BeginInvoke(() => { a.Invoke(); });
        }

        public WebErrorHandler WebErrorHandler { get; set; }

        private void Env_ProcessExited(WebView2Env env)
        {
            Log.DebugFormat("Env_ProcessExited: _ready={0}", _ready);
            env.ProcessExited -= Env_ProcessExited;

            // Setting the flag under the same lock that BeginInvoke waits on makes the change
            // visible to the woken thread.
            lock (this)
            {
                _ready = true;
                Monitor.Pulse(this);
            }
        }

        /// <summary>
        /// Known bridge keys map to fixed strings or to the runtime version, and any other key
        /// gives null.
        /// </summary>
        public string getString(string propertyName)
        {
            switch (propertyName) 
            {
            case "IAuthenticationDialogBridge.BrowserType":
                return "WebView2";
            case "IAuthenticationDialogBridge.BrowserVersion":
                return WebView2Env.Version.ToString();
            case "IAuthenticationDialogBridge.Supports365Preview":
                return Boolean.TrueString;
            case "IAuthenticationDialogBridge.LoginSupports365Only":
                return Boolean.FalseString;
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
