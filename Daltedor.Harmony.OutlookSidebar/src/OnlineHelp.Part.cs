namespace Daltedor.Harmony.OutlookSidebar
{
    using System.Globalization;
    using System.Windows.Forms;

    using Office = Microsoft.Office.Core;

    using Daltedor.Harmony.OutlookSidebar.Properties;
    using Daltedor.Utils;

    public sealed partial class OnlineHelp
    {
        /// <summary>
        /// Builds the help pane on the window's side and opens the help page in it. "{lang}" in the
        /// address becomes the parent culture name (fr-FR gives "fr"), or nothing for US English.
        /// The pane starts hidden; Visible shows it.
        /// </summary>
        public void Init(Office.ICTPFactory factory, string productName, string url, CultureInfo culture)
        {
            _ctp = factory.CreateCTP("Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx", productName, _widgetHost.OutlookWindow.OutlookObj);
            _ctp.Visible = false;
            _ctp.DockPosition = Sidebar.DockPosition;
            _ctp.Width = MIN_WIDTH;

            var content = (Control)_ctp.ContentControl;
            _webBrowser = new WebBrowserWithNavigateErrors { Dock = DockStyle.Fill, ObjectForScripting = new ExternalScriptingObject() };
            _webBrowser.NavigateError += (s, e) =>
            {
                _navigateError = true;
                BiDiMessageBox.Show(Resources.OnlineHelpError, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            };
            _webBrowser.Navigated += RefreshOnce;
            _webBrowser.NewWindow3 += browser_NewWindow3;
            content.Controls.Add(_webBrowser);
            content.Resize += EnsureMinimumWidth;

            Navigate(url.Replace("{lang}", culture.LCID != 1033 ? culture.Parent.Name : string.Empty));
        }
    }
}
