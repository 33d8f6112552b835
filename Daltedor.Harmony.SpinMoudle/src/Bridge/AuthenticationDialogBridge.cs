/*
 * Shows an OAuth login dialog and browser windows on the web factory's thread, and reads cookies
 * for a URL, optionally through a cache. openAuthenticationDialog posts the dialog with
 * BeginInvoke and blocks on an event until the dialog ends. On success it fetches fresh cookies
 * for the site, bypassing the cache and then refreshing it. The cookie cache is static, so every
 * bridge instance shares it, and its URLs are compared without regard to case. Configuration
 * properties are read through the same web factory.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading;
using Obvaro.OAuthDialog;
using Daltedor.Native;
using Daltedor.Utils;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using com.daltedor.utils;
using log4net;

#endregion

namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    internal class CookiesCache
    {
        private readonly Dictionary<string, string> _cookies;

        public CookiesCache()
        {
            _cookies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public void set(string url, string cookies)
        {
            // Storing an empty value removes the entry, so a later lookup misses and fetches
            // again.
            if (cookies.NotEmpty())
                _cookies[url] = cookies;
            else
                _cookies.Remove(url);
        }

        public string get(string url)
        {
            string cookies = null;
            if (url != null)
                _cookies.TryGetValue(url, out cookies);
            // Returns an empty string, not null, for a null URL or an unknown one.
            return cookies ?? string.Empty;
        }
    }

    public class AuthenticationDialogBridge : IAuthenticationDialogBridge, IPropertiesBase
    {
        #region Private members
        private readonly IWebFactory _webFactory;
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so cookies cached through one bridge are visible to all.
        /// </summary>
        private static readonly CookiesCache Cache = new CookiesCache();
        #endregion

        #region Constructor
        public AuthenticationDialogBridge()
        {
            var options = new WebOptions
            {
                CleanWebViewFilesOnStartup = SidebarConfiguration.CleanWebViewFilesOnStartup.isTrue()
            };

            // The CleanWebViewFilesOnStartup setting must be in the options before the factory is
            // obtained.
            _webFactory = DynLoader.GetWebFactory(options);
        }
        #endregion

        public void openAuthenticationDialog(AuthenticationContext ctx)
        {
            Log.Debug("Before opening a dialog.");
            // Manual-reset and initially unsignalled. The calling thread waits on it until the
            // posted delegate finishes.
            var evt = new EventWaitHandle(false, EventResetMode.ManualReset);
            _webFactory.BeginInvoke((MethodInvoker)(() =>
                                                   {
                                                       try
                                                       {
                                                           // A parent handle that no longer names a live window
                                                           // is replaced by no parent (no owner, not a window
                                                           // wrapper of handle 0).
                                                           var hwnd = ctx.ParentHwnd != null ? TextUtil.ParseIntPtr(ctx.ParentHwnd) : IntPtr.Zero;
                                                           if (!Win32.IsWindow(hwnd)) hwnd = IntPtr.Zero;
                                                           using (var dialog = new OAuthDialog(ctx, _webFactory))
                                                           {
                                                               // Show is modeless, so the loop below pumps messages
                                                               // itself until the dialog settles.
                                                               dialog.Show(hwnd != IntPtr.Zero ? new Win32WindowWrapper(hwnd) : null);
                                                               dialog.TopMost = true;
                                                               // Retry keeps the loop going just like None. Any
                                                               // other result, or disposal, ends it.
                                                               while (!dialog.IsDisposed &&
                                                                       (dialog.DialogResult == DialogResult.None ||
                                                                        dialog.DialogResult == DialogResult.Retry))
                                                               {
                                                                   // If the parent window goes away, waiting stops. The
                                                                   // result is then usually still None, so Status
                                                                   // becomes false.
                                                                   if (hwnd != IntPtr.Zero && !Win32.IsWindow(hwnd))
                                                                   {
                                                                       break;
                                                                   }

                                                                   Win32Utils.DoEventssAndYield();
                                                               }

                                                               // Status is true only for OK, and Data is copied
                                                               // only in that case.
                                                               ctx.Status = dialog.DialogResult == DialogResult.OK;
                                                               if (ctx.Status)
                                                                   ctx.Data = dialog.ReturnData;

                                                               if (hwnd != IntPtr.Zero && Win32.IsWindow(hwnd))
                                                                   Win32.SetForegroundWindow(hwnd);
                                                           }
                                                       }
                                                       catch (Exception e)
                                                       {
                                                           Log.Error("openAuthDialog failed", e);
                                                       }

                                                       // Set runs after the try/catch, so the waiting
                                                       // caller wakes even when creating or showing the
                                                       // dialog threw.
                                                       evt.Set();
                                                   }));

            // WaitOne has no timeout, so this call returns only after the posted delegate has run.
            evt.WaitOne();
            evt.Close();

            if (ctx.Status && ctx.SiteUrl.NotEmpty())
                ctx.Cookies = getCookiesInternal(ctx.SiteUrl, true);

            Log.Debug("Dialog closed");
        }

        public void openBrowserWindow(string url, string title, int width, int height, string cookies, string parentHandle, bool fixedWidth, bool fixedHeight)
        {
            // Returns at once: the modal ShowDialog runs later on the factory thread, and nothing
            // waits for it.
            _webFactory.BeginInvoke((MethodInvoker)(() =>
            {
                // A null handle becomes IntPtr.Zero, which is then used as the owner and
                // foreground target.
                var hwnd = parentHandle != null ? TextUtil.ParseIntPtr(parentHandle) : IntPtr.Zero;

                using (var dialog = new BrowserDialog(_webFactory, title, url, width, height, cookies, fixedWidth, fixedHeight))
                {
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    Win32.SetActiveWindow(hwnd);
                    Win32.SetForegroundWindow(hwnd);
                    dialog.ShowDialog(new Win32WindowWrapper(hwnd));
                    Win32.SetForegroundWindow(hwnd);
                }
            }));
        }

        public string getCookies(string url)
        {
            return getCookiesInternal(url, false);
        }

        private string getCookiesInternal(string url, bool overrideCache)
        {
            // With the cache off, cookies start as null and are always fetched, never stored. With
            // the cache on and no override, a hit is returned as is. A miss or an override fetches
            // and then stores the result. An empty URL is never fetched, so it yields null or an
            // empty string.
            var useCache = SidebarConfiguration.UseCookiesCache.isTrue();
            var cached = true;
            Log.DebugFormat("getCookiesInternal(url=\"{0}\", overrideCache={1})", url ?? "N/A", overrideCache);

            var cookies = !useCache || overrideCache ? null : Cache.get(url);
            if (cookies.isEmpty() && url.NotEmpty())
            {
                cached = false;
                cookies = _webFactory.GetCookies(url);
                if (useCache) Cache.set(url, cookies);
            }

            // Cookie values are never written to the log, only whether they were empty.
            Log.DebugFormat("getCookiesInternal: done cached={0} cookies={1}", cached, cookies.isEmpty() ? "<empty>" : "<hidden>");

            return cookies;
        }

        #region get configuration properties

        public string getString(string propertyName)
        {
            // Returns null if there is no web factory.
            return _webFactory != null ? _webFactory.getString(propertyName) : null;
        }

        public bool isTrue(string propertyName)
        {
            return com.daltedor.utils.Utils.IsTrue(getString(propertyName));
        }

        #endregion
    }
}
