using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.daltedor.utils;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.Utils;
using Daltedor.Native;
using log4net;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// The sidebar panel of one Outlook window. Once its handle exists it asks the engine for a
    /// sidebar window parented to it (OPENNEWWINDOW); the reply names that window and the
    /// listener that takes this window's messages (MsgHandle), and the sidebar's and window's events
    /// go to that listener. A blocked licence shows the licence page instead.
    /// </summary>
    class SpinControl : Control
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly List<SpinControl> OpenControls = new List<SpinControl>();
        private static string _encodedEmail;
        private static PopupTraceHook _popupHook;

        private readonly IWidgetHost _host;
        private readonly Module _module;
        private readonly LicenseBlockTester _blockTester;
        private IntPtr _sidebarWindow;
        private Control _blockedControl;

        public SpinControl(IWidgetHost host, IModule module)
        {
            _host = host;
            _module = (Module)module;
            Dock = DockStyle.Fill;
            BackColor = _module.GetSpinBackground(_module.Harmony.ThemeManager.Theme);
            _blockTester = _module.UsageReporter.CreateLicenseBlockTester(this);
            SpinManager.SpinAvailable += OnSpinAvailable;
            _module.Harmony.ThemeManager.ThemeChanged += OnThemeChanged;
            _host.AddHandler<SidebarButtonClick>(OnSidebarButtonClick);
            _host.AddHandler<SidebarTabToJava>(OnSidebarTabToJava);
            _host.AddHandler<SelectionArgs>(OnSelectionChanged);
            lock (OpenControls)
                OpenControls.Add(this);
        }

        /// <summary>
        /// The engine listener of this window's sidebar; zero until the sidebar window is open.
        /// </summary>
        public IntPtr MsgHandle { get; private set; }

        /// <summary>
        /// Keeps the user's e-mail (encoded) for the licence pages.
        /// </summary>
        public static void SetEncodedEmail(string email)
        {
            _encodedEmail = MailUtils.GetEncodedEmail(email);
        }

        /// <summary>
        /// Closes the sidebar windows of every control still open.
        /// </summary>
        public static void StaticDispose()
        {
            SpinControl[] controls;
            lock (OpenControls)
                controls = OpenControls.ToArray();
            foreach (SpinControl control in controls)
                control.Dispose();
            if (_popupHook != null)
                _popupHook.Dispose();
            _popupHook = null;
        }

        /// <summary>
        /// Returns once the engine has started and this control's sidebar window is open.
        /// </summary>
        public void WaitInitialized()
        {
            SpinManager.blockUntilSpinStarts();
            if (MsgHandle == IntPtr.Zero)
                _module.Harmony.Invoke(() =>
                {
                    if (!IsHandleCreated)
                        CreateControl();
                    else
                        OpenSidebarWindow();
                });
        }

        /// <summary>
        /// The engine may keep the window open, e.g. while document properties still need input.
        /// </summary>
        public void ShouldClose(CloseArgs closeArgs)
        {
            closeArgs.Cancel = MsgHandle != IntPtr.Zero &&
                MSGWrapper.HideWindow(MsgHandle, closeArgs.Completed, closeArgs.Context, closeArgs.CheckUploading);
        }

        /// <summary>
        /// Replaces the sidebar with the licence page; callable from any thread.
        /// </summary>
        internal void ShowBlocked()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)ShowBlocked);
                return;
            }
            if (_blockedControl != null || IsDisposed)
                return;
            CloseSidebarWindow();
            string url = _module.RegistrationManager.LicenseLimitUrl;
            if (string.IsNullOrEmpty(url))
                url = _module.Harmony.ConfigurationProvider.BrandingConfiguration.ProductURLAbout;
            if (!string.IsNullOrEmpty(_encodedEmail))
                url = UriQueryBuilder.addQueryParam(url, "email", _encodedEmail);
            _blockedControl = new SpinDisabledControl(url);
            Controls.Add(_blockedControl);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!_blockTester.IsAllowed)
            {
                _blockTester.RunHook();
                return;
            }
            OpenSidebarWindow();
            _blockTester.RunBlockTest();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (MsgHandle != IntPtr.Zero)
                MSGWrapper.ResizeSidebar(MsgHandle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SpinManager.SpinAvailable -= OnSpinAvailable;
                _module.Harmony.ThemeManager.ThemeChanged -= OnThemeChanged;
                _host.RemoveHandler<SidebarButtonClick>(OnSidebarButtonClick);
                _host.RemoveHandler<SidebarTabToJava>(OnSidebarTabToJava);
                _host.RemoveHandler<SelectionArgs>(OnSelectionChanged);
                lock (OpenControls)
                    OpenControls.Remove(this);
                CloseSidebarWindow();
            }
            base.Dispose(disposing);
        }

        private void OnSpinAvailable()
        {
            if (IsHandleCreated && !IsDisposed && _blockedControl == null)
                OpenSidebarWindow();
        }

        /// <summary>
        /// The reply is "window,listener"; "0,0" means the engine could not open a sidebar.
        /// </summary>
        private void OpenSidebarWindow()
        {
            if (MsgHandle != IntPtr.Zero || !SpinManager.IsSpinLoaded())
                return;
            IOutlookWindow window = _host.OutlookWindow;
            bool isCompose = window.IsExplorer ? window.IsInlineEditMode : window.OutlookItem != null && !window.OutlookItem.Sent;
            string[] reply;
            try
            {
                reply = (MSGWrapper.OpenNewWindow(window.IsExplorer, _host.MainWindow, Handle, isCompose) ?? string.Empty).Split(',');
            }
            catch (Daltedor.Native.MessageException e)
            {
                Log.Warn("The engine's listener window did not take the request for a sidebar window", e);
                return;
            }
            long sidebarWindow, listener;
            if (reply.Length < 2 || !long.TryParse(reply[0], out sidebarWindow) || !long.TryParse(reply[1], out listener) || listener == 0)
            {
                Log.WarnFormat("The engine did not open a sidebar window: '{0}'", string.Join(",", reply));
                return;
            }
            _sidebarWindow = new IntPtr(sidebarWindow);
            MsgHandle = new IntPtr(listener);
            MSGWrapper.ResizeSidebar(MsgHandle);
            // A message reopened for its metadata (InspectorInterceptor.TaxonomyReopen) names the uploaded item.
            string taxonomyId = MailUtils.UnmarkAttachedTaxonomy(window.OutlookItem != null ? window.OutlookItem.EntryId : null);
            if (taxonomyId != null)
                MSGWrapper.AttachTaxonomy(taxonomyId, MsgHandle);
            window.EnableSelectionEvents();
            // The engine keeps its popups clear of Outlook's command-bar popups.
            if (_popupHook == null)
                _popupHook = new PopupTraceHook((uint)AppDomain.GetCurrentThreadId(), popup => MSGWrapper.PopupCreated(popup, Win32.GetParent(popup)), MSGWrapper.PopupDestroyed);
        }

        /// <summary>
        /// Office's theme changed: this window's sidebar takes its colour (SETTHEME to its listener).
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            if (MsgHandle != IntPtr.Zero)
                MSGWrapper.SetTheme(_module.Harmony.ThemeManager.Theme, _module.Harmony.IsO2K7, MsgHandle);
        }

        private void OnSidebarButtonClick(object sender, SidebarButtonClick e)
        {
            MSGWrapper.NavigationButtonPressed((int)e.Button, e.Action == NavigationMouseAction.Down, e.Location.X, e.Location.Y, MsgHandle);
        }

        private void OnSidebarTabToJava(object sender, SidebarTabToJava e)
        {
            MSGWrapper.SetFocusOnSidebar(MsgHandle, e.Default ? FocusDestination.Default : e.Forward ? FocusDestination.First : FocusDestination.Last);
        }

        /// <summary>
        /// The selected item and its people; the engine's people and conversation views follow it.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionArgs e)
        {
            string conversationIndex = string.Empty, messageId = string.Empty, senderAddress, subject = string.Empty;
            if (e.Item != null)
                MailUtils.GenerateOutlookItemParams(e.Item, out conversationIndex, out messageId, out senderAddress, out subject);
            MSGWrapper.OutlookItemSelected(conversationIndex, messageId, subject, (e.Item != null && !e.Item.Sent).ToString(), e.SelectionCount,
                e.Item != null ? e.Item.Class.ToString() : string.Empty, e.People.Select(p => p.Email).ToArray(), e.People.Select(p => p.Name).ToArray(),
                string.Empty, MsgHandle);
        }

        private void CloseSidebarWindow()
        {
            if (_sidebarWindow == IntPtr.Zero)
                return;
            MSGWrapper.CloseSidebarWindow(_sidebarWindow.ToInt64().ToString());
            _sidebarWindow = IntPtr.Zero;
            MsgHandle = IntPtr.Zero;
        }
    }
}
