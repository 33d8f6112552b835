/*
 * Manages an Office custom task pane holding a web browser, and disposes itself when the host
 * window closes. It keeps the pane at a minimum width and keeps links out of the embedded browser.
 * New windows are cancelled, and only absolute http or https URLs are handed to the system to
 * open. A COM-visible object lets page script start mail or open the default browser.
 */
namespace Daltedor.Harmony.OutlookSidebar
{
	using System;
	using System.Windows.Forms;
	using System.Diagnostics;

	using Office = Microsoft.Office.Core;
    using System.Runtime.InteropServices;

    using Daltedor.Native;
    using Daltedor.Harmony.OutlookSidebar.Properties;
    using Daltedor.Utils;

    public sealed partial class OnlineHelp
    {
        private readonly IWidgetHost _widgetHost;
        /// <summary>
        /// Scaled once per instance; EnsureMinimumWidth never leaves the pane narrower than this.
        /// </summary>
        private readonly int MIN_WIDTH = UIUtil.scale(398);

        private Office.CustomTaskPane _ctp;
        private WebBrowserWithNavigateErrors _webBrowser;
        private bool _navigateError;

        public OnlineHelp(IWidgetHost widgetHost)
        {
            _widgetHost = widgetHost;
            _widgetHost.OutlookWindow.Closed += OutlookHost_Closed;
        }

        
        public bool Initialized
        {
            get { return _ctp != null; }
        }

        private void EnsureMinimumWidth(object s, EventArgs e)
        {
            // Sends an Escape keystroke before widening the pane back to the minimum.
            if (_ctp.Width < MIN_WIDTH)
            {
                SendKeys.Send("{ESC}");
                _ctp.Width = MIN_WIDTH;
            }
        }

        /// <summary>
        /// Refreshes at most once, skipped after a navigation error, and unsubscribes itself so
        /// later navigations do not trigger it.
        /// </summary>
        private void RefreshOnce(object sender, EventArgs e)
        {
            if (!_navigateError)
            {
                _webBrowser.Refresh();
                
            }
            _webBrowser.Navigated -= RefreshOnce;
        }

        public void Navigate(string url)
        {
            if (_webBrowser != null)
                _webBrowser.Navigate(url);
        }

        public bool Visible
        {
            // Requires the task pane to exist; check Initialized first.
            get { return _ctp.Visible; }
            set { _ctp.Visible = value; }
        }

        private void OutlookHost_Closed(object sender, EventArgs args)
        {
            Dispose();
        }

        /// <summary>
        /// Also reached from the window-closed handler; unsubscribing keeps that handler from
        /// firing again.
        /// </summary>
        public void Dispose()
        {
            _widgetHost.OutlookWindow.Closed -= OutlookHost_Closed;
            if (_webBrowser != null)
                _webBrowser.Dispose();
            if (_ctp != null)
                _ctp.Delete();
        }

        private static bool IsWebUrl(string url)
        {
            Uri uri;
            // Only absolute URIs with the http or https scheme pass. Relative paths, file and
            // mailto links return false.
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        [ComVisible(true)]
        public class ExternalScriptingObject
        {
            /// <summary>
            /// Called from the help page's script. "&lt;br/&gt;" becomes a newline, then the subject
            /// and body are each escaped once.
            /// </summary>
            public void sendMail(String subject, String body)
            {
                Process.Start(
                    string.Format("mailto:{0}?Subject={1}&Body={2}",
                    "support@helpdesk.example", Uri.EscapeDataString(subject), Uri.EscapeDataString(body.Replace("<br/>", "\n"))));
            }

            public void openDefaultBrowser(String url)
            {
                if (IsWebUrl(url))
                    Process.Start(url);
            }
        }

        static void browser_NewWindow3(object s, NewWindow3EventArgs e)
        {
            if (IsWebUrl(e.Url))
                Process.Start(e.Url);
            // The embedded browser never opens the window, whether or not the URL went to the
            // system.
            e.Cancel = true;
        }
    }
}
