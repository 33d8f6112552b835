/*
 * Creates and caches WebView2 runtime environments, one per distinct set of web options, plus a
 * process-wide cookie cache. GetEnv reuses a stored WebView2Env whose factory options pass isSame,
 * or else creates and stores a new one. GetCore then lazily builds the CoreWebView2Environment
 * through Init, which assembles browser arguments from configuration and picks a user data folder
 * from the options. IsInstalled records the detected runtime version in static state, and the
 * feature checks compare that version against fixed minimums, so they return false until
 * IsInstalled has found a version. WBWebViewCookiesCache keeps a global and a partitioned
 * CookieContainer plus transient header strings per authority, and merges them into one Cookie
 * header.
 */
using System.IO;
using System;
using System.Windows.Forms;
using com.daltedor.configurations;
using System.Text.RegularExpressions;
using Daltedor.WebView;
using com.daltedor.utils;
using Daltedor.Harmony.Config;
using Microsoft.Web.WebView2.Core;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.WinForms;
using System.Collections.Generic;
using Microsoft.Win32;
using DBG = System.Diagnostics.Debug;
using com.daltedor.settings;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using log4net;

namespace Daltedor.WebView
{
    /// <summary>
    /// Each switch begins with a space so it can be appended straight onto
    /// AdditionalBrowserArguments.
    /// </summary>
    class WebView2CommandLineOptions
    {
        public const string DisableCodeIntegrity = " --disable-features=RendererCodeIntegrity";

        public const string Debug = " --highlight-all-webviews --force-enable-metrics-reporting --enable-logging --log-level=0 --v=1 --no-sandbox --webview-log-js-console-messages --webview-verbose-logging";

        public const string UseSystemProxyResolver = " --use-system-proxy-resolver";
    }

    class WebView2Env
    {
        public delegate void ProcessExitNotify(WebView2Env env);

        /// <summary>
        /// Static and shared by every environment; IsInstalled sets it from the runtime's version
        /// string, and it stays null until then.
        /// </summary>
        public static Version Version
        {
            get;
            private set;
        }

        public WebView2Factory Factory
        {
            get;
            private set;
        }

        /// <summary>
        /// On the first call it also scans the data folder for webview.*.log files and sets
        /// _logCount one past the highest number found, so GetCore's debug log names do not reuse
        /// existing files. For example, webview.004.log and webview.012.log give 4 and 12, so
        /// _logCount becomes 13.
        /// </summary>
        public static WebView2Env GetEnv(WebView2Factory factory)
        {
            if (_logCount == -1) 
            {
                // Set to 0 before scanning, so a failed or empty scan still counts as done and
                // numbering starts at 0.
                _logCount = 0;
                try 
                {
                    Regex r = new Regex("\\d+");
                    string[] files = Directory.GetFiles(HarmonyConfig.UserLocalDataPath, @"webview.*.log");
                    foreach (string existingLog in files)
                    {
                        try 
                        {
                            var ms = r.Matches(existingLog);
                            if (ms?.Count > 0)
                            {
                                // The last run of digits in the full path is taken, so digits in
                                // folder names are ignored when the file name has its own number.
                                int logCount = int.Parse(ms[ms.Count - 1].Value);
                                if (logCount >= _logCount)
                                    _logCount = logCount + 1;
                            }
                        } 
                        catch
                        {}
                    }
                } 
                catch
                {}
            }

            WebView2Env env = null;
            // The loop does not stop at the first match, so if several stored environments match,
            // the last one in the list is returned.
            foreach (var _env in _envs)
            {
                if (_env.Factory.WebOptions.isSame(factory.WebOptions))
                    env = _env;
            }
            
            if (env == null)
            {
                env = new WebView2Env(factory);
                _envs.Add(env);
            }

            return env;
        }


