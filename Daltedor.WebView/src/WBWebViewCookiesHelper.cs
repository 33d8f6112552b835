/*
 * Returns a cookie string for a URL, computed on the factory's worker and handed back to a
 * blocking caller. getCookies queues a delegate through the factory's BeginInvoke and waits on an
 * event that the delegate sets when it finishes. The delegate first asks WBWebViewCookiesCache for
 * the URL. On an empty result, AsyncGetCookies builds a temporary WebView2 control, initializes it
 * with the environment from WebView2Env, reads every cookie and keeps those whose domain and path
 * match the URL. Errors are logged and give an empty string.
 */
using System;
using System.Linq;
using System.IO;
using Daltedor.Native;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using com.daltedor.utils;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Daltedor.WebView
{
    class WBWebViewCookiesHelper
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(WBWebViewCookiesHelper));

        public static string getCookies(string url, WebView2Factory factory)
        {
            Log.Debug("Retrieving cookies for " + url);
            string ret = "";
            // A manual-reset event bridges the queued async work back to this synchronous method,
            // and both the success path and the catch path set it, so the caller is released
            // whether or not the lookup throws.
            EventWaitHandle evt = new EventWaitHandle(false, EventResetMode.ManualReset);
            // The async lambda runs as an async void delegate, so the try inside it is the only
            // place that catches exceptions from the awaited calls.
            factory.BeginInvoke(async () =>
            {
                try
                {
                    // A cache hit skips creating a control.
                    ret = WBWebViewCookiesCache.Cache.get(url);
                    if (ret.isEmpty())
                    {
                        ret = await AsyncGetCookies(url, factory);
                    }
                    evt.Set();
                }
                catch (Exception ex)
                {
                    Log.Error("Caught exception", ex);
                    evt.Set();
                }
            });
            // The ret value is read only after the event is set, so the caller gets the value
            // assigned on the worker.
            evt.WaitOne();
            evt.Dispose();
            Log.Debug("Got cookies for " + url);
            return ret;
        }

        private static async Task<string> AsyncGetCookies(string url, WebView2Factory factory)
        {
            using (WebView2 webView = new WebView2())
            {
                try
                {
                    // Just in case syncing the calls for initializing footprints
                    webView.Visible = true;
                    // CreateControl and the Handle read force a window to exist before
                    // EnsureCoreWebView2Async is called.
                    webView.CreateControl();

                    var handle = webView.Handle;
                    if (webView.Handle == IntPtr.Zero) Log.Error("WebView2 control failed to create a window handle.");

                    webView.CoreWebView2InitializationCompleted += delegate (object s, CoreWebView2InitializationCompletedEventArgs e) {
                        Log.DebugFormat("CoreWebView2InitializationCompleted: IsSuccess={0}", e.IsSuccess);
                    };

                    Log.Debug("AsyncGetCookies: Calling EnsureCoreWebView2Async");
                    // The control is initialized with the environment that WebView2Env holds for
                    // this factory, not a default one.
                    await webView.EnsureCoreWebView2Async(await WebView2Env.GetEnv(factory).GetCore());
                    Log.Debug("AsyncGetCookies: EnsureCoreWebView2Async returned");
                    if (webView.CoreWebView2?.CookieManager != null)
                    {
                        // A null URI asks the cookie manager for every cookie in the profile, so
                        // matching is done by hand below.
                        var allCookies = await webView.CoreWebView2.CookieManager.GetCookiesAsync(null);
                        var uri = new Uri(url);

                        // For host "login.example.com", a cookie domain ".example.com" trims to
                        // "example.com" and matches through the ".example.com" suffix test, but
                        // "ample.com" fails because a dot is required before it. Path "/" matches
                        // any absolute path, and an empty path always matches. The kept cookies
                        // are joined, for example as "a=1; b=2".
                        var cookies = allCookies.Where(c => 
                            (uri.Host.Equals(c.Domain.TrimStart('.'), StringComparison.OrdinalIgnoreCase) ||
                             uri.Host.EndsWith("." + c.Domain.TrimStart('.'), StringComparison.OrdinalIgnoreCase)) &&
                            (c.Path.isEmpty() || uri.AbsolutePath.StartsWith(c.Path, StringComparison.OrdinalIgnoreCase)))
                          .Select(c => c.Name + "=" + c.Value).ToArray().join("; ");

                        return cookies;
                    }
                    else
                    {
                        Log.Error("Failed creating a CoreWebView2 control for getting cookies.");
                        return String.Empty;
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Caught exception during AsyncGetCookies.", e);
                }
            }
            // Reached only when the try block threw and the exception was logged.
            return String.Empty;
        }
    }
}
