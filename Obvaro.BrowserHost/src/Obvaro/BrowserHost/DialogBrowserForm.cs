/*
 * A pop-up browser window that BrowserHost opens for new-window requests; its browser's
 * Application object becomes the target of the new window. Handlers on Navigating and Navigated
 * hide the form and refresh the page when a URL matches a closeMe pattern. SetParentEvents ties a
 * dialog's lifetime to an earlier one. Script-error suppression is switched off while navigating
 * and back on after navigating, but only when ShouldSuppressScripErrors is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Obvaro.BrowserHost
{
    public class DialogBrowserForm : Form
    {
        private IContainer components = null;
        private ExtendedWebBrowser1 webBrowser;
        private bool shouldSuppressScriptErrors;

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly List<string> closeMe = new List<string> { @"yammer.com(.*)#/home"};

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DialogBrowserForm));
            webBrowser = new ExtendedWebBrowser1(false);
            SuspendLayout();
            // 
            // webBrowser
            // 
            webBrowser.Dock = DockStyle.Fill;
            webBrowser.Location = new Point(0, 0);
            webBrowser.MinimumSize = new Size(20, 20);
            webBrowser.Name = "webBrowser";
            webBrowser.Size = new Size(804, 492);
            webBrowser.TabIndex = 0;
            // 
            // DialogBrowserForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(804, 492);
            Controls.Add(webBrowser);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "DialogBrowserForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "eltetia.ie";
            ResumeLayout(false);
        }

        public bool ShouldSuppressScripErrors
        {
            get { return shouldSuppressScriptErrors; }
            set { shouldSuppressScriptErrors = value; }
        }

        public DialogBrowserForm()
        {
            Log.Debug("Creating dialog");
            InitializeComponent();
            webBrowser.Navigating += browser_Navigating;
            webBrowser.Navigated += browser_Navigated;
        }

        public object Application { get { return webBrowser.Application; } }

        public void SetParentEvents(DialogBrowserForm parent)
        {
            parent.Closed += Parent_Closed;
        }

        private void browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            Log.Debug("browser_Navigated");
            // Suppression is turned back on once navigation has finished. A matching current URL
            // hides the form, but it is not closed.
            if (ShouldSuppressScripErrors)
                this.webBrowser.ScriptErrorsSuppressed = true;
            if (cancelNavigation(sender))
            {
                this.Hide();
                this.webBrowser.Refresh();
            }
        }

        private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            Log.Debug("browser_Navigating");
            // The target URL is checked before loading. Because e.Cancel is never set, the
            // navigation still proceeds after the form is hidden.
            if (ShouldSuppressScripErrors)
                this.webBrowser.ScriptErrorsSuppressed = false;
            if (e.Url != null && closeMe.Any(s => Regex.IsMatch(e.Url.AbsoluteUri, s, RegexOptions.IgnoreCase)))
            {
                this.Hide();
                this.webBrowser.Refresh();
            }
        }

        private bool cancelNavigation(object sender)
        {
            Log.Debug("cancelNavigation");
            var browser = sender as WebBrowser;
            // Returns true only when the sender is a WebBrowser whose current Url matches a
            // closeMe pattern. Nothing here cancels the navigation.
            return browser != null && browser.Url != null && closeMe.Any(s => Regex.IsMatch(browser.Url.AbsoluteUri, s, RegexOptions.IgnoreCase)); 
        }

        private void Parent_Closed(object sender, EventArgs e)
        {
            Log.Debug("Parent_Closed");
            // Runs when the dialog passed to SetParentEvents closes, so closing the first dialog
            // in a chain closes every later one.
            this.Close();
        }
    }
}