        /// <summary>
        /// Builds the options, chooses the folder and creates the runtime environment. On any
        /// exception it notifies the factory's error handler and leaves the field null, which
        /// GetCore turns into a thrown exception.
        /// </summary>
        private async Task<CoreWebView2Environment> Init()
        {
            try 
            {
                var userDataFolder = HarmonyConfig.UserLocalDataPath;
                CoreWebView2EnvironmentOptions opts = new CoreWebView2EnvironmentOptions(null, null, null, false);
                opts.AllowSingleSignOnUsingOSPrimaryAccount = SidebarConfiguration.WebView2UseOSPrimaryAccount.isTrue();
                Log.Debug("Init: AllowSingleSignOnUsingOSPrimaryAccount=" + opts.AllowSingleSignOnUsingOSPrimaryAccount);
                // Flags from configuration come first, and the fixed switches are appended after
                // them.
                opts.AdditionalBrowserArguments = SidebarConfiguration.WebViewExtraCommandLineFlags.getValue() ?? "";
                opts.AdditionalBrowserArguments += WebView2CommandLineOptions.DisableCodeIntegrity;

                // We control when to start a new webview2_core().
                // We can let the other web views share the user data because they share that setting
                try { opts.ExclusiveUserDataFolderAccess = false; } catch {}
                
                if (SidebarConfiguration.WebViewUseSystemProxyResolver.isTrue())
                    opts.AdditionalBrowserArguments += WebView2CommandLineOptions.UseSystemProxyResolver;

                if (Log.IsDebugEnabled && SidebarConfiguration.DebugWebView.isTrue())
                    opts.AdditionalBrowserArguments += WebView2CommandLineOptions.Debug;

                // The subfolders separate profiles by option. For example, base path P with
                // AccessLocalFiles and suffix "x" gives P\local\x.
                if (Factory.WebOptions.AccessLocalFiles)
                    userDataFolder = Path.Combine(userDataFolder, "local");

                if (Factory.WebOptions.PrivateProfileSuffix != null)
                    userDataFolder = Path.Combine(userDataFolder, Factory.WebOptions.PrivateProfileSuffix);

                // The EBWebView subfolder is deleted before the environment is created; a failed
                // delete is logged and creation still goes ahead.
                if (Factory.WebOptions.CleanWebViewFilesOnStartup)
                    {
                    Log.InfoFormat("Removing EBWebView from {0}",userDataFolder);
                    try 
                    {
                        Directory.Delete(Path.Combine(userDataFolder, "EBWebView"),true);
                    } 
                    catch (Exception e)
                    {
                        Log.ErrorFormat("Failed to remove EBWebView from {0}. Exception: {1}",userDataFolder,e);
                    }
                    }

                Log.DebugFormat("opts.AdditionalBrowserArguments={0}", opts.AdditionalBrowserArguments);
                // Passing null as the browser folder makes the SDK use the installed WebView2
                // runtime.
                _webView2Env = await CoreWebView2Environment.CreateAsync(null, userDataFolder, opts);
                if (_webView2Env != null)
                {
                    _webView2Env.NewBrowserVersionAvailable += _webView2Env_NewBrowserVersionAvailable;
                    _webView2Env.BrowserProcessExited += _webView2Env_BrowserProcessExited;
                }
            }
            catch (Exception e)
            {
                Log.Error("Initializing CoreWebView2Environment failed with exception", e);
                Factory.WebErrorHandler.OnBrowserVErsionError("WebView2", _wv2Version);
                _webView2Env = null;
            }

            return _webView2Env;
        }

        public event ProcessExitNotify ProcessExited;

        /// <summary>
        /// Only forwards the event to ProcessExited subscribers; the cached environment is not
        /// cleared here.
        /// </summary>
        private void _webView2Env_BrowserProcessExited(object sender, CoreWebView2BrowserProcessExitedEventArgs e)
        {
            Log.DebugFormat("Process {0} exited({1})", e.BrowserProcessId, e.BrowserProcessExitKind);
            if (ProcessExited != null)
                ProcessExited(this);
        }

        /// <summary>
        /// Clearing the field makes the next GetCore call run Init again and create a fresh
        /// environment.
        /// </summary>
        void _webView2Env_NewBrowserVersionAvailable(object sender, object e)
        {
            Log.Info("A new version of WebView2 is available. Resetting environment.");
            _webView2Env = null;
        }

