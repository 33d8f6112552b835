/*
 * Binds the module to one Outlook window. The constructor seeds the shared last-active window and,
 * if Spin is loaded, creates a native model for the window. It then subscribes to window events.
 * These events add a SpinWidget to new sidebars, attach an SPAttachmentsService to attachment
 * sessions, register SPLinkValidator, and forward clicked links to MSGWrapper.NavigateToURL. The
 * static _lastActiveWindow is shared by all interceptors: Activated events update it, and
 * CreateModel reads it. Closing the window removes its model and unsubscribes these handlers.
 */
using System;
using System.Windows.Forms;
using com.daltedor.obvaro.bridge;
using log4net;

namespace Daltedor.Harmony.SpinMoudle
{
    internal class OutlookWindowInterceptor
    {
        #region Private members
        /// <summary>
        /// Shared by every interceptor. The first one constructed sets it, and each Activated event
        /// replaces it.
        /// </summary>
        private static IMainWindowAccess _lastActiveWindow;
        private readonly Module _module;

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        private IntPtr MsgHandle
        {
            get
            {
                // IntPtr.Zero when the window has no widget for this module.
                return Widget != null ? ((SpinControl)Widget.Control).MsgHandle : IntPtr.Zero;
            }
        }

        public OutlookWindowInterceptor(Module module, IOutlookWindow window)
        {
            _module = module;
            OutlookWindow = window;
            if (_lastActiveWindow == null)
                _lastActiveWindow = OutlookWindow;

            if (SpinManager.IsSpinLoaded())
            {
                // Creating the model needs a real main-window handle. While the handle is still
                // zero, creation is posted to run later, and the events are registered either way.
                if (((IMainWindowAccess)OutlookWindow).MainWindow != IntPtr.Zero) CreateModel();
                else _module.Harmony.BeginInvoke((MethodInvoker)CreateModel);
            }
            RegisterEvents();
        }

        public void OpenInObvaro(object sender, LinkClickedArgs e)
        {
            MSGWrapper.NavigateToURL(e.Link, MsgHandle, e.UsageInfo);
        }

        public void Invalidate()
        {
            _module.Harmony.Invalidate();
        }

        private void CreateModel()
        {
            // The last active window's handle goes first and this window's handle second.
            MSGWrapper.CreateModel(_lastActiveWindow.MainWindow, ((IMainWindowAccess)OutlookWindow).MainWindow);
        }

        #region Window events

        private static void OnWindowActivated(object sender, EventArgs e)
        {
            // Static, so one handler serves every window and only the static field changes.
            _lastActiveWindow = (IOutlookWindow)sender;
            Log.DebugFormat("Last active window: {0}", _lastActiveWindow);
        }

        private void OnPreAttachmentsProcessing(object sender, SessionCreatedArgs e)
        {
            // Each attachment session gets its own service instance, which is also hooked to that
            // session's BeforePrompting event.
            var spAttachmentsService = new SPAttachmentsService(_module, this);
            e.Session.AddAttachmentsService(spAttachmentsService);
            e.Session.BeforePrompting += spAttachmentsService.BeforePrompting;
        }

        private void OnSidebarCreated(object sender, SidebarCreatedArgs e)
        {
            e.WidgetHost.AddWidget(new SpinWidget(_module, e.WidgetHost));
        }

        private static void OnLinkValidation(object sender, LinkValidationArgs e)
        {
            e.LinkValidatorManager.AddValidator(new SPLinkValidator());
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            var window = (IOutlookWindow)sender;
            // remove model from static class
            MSGWrapper.RemoveModel(window.MainWindow);
            // disconnect events
            window.Activated -= OnWindowActivated;
            window.SidebarCreated -= OnSidebarCreated;
            window.LinkClicked -= OpenInObvaro;
            window.PreAttachmentsProcessing -= OnPreAttachmentsProcessing;
            window.Closed -= OnWindowClosed;
            // The handlers removed here are the ones RegisterEvents added, so after closing, the
            // window no longer calls into this interceptor.
            OutlookWindow.LinkValidation -= OnLinkValidation;
        }
        #endregion

        private void RegisterEvents()
        {
            OutlookWindow.Activated += OnWindowActivated;
            OutlookWindow.SidebarCreated += OnSidebarCreated;
            OutlookWindow.PreAttachmentsProcessing += OnPreAttachmentsProcessing;
            OutlookWindow.Closed += OnWindowClosed;
            OutlookWindow.LinkValidation += OnLinkValidation;
            OutlookWindow.LinkClicked += OpenInObvaro;
        }


        /// <summary>
        /// IsO2K13 and SkipIcons are read by the upload service when it builds attachment
        /// replacement contexts.
        /// </summary>
        internal bool IsO2K13
        {
            get { return _module.Harmony.IsO2K13; }
        }

        internal bool SkipIcons
        {
            get { return OutlookWindow.SkipIcons; }
        }

        internal IOutlookWindow OutlookWindow
        {
            get;
            private set;
        }

        internal IWidget Widget
        {
            get
            {
                var host = OutlookWindow as IWidgetHost;
                // Null when the window is not a widget host; otherwise the widget the host keeps
                // for this module.
                return host == null ? (IWidget)null : host.GetWidget(_module);
            }
        }
    }
}
