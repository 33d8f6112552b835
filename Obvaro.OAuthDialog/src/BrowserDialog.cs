using System;
using System.Windows.Forms;
using Daltedor.Native;
using Daltedor.Utils;
using com.daltedor.utils.ui;
using log4net;
using System.Reflection;
using System.Runtime.InteropServices;
using Obvaro.OAuthDialog.Properties;

namespace Obvaro.OAuthDialog
{
    /// <summary>
    /// Dialog hosting a DynWebView; page scripts reach the form through FormObvaZoandler, and size
    /// follows the monitor's DPI from load onward.
    /// </summary>
    public sealed class BrowserDialog : BiDiForm
    {
        /// <summary>
        /// Logger of the class.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int WM_DPICHANGED = 0x02E0;

        private System.ComponentModel.IContainer components = null;
        private IWebFactory _webFactory;
        private DynWebView _webBrowser;
        private int _dpi;

        public BrowserDialog(IWebFactory webFactory, string title, string url, int width, int height, string cookies, bool fixedWidth, bool fixedHeight)
        {
            _webFactory = webFactory;
            InitializeComponent();
            _webBrowser.ObjectForScripting = new FormObvaZoandler(this);

            ClientSize = new System.Drawing.Size(width, height);

            Load += delegate
                    {
                        // Sizes passed in are at 96 DPI; at 144 DPI the client area is scaled by
                        // 1.5, e.g. 400x300 becomes 600x450.
                        _dpi = DPIUtils.getDpiForMonitorOfWindow(this.Handle);
                        if (_dpi > 96)
                            this.ClientSize = UIUtil.scale(this.ClientSize, _dpi/(double)96);
                        this.PerformAutoScale();
                        suppressScriptErrors();
                        Cookies = cookies;
                        Name = Text = title;
                        Icon = Resources.oauthdialog;
                        // The minimum stays at the unscaled size, so on high DPI the user can
                        // shrink the window below the scaled start size.
                        MinimumSize = new System.Drawing.Size(width, height);
                        if (fixedWidth && fixedHeight)
                        {
                            FormBorderStyle = FormBorderStyle.FixedDialog;
                        }
                        else if (fixedWidth || fixedHeight)
                        {
                            // Only one axis is fixed: that axis is capped at the requested size
                            // and the other at the screen bounds, so MaximumSize never leaves an
                            // axis at zero.
                            System.Drawing.Size s = new System.Drawing.Size();
                            System.Drawing.Rectangle r = System.Windows.Forms.Screen.FromHandle(Handle).Bounds;
                            s.Width = fixedWidth ? Width : r.Width;
                            s.Height = fixedHeight ? Height : r.Height;
                            MaximumSize = s;
                        }
                    };

            DialogResult = System.Windows.Forms.DialogResult.None;

            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            _webBrowser.Url = url;

            SizeChanged += new EventHandler(BrowserDialog_SizeChanged);

            // Cookies are set only when present; an empty or null string leaves the browser's
            // cookies untouched.
            if (!String.IsNullOrEmpty(cookies))
                _webBrowser.SetCookieForBrowserControl(cookies, "vmw$%12^^", 
                    "cookieDelm$$23$$");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this._webBrowser = new DynWebView(_webFactory, false);
            this._webBrowser.IsWebBrowserContextMenuEnabled = false;
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.Dock = DockStyle.Fill;
            this._webBrowser.TabIndex = 0;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.FormBorderStyle = FormBorderStyle.Sizable;

            this.MaximizeBox = this.MinimizeBox = false;
            this.Controls.Add(this._webBrowser);
            this.ResumeLayout(false);
        }

        private string Cookies { get; set; }

        /// <summary>
        /// Exposed to page script as window.external, so member names are part of the script
        /// interface.
        /// </summary>
        [ComVisible(true)]
        public class FormObvaZoandler
        {
            private const int SW_SHOW = 5;

            private System.Windows.Forms.Form _form;

            public FormObvaZoandler(System.Windows.Forms.Form f)
            {
                _form = f;
            }

            public void close()
            {
                _form.Close();
            }

            public void resizeTo(int w, int h)
            {
                // Script sizes are in 96-DPI units and are scaled before use.
                w = UIUtil.scale(w);
                h = UIUtil.scale(h);
                // Border and caption size, added back so the requested size applies to the client
                // area.
                int w_add = _form.Width - _form.ClientRectangle.Width;
                int h_add = _form.Height - _form.ClientRectangle.Height;
                // A negative width or height keeps the current client size on that axis.
                if (w < 0)
                    w = _form.ClientRectangle.Width;
                if (h < 0)
                    h = _form.ClientRectangle.Height;
                _form.Width = w + w_add;
                _form.Height = h + h_add;
            }

            public void resizeBy(int dx, int dy)
            {
                _form.Width += UIUtil.scale(dx);
                _form.Height += UIUtil.scale(dy);
            }

            public void newWindow(string webUrl)
            {
                Uri uri;
                // Only absolute http or https links are handed to the shell, so script cannot
                // launch other schemes or files.
                if (!Uri.TryCreate(webUrl, UriKind.Absolute, out uri) ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    Log.Warn("OAuthDialog.newWindow ignored a link that is not an http or https address");
                    return;
                }
                Daltedor.Native.Win32.ShellExecute(new IntPtr(0), "Open", uri.AbsoluteUri, null, null, SW_SHOW);
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_DPICHANGED)
            {
                int dpi = DPIUtils.getDpiForMonitorOfWindow(this.Handle);
                // The new size is scaled by the ratio of new to old DPI; 96 to 192 doubles the
                // client size, and _dpi is updated after so the next change uses the right base.
                if (dpi != _dpi)
                {
                    this.ClientSize = UIUtil.scale(this.ClientSize, dpi / (double)_dpi);
                    _dpi = dpi;
                }
            }
            base.WndProc(ref m);
        }

        private void BrowserDialog_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Control f = (System.Windows.Forms.Control)sender;
                _webBrowser.Size = f.ClientSize;
                Invalidate(true);
            }
            catch (Exception ex)
            {
                Log.Error("OAuthDialog.SizeChanged event failed", ex);
            }
        }

        private void suppressScriptErrors()
        {
            this._webBrowser.ScriptErrorsSuppressed = true;
            // Suppression is set again after each navigation so it stays on for every page loaded.
            this._webBrowser.Navigated += (object o, WebBrowserNavigatedEventArgs eventArgs) =>
            {
                this._webBrowser.ScriptErrorsSuppressed = true;
            };
        }
    }
}