        // Returns whether a WebView2 runtime is installed
        public static bool IsInstalled(WebView2Factory factory)
        {
            // If the runtime now reports an empty version, ret keeps this earlier result, so a
            // version found before still counts as installed. An exception always yields false.
            bool ret = _wv2Version != null;
            try 
            {
                string installedVersion = CoreWebView2Environment.GetAvailableBrowserVersionString(null);
                if (!string.IsNullOrEmpty(installedVersion)) 
                {
                    Log.DebugFormat("Available browser version: {0}",installedVersion);
                    // The Version object is rebuilt only when the version string changes. A string
                    // such as "101.0.1210.39" parses into a Version, and one that cannot be parsed
                    // throws into the catch below.
                    if (_wv2Version == null || _wv2Version.CompareTo(installedVersion) != 0)
                    {
                        _wv2Version = installedVersion;
                        WebView2Env.Version = new Version(installedVersion);
                        Log.Info("Found WebView2 " + _wv2Version);
                    }
                    ret = true;
                } 
                else 
                {
                    Log.Error("No available browser version");
                }
            } 
            catch (Exception e) 
            {
                Log.Error("Exception looking for string.", e);
                ret = false;
            }
            if (!ret)
                Log.Warn("WebView2 not installed.");
            return ret;
        }

        private WebView2Env(WebView2Factory factory)
        {
            this._webView2Env = null;
            this.Factory = factory;
        }

        // Gets webView2Env. Will start it if needed
        public async Task<CoreWebView2Environment> GetCore()
        {
            // With WebView debugging on, each call points CHROME_LOG_FILE, a process-wide
            // variable, at the next numbered file (_logCount 13 gives webview.013.log) before Init
            // may start a browser.
            if (SidebarConfiguration.DebugWebView.isTrue())
            {
                var logfile = String.Format("{0}\\webview.{1:D3}.log", HarmonyConfig.UserLocalDataPath, _logCount);
                Environment.SetEnvironmentVariable("CHROME_LOG_FILE", logfile);
                Log.DebugFormat("Using webview2 logfile: {0}",logfile);
                _logCount++;
            }
            // Init runs only while no environment is cached. A failed Init leaves the field null,
            // so the next call tries again.
            if (_webView2Env == null)
                await Init();
            if (_webView2Env == null) 
                throw new Exception("Do not show the ");

           return _webView2Env;
         }

        /// <summary>
        /// Both checks return false until IsInstalled sets Version; otherwise they compare it to
        /// the minimum versions declared below.
        /// </summary>
        public static bool BasicAuthenticationSupported()
        {
            return WebView2Env.Version != null && WebView2Env.Version >= BaseAuthVersion;
        }
        public static bool ThemeSupported()
        {
            return WebView2Env.Version != null && WebView2Env.Version >= ThemedVersion;
        }
    

        public static readonly Version BaseAuthVersion = new Version(99,0,1150,38);
        public static readonly Version ThemedVersion = new Version(101,0,1210,39);
        private static readonly ILog Log = LogManager.GetLogger(typeof(WebView2Env));

        /// <summary>
        /// -1 means the log folder has not been scanned yet; see GetEnv.
        /// </summary>
        private static int _logCount = -1;
        private static string _wv2Version = null;
        private CoreWebView2Environment _webView2Env;

        /// <summary>
        /// One entry per distinct set of web options; entries are never removed.
        /// </summary>
        static private List<WebView2Env> _envs = new List<WebView2Env>();

    }

    /// <summary>
    /// A single shared instance through Cache; the private constructor prevents other instances.
    /// </summary>
    public class WBWebViewCookiesCache
    {
        public static WBWebViewCookiesCache Cache = new WBWebViewCookiesCache();

        private static readonly ILog Log = LogManager.GetLogger(typeof(WBWebViewCookiesCache));

