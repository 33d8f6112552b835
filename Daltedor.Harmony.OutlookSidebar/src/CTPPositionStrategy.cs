/*
 * Hosts the sidebar content in a separate child window laid over the Outlook command-bar dock,
 * instead of inside the custom task pane, and keeps it sized and DPI-scaled to match the pane. On
 * the first non-client paint of the content control, CreateMixedHost walks up the window parents
 * to find the dock and creates a MixedHost parented to it. Paints, mode changes and resize
 * notifications then flow into MixedHost.onSideBarResize, which copies the pane's on-screen
 * rectangle minus padding. DPIScope temporarily switches the thread to a window's DPI awareness
 * context so sizes can be converted between the two DPIs. Re-entrancy flags in both classes stop
 * repositioning from feeding back into itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Daltedor.Native;
using Microsoft.Office.Core;
using log4net;
using com.daltedor.configurations;
using com.daltedor.utils.ui;
using System.Drawing;
using Daltedor.Utils;

namespace Daltedor.Harmony.OutlookSidebar
{
    /// <summary>
    /// Position strategy that overlays the task pane with its own host window rather than running
    /// in task-pane mode; the host is created lazily on the first paint and disposed with the
    /// strategy.
    /// </summary>
    [Serializable]
    public class CTPPositionStrategy : BaseCTPPositionStrategy
    {

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
       
        /// <summary>
        /// Switches the calling thread to a window's DPI awareness context for the lifetime of a
        /// using block and exposes the window-to-thread DPI ratio. With a zero or invalid handle,
        /// or when the contexts already match, nothing is switched and the factor is 1.0.
        /// </summary>
        private class DPIScope : IDisposable
        {
            private IntPtr _origContext = IntPtr.Zero;
            private IntPtr _winContext = IntPtr.Zero;
            private IntPtr _window = IntPtr.Zero;
            private double _dpiFactor;

            public DPIScope(IntPtr window)
            {
                if (window != IntPtr.Zero && Win32.IsWindow(window))
                {
                    _origContext = DPIUtils.getThreadDpiAwarenessContext();
                    _winContext = DPIUtils.getWindowDpiAwarenessContext(window);
                    _window = window;
                    if (!DPIUtils.areDpiAwarenessContextsEqual(_winContext, _origContext))
                    {
                        DPIUtils.setThreadDpiAwarenessContext(_winContext);
                        int winDPI = DPIUtils.getDpiFromDpiAwarenessContext(_winContext);
                        // A context that reports no DPI, or whose awareness value exceeds 1, does
                        // not carry a fixed DPI, so the window's own DPI is queried instead; the
                        // thread side below falls back to the system DPI the same way.
                        if (winDPI == 0 || DPIUtils.getAwarenessFromDpiAwarenessContext(_winContext) > 1)
                            winDPI = DPIUtils.getDpiForWindow(_window);
                        int threadDPI = DPIUtils.getDpiFromDpiAwarenessContext(_origContext);
                        if (threadDPI == 0 || DPIUtils.getAwarenessFromDpiAwarenessContext(_origContext) > 1)
                            threadDPI = DPIUtils.getDpiForSystem();
                        // Example: window at 144 DPI and thread at 96 gives a factor of 1.5, so
                        // scale(6) returns 9 and unscale(300) returns 200.
                        DPIFactor = (double)winDPI / (double)threadDPI;
                        Log.DebugFormat("DPISCope: origContext={0:X} winContext={1:X} _window={2:X} winDPI={3} threadDPI={4}",
                            _origContext.ToInt64(), _winContext.ToInt64(), _window.ToInt64(), winDPI, threadDPI);
                    }
                    else
                        DPIFactor = 1.0;
                }
                else
                {
                    Log.DebugFormat("DPIScope: not a window {0:X}", window.ToInt64());
                    DPIFactor = 1.0;
                }
            }

            public int scale(int size) {
                return (int)Math.Round(DPIFactor * size);
            }

            public int unscale(int size) {
                return (int)Math.Round(size / DPIFactor);
            }

            public double DPIFactor {
                get => _dpiFactor;
                private set => _dpiFactor = value;
            }

            /// <summary>
            /// DPIFactor divided by UIUtil.DpiScalingFactor.
            /// </summary>
            public double DPIRatio => DPIFactor / UIUtil.DpiScalingFactor;

            public void Dispose()
            {
                // Restores the thread context only in the case where the constructor replaced it,
                // using the same inequality test.
                if (_origContext != IntPtr.Zero && !DPIUtils.areDpiAwarenessContextsEqual(_winContext, _origContext))
                    DPIUtils.setThreadDpiAwarenessContext(_origContext);
            }
        }

        /// <summary>
        /// UserControl whose window is created directly under the dock window (_parent) and holds
        /// the sidebar content control. Its position is taken from the task pane's own window, so
        /// the content covers the pane.
        /// </summary>
        private class MixedHost : UserControl
        {
            private readonly CustomTaskPane _ctp;
            private readonly IntPtr _parent;
            private Control _attached;
            private int _leftPad;
            private int _rightPad;
            private bool resetting;
            private bool _sidebarCollapsed;
            /// <summary>
            /// First child of the first child of the pane's top window, kept as the DPI reference
            /// when a width is pushed back into the pane.
            /// </summary>
            private IntPtr _ctxRef = IntPtr.Zero;

            public MixedHost(CustomTaskPane ctp, IntPtr parent)
            {
                _ctp = ctp;
                _parent = parent;
            }

            public bool SidebarCollapsed
            {
                get => _sidebarCollapsed;
                set => _sidebarCollapsed = value;
            }

            /// <summary>
            /// The handle must exist before the content control is added so that the child is
            /// parented to this already-reparented window.
            /// </summary>
            public void Attach(Control attached) {
                AutoValidate = AutoValidate.EnableAllowFocusChange;
                CreateControl();
                _attached = attached;
                Controls.Add(_attached);
                Log.DebugFormat("AfterAttach({0}, {1}) = {2}", _attached.Handle, Handle, Win32.GetParent(_attached.Handle));
            }

            /// <summary>
            /// Passing -1 as the width selects the reposition branch of onSideBarResize instead of
            /// the width-setting branch.
            /// </summary>
            public void ResetToParent(int leftPad, int rightPad) {
                _leftPad = leftPad;
                _rightPad = rightPad;
                onSideBarResize(-1, -1);
            }

            /// <summary>
            /// Climbs parents from the pane's content window and returns the ancestor that is a
            /// direct child of _parent. It returns zero if the chain ends without reaching _parent.
            /// </summary>
            private IntPtr findSibling() {
                IntPtr wnd = ((Control)_ctp.ContentControl).Handle;
                while (true)
                {
                    IntPtr next = Win32.GetParent(wnd);
                    if (next == IntPtr.Zero) return IntPtr.Zero;
                    if (next == _parent) return wnd;
                    wnd = next;
                }
            }

            /// <summary>
            /// A positive width is written to the pane; any other width repositions this host over
            /// the pane's window. The resetting flag drops nested reposition calls that
            /// SetWindowPos may trigger.
            /// </summary>
            public void onSideBarResize(int inWidth, int height)
            {
                Log.DebugFormat("onSideBarResize: inWidth={0} height={1}", inWidth, height);
                if (inWidth > 0)
                {
                    using (DPIScope dpiScope = new DPIScope(_ctxRef))
                    {
                        // A hidden pane's width is converted out of the reference window's DPI; a
                        // visible pane takes the value as given.
                        _ctp.Width = _ctp.Visible ? inWidth : dpiScope.unscale(inWidth);
                    }
                }
                else if (resetting)
                {
                    Log.Debug("onSideBarResize: stop recursing");
                }
                else
                {
                    resetting = true;
                    IntPtr wnd = findSibling();
                    Log.DebugFormat("onSideBarResize: sibling={0:X} visible={1}", wnd.ToInt64(), Win32.IsWindowVisible(wnd));
                    if (wnd != IntPtr.Zero)
                    {
                        _ctxRef = Win32.GetWindow(wnd, Win32.GetWindow_Cmd.GW_CHILD);
                        _ctxRef = Win32.GetWindow(_ctxRef, Win32.GetWindow_Cmd.GW_CHILD);
                    }
                    // The host only follows the pane while the pane's window is visible; otherwise
                    // it keeps its last position.
                    if (wnd != IntPtr.Zero && Win32.IsWindowVisible(wnd))
                    {
                        using (DPIScope dpiScope = new DPIScope(_parent))
                        {
                            try
                            {
                                // Pads are logical pixels scaled into the dock window's DPI, e.g.
                                // 6 at factor 1.5 becomes 9.
                                int leftPad = dpiScope.scale(_leftPad);
                                int rightPad = dpiScope.scale(_rightPad);
                                Rectangle rect = Win32Utils.GetWindowRectangle(wnd);
                                Log.DebugFormat("sibling position: {0}x{1} {2}x{3}", rect.Left, rect.Top, rect.Width, rect.Height);
                                Point pt = Win32Utils.ScreenToClient(_parent, rect.Location);
                                // Only the right pad reduces the width; the left pad shifts X and
                                // so also moves the right edge inward.
                                int width = rect.Width - rightPad;
                                height = rect.Height;
                                // Redraw is disabled around the move so the host repaints once,
                                // after Refresh, rather than during each step of the move.
                                Win32.SendMessage(Handle, WindowsMessages.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
                                Log.DebugFormat("onSideBarResize: Resizing to: {0}x{1}", width, height);
                                Win32.SetWindowPos(Handle, Win32.HWND_TOP, pt.X + leftPad, pt.Y, width, height, (uint)Win32.SetWindowPosFlags.SWP_NOACTIVATE);
                                Win32.SendMessage(Handle, WindowsMessages.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
                                Refresh();
                            }
                            catch
                            {
                            }
                        }
                    }
                    resetting = false;
                }
            }

            protected override void WndProc(ref Message m) {
                // Before any move, the host's visibility is forced to follow the pane. Any z-order
                // change is redirected to the top so the host stays above the pane. The message is
                // rewritten only when a field changed.
                if (m.Msg == (int)WindowsMessages.WM_WINDOWPOSCHANGING)
                {
                    Win32.WINDOWPOS pos = Win32.WINDOWPOS.FromLParam(m.LParam);
                    Log.DebugFormat("WM_WINDOWPOSCHANGING pos = {4}x{5} size = {0}x{1} ({2}x{3})", 
                        pos.cx, pos.cy, ClientRectangle.Width, ClientRectangle.Height, pos.x, pos.y);
                    bool changed = false;

                    if (_ctp.Visible != Visible) {
                        pos.flags |= (uint)(_ctp.Visible? Win32.SetWindowPosFlags.SWP_SHOWWINDOW : Win32.SetWindowPosFlags.SWP_HIDEWINDOW);
                        changed = true;
                    }
                    if ((pos.flags & (uint)Win32.SetWindowPosFlags.SWP_NOZORDER) == 0) {
                        pos.hwndInsertAfter = Win32.HWND_TOP;
                        changed = true;
                    }

                    if (changed) pos.ToLParam(m.LParam);
                }

                base.WndProc(ref m);

                if (m.Msg == (int)WindowsMessages.WM_SIZE)
                {
                    // WM_SIZE packs the new client width in the low word and the height in the
                    // high word.
                    int newWidth = m.LParam.ToInt32() & 0xffff;
                    int newHeight = m.LParam.ToInt32() >> 16;
                    Log.DebugFormat("WM_SIZE size = {0}x{1}", newWidth, newHeight);
                    // The content fills the host only while it is alive, both are visible and the
                    // sidebar is not collapsed; otherwise its size is left alone.
                    if (_attached != null && !_attached.Disposing && !_attached.IsDisposed && Visible && _attached.Visible && !SidebarCollapsed)
                    {
                        Win32.SetWindowPos(_attached.Handle, IntPtr.Zero, ClientRectangle.Left, ClientRectangle.Top, newWidth, newHeight,
                            (uint)(Win32.SetWindowPosFlags.SWP_NOOWNERZORDER | Win32.SetWindowPosFlags.SWP_NOCOPYBITS | Win32.SetWindowPosFlags.SWP_NOACTIVATE | Win32.SetWindowPosFlags.SWP_NOZORDER));
                    }
                }
            }

            /// <summary>
            /// When the setting is on and the dock window's DPI context differs from the configured
            /// .NET context, mixed hosting is enabled on the thread just for handle creation, then
            /// the previous value is restored. -1 marks that nothing was changed.
            /// </summary>
            protected override void CreateHandle() {
                int prevSetting = -1;
                IntPtr wCtx = DPIUtils.getWindowDpiAwarenessContext(_parent);
                IntPtr nCtx = (IntPtr)DPIConfiguration.DPIAwarenessModeNet.getInt();
                if (DPIConfiguration.DPISetThreadBehavior.isTrue() && !DPIUtils.areDpiAwarenessContextsEqual(wCtx, nCtx))
                    prevSetting = DPIUtils.setThreadDpiHostingBehavior(DPIUtils.DPI_HOSTING_BEHAVIOR_MIXED);
                base.CreateHandle();
                if (prevSetting != -1)
                    DPIUtils.setThreadDpiHostingBehavior(prevSetting);
            }

            protected override CreateParams CreateParams {
                get {
                    CreateParams cp = base.CreateParams;
                    cp.Style |= (int)Win32.WindowStyles.WS_CLIPSIBLINGS;
                    // Setting Parent here makes the handle a child of the dock window at creation
                    // time.
                    cp.Parent = _parent;
                    return cp;
                }
            }
        }

        /// <summary>
        /// Created on the first paint that finds the dock window; null until then, and resize calls
        /// go to the base strategy while it is null.
        /// </summary>
        private MixedHost _mixedHost = null;
        /// <summary>
        /// Set while OnPaint runs so a paint raised by the repositioning itself is ignored.
        /// </summary>
        private bool _overlapping = false;

        internal CTPPositionStrategy(Sidebar sidebar, CustomTaskPane ctp, MsoCTPDockPosition dockPos)
            : base(sidebar, ctp, dockPos)
        {
        }

        public override bool IsCtpMode => false;

        public override void Dispose() {
            if (ContentControl != null) ContentControl.NCPaint -= OnPaint;
            if (_mixedHost != null) _mixedHost.Dispose();
            base.Dispose();
        }

        public override void Attach(SidebarMode mode) {
            base.Attach(mode);
            ContentControl.NCPaint += OnPaint;
        }

        protected override void onSideBarResize(int width, int height) {
            if (_mixedHost == null)
                base.onSideBarResize(width, height);
            else
                _mixedHost.onSideBarResize(width, height);
        }

        /// <summary>
        /// Walks up from the content control's handle until the class name matches the configured
        /// value, defaulting to "MsoCommandBarDock". When found, it builds the host, keeps its back
        /// color in step with the sidebar content, and moves the content into it. Class names
        /// passed on the way are logged only when debug logging is on.
        /// </summary>
        private void CreateMixedHost() {
            IntPtr result = ContentControl.Handle;
            string wndOwnClass = (SidebarConfiguration.SidebarReparentToControl).getValue() ?? "MsoCommandBarDock";
            List<string> wndNamesOwn = new List<string>();
            while (result != IntPtr.Zero && Win32Utils.GetClassName(result) != wndOwnClass)
            {
                if (Log.IsDebugEnabled) wndNamesOwn.Add(Win32Utils.GetClassName(result));
                result = Win32.GetParent(result);
            }

            if (result != IntPtr.Zero)
            {
                _mixedHost = new MixedHost(_ctp, result);
                _mixedHost.BackColor = _sidebar.ContentControl.BackColor;
                _sidebar.ContentControl.BackColorChanged += (s, e) => _mixedHost.BackColor = _sidebar.ContentControl.BackColor;
                _mixedHost.Attach(_sidebar.ContentControl);
                _mixedHost.SidebarCollapsed = _sidebar.SidebarMode == SidebarMode.Collapsed;
            }
            else
                Log.Error("SetParentHandle: Could not find MsoCommandBar window handle to bind");

            if (Log.IsDebugEnabled)
            {
                wndNamesOwn.Add(Win32Utils.GetClassName(result));
                Log.Debug("SetParentHandle handles hierarchy:" + Environment.NewLine);

                foreach (var wndName in wndNamesOwn)
                    Log.Debug(" > " + wndName);
            }
        }

        /// <summary>
        /// Handles NCPaint of the content control: builds the host if needed and realigns it with
        /// the pane. Nothing happens while the pane is hidden or a realignment is already in
        /// progress.
        /// </summary>
        private void OnPaint(object sender, EventArgs ev)
        {
            if (_overlapping || !_ctp.Visible) return;

            _overlapping = true;
            Log.DebugFormat("In Overlap.");

            try
            {
                if (_mixedHost == null)
                    CreateMixedHost();
                if (_mixedHost == null)
                    return;

                // Example: expanded sidebar without a resize panel, docked right, gives left and
                // right pads of 6. Docked left it gives left 0, right 6. Collapsed, or with a
                // resize panel, both pads are 0.
                int pad = (_sidebar.SidebarMode != SidebarMode.Collapsed && !_sidebar.HasResizePanel) ? 6 : 0;
                int leftPad = _ctp.DockPosition != MsoCTPDockPosition.msoCTPDockPositionLeft ? pad : 0;
                _mixedHost.ResetToParent(leftPad, pad);
            }
            catch (Exception ex)
            {
                Log.Error("CTPPositionStrategy::Overlap - exception during overlapping", ex);
            }
            finally
            {
                // Cleared in finally so a failed attempt does not block later paints.
                _overlapping = false;
            }
        }

        protected override void OnSidebarModeBefore(object sender, SidebarModeChanged.Before e) {
            base.OnSidebarModeBefore(sender, e);
        }

        /// <summary>
        /// Keeps the host's collapsed flag current so WM_SIZE stops resizing the content while
        /// collapsed. A direct Closed-to-Collapsed change triggers an immediate realignment, which
        /// still requires the pane to be visible.
        /// </summary>
        protected override void OnSidebarModeAfter(object sender, SidebarModeChanged.After e) {
            base.OnSidebarModeAfter(sender, e);
            if (_mixedHost != null) {
                _mixedHost.SidebarCollapsed = (_sidebar.SidebarMode == SidebarMode.Collapsed);
                if (e.NewMode == SidebarMode.Collapsed && e.OldMode == SidebarMode.Closed)
                    OnPaint(_sidebar, new EventArgs());
            }
        }
    }
}