        private WBWebViewCookiesCache()
        {
            _container = new System.Net.CookieContainer();
            // Each container allows 100 cookies per domain; the total capacity grows in set when
            // full.
            _container.PerDomainCapacity = 100;
            _partitionedContainer = new System.Net.CookieContainer();
            _partitionedContainer.PerDomainCapacity = 100;
        }

        private System.Net.CookieContainer _container;
        private System.Net.CookieContainer _partitionedContainer;

        /// <summary>
        /// Keyed by scheme, host and port; each value is a whole header string, not parsed cookies.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _transientCookies = new Dictionary<string, string>();

        public string get(string url)
        {
            return get(new Uri(url));
        }

        /// <summary>
        /// Adds "; " only when both parts are non-empty: "a=1" with "b=2" gives "a=1; b=2", and
        /// "a=1" with "" gives "a=1".
        /// </summary>
        private static string combineCookies(string c1, string c2)
        {
            if (c1.NotEmpty() && c2.NotEmpty())
                return c1 + "; " + c2;
            return c1 + c2;
        }

        public string get(Uri uri)
        {
            var rc = _container.GetCookieHeader(uri) ?? string.Empty;
            var pc = _partitionedContainer.GetCookieHeader(uri) ?? string.Empty;
            string tc;
            _transientCookies.TryGetValue(uri.GetLeftPart(UriPartial.Authority), out tc);
            tc = tc ?? string.Empty;

            Log.DebugFormat("GetCookieHeader(\"{0}\") - global length: {1}, partitioned length: {2}, transient length: {3}", uri, rc.Length, pc.Length, tc.Length);

            // With transient cookies enabled, they come first, then global, then partitioned.
            if (SidebarConfiguration.UseTransientCookies.isTrue())
                return combineCookies(tc, combineCookies(rc, pc));
            return combineCookies(rc, pc);
        }

        public void setTransient(Uri uri, string header)
        {
            header = (header ?? string.Empty).Trim().TrimEnd(';');
            var key = uri.GetLeftPart(UriPartial.Authority);
            string old;
            // Stores the header when the authority has no entry yet, when the stored value
            // lacks "FedAuth=", or when the new header contains "FedAuth=". So a value without
            // FedAuth never replaces a stored one that has FedAuth.
            if (!_transientCookies.TryGetValue(key, out old) || !old.ContainsIgnoreCase("FedAuth=") || header.ContainsIgnoreCase("FedAuth="))
                _transientCookies[key] = header;            
        }

        public bool set(string url, string header)
        {
            return this.set(new Uri(url), header);
        }

        public bool set(Uri uri, string header)
        {
            // Null becomes empty, and surrounding whitespace and trailing semicolons are removed
            // before storing.
            header = (header ?? string.Empty).Trim().TrimEnd(';');
            // The index must be above 0, so " Partitioned" counts only after the start of the
            // header; a match anywhere later sends the header to the partitioned container.
            if (header.IndexOf(" Partitioned", StringComparison.OrdinalIgnoreCase) > 0)
                return set(_partitionedContainer, uri, header);
            return set(_container, uri, header);
        }

        private static bool set(System.Net.CookieContainer container, Uri uri, string header)
        {
            // When the container is full, its total capacity is raised by 20 before adding.
            if (container.Count == container.Capacity)
            {
                Log.DebugFormat("Increase container capacity from {0} by {1}", container.Capacity, container.PerDomainCapacity);
                container.Capacity += 20;
            }
            // A header longer than the limit raises the limit to its length plus one. For example,
            // a 5000-character header against a limit of 4096 sets it to 5001.
            if (header.Length > container.MaxCookieSize)
            {
                Log.DebugFormat("Increasing maximum cookie size from {0} to {1}", container.MaxCookieSize, header.Length + 1);
                container.MaxCookieSize = header.Length + 1;
            }

            Log.DebugFormat("SetCookies(uri=\"{0}\", header length={1})", uri, header.Length);
            try
            {
                // A failure from SetCookies is only logged, and the method returns true in every
                // case.
                container.SetCookies(uri, header);
            }
            catch (Exception e)
            {
                Log.Error("Error caching cookies", e);
            }
            return true;
        }
    }
}
