/*
 * Links a Sidebar to an Office custom task pane so the pane follows the sidebar's mode and width.
 * The constructor hides the pane, docks it and gives it the sidebar's last normal width. Attach
 * subscribes to sidebar resize and mode-change events, replays the current mode, and then watches
 * the pane content's size. Dispose removes those same subscriptions. Closed hides the pane, Normal
 * restores the saved width and shows it, and Collapsed shrinks it to the collapsed width while
 * redraw is suspended.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Daltedor.Native;
using Daltedor.Windows.Forms;
using Microsoft.Office.Core;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace Daltedor.Harmony.OutlookSidebar
{
    [Serializable]
    public abstract class BaseCTPPositionStrategy
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected readonly CustomTaskPane _ctp;
        protected readonly Sidebar _sidebar;
        public abstract bool IsCtpMode { get; }

        internal BaseCTPPositionStrategy(Sidebar sidebar, CustomTaskPane ctp, MsoCTPDockPosition dockPos)
        {
            _ctp = ctp;
            _sidebar = sidebar;
            _ctp.Visible = false;
            _ctp.DockPosition = dockPos;
            _ctp.Width = _sidebar.LastNormalWidth;
        }

        public TaskPaneSidebarAx ContentControl
        {
            // A direct cast, so the pane's content control must be a TaskPaneSidebarAx or this
            // throws.
            get { return (TaskPaneSidebarAx) _ctp.ContentControl; }
        }

        public int Width
        {
            get { return _ctp.Width; }
        }

        public virtual void Dispose()
        {
            // Removes exactly the handlers that Attach added.
            if (_sidebar != null)
            {
                _sidebar.RemoveHandler<SidebarModeChanged.Before>(OnSidebarModeBefore);
                _sidebar.RemoveHandler<SidebarModeChanged.After>(OnSidebarModeAfter);
                _sidebar.RemoveHandler<SidebarResized>(sidebar_Resized);
                if (ContentControl != null) ContentControl.Resize -= OnContentControlResize;
            }
            Log.Debug("Disposed");
        }

        public virtual void Attach(SidebarMode mode)
        {
            _sidebar.AddHandler<SidebarResized>(sidebar_Resized);
            _sidebar.AddHandler<SidebarModeChanged.Before>(OnSidebarModeBefore);
            _sidebar.AddHandler<SidebarModeChanged.After>(OnSidebarModeAfter);
            //set initial state according to the current sidebar node
            OnSidebarModeBefore(_sidebar, new SidebarModeChanged.Before(mode, SidebarMode.Collapsed));
            OnSidebarModeAfter(_sidebar, new SidebarModeChanged.After(mode, SidebarMode.Collapsed));
            if (ContentControl != null) ContentControl.Resize += OnContentControlResize;
        }

        private void OnContentControlResize(object sender, EventArgs e)
        {
            Log.DebugFormat("OnResize, width={0}", _ctp.Width);
            // A width the user drags in Normal mode is saved only when the sidebar has no resize
            // panel of its own.
            if (!_sidebar.HasResizePanel && _sidebar.SidebarMode == SidebarMode.Normal) _sidebar.SaveWidth(_ctp.Width);
        }


        private void sidebar_Resized(object sender, SidebarResized e)
        {
            Log.DebugFormat("sidebar_Resized, width={0}", e.Width);
            onSideBarResize(e.Width, e.Height);
        }

        /// <summary>
        /// Subclasses may override this to apply sidebar sizes in another way; the base only copies
        /// the width.
        /// </summary>
        protected virtual void onSideBarResize(int width, int height)
        {
            _ctp.Width = width;
        }

        protected virtual void OnSidebarModeBefore(object sender, SidebarModeChanged.Before e)
        {
            Log.DebugFormat("OnSidebarModeBefore, newNode={0}", e.NewMode);
            if (e.NewMode == SidebarMode.Closed)
                _ctp.Visible = false;
            else if (e.NewMode == SidebarMode.Normal)
            {
                // Resizes only when the width differs from the saved normal width, and passes the
                // content control's current height.
                if (_ctp.Width != _sidebar.LastNormalWidth)
                    onSideBarResize(_sidebar.LastNormalWidth, _sidebar.ContentControl.Height);
                _ctp.Visible = true;
            }
        }


        protected virtual void OnSidebarModeAfter(object sender, SidebarModeChanged.After e)
        {
            Log.DebugFormat("OnSidebarModeAfter, newNode={0}", e.NewMode);
            if (e.NewMode == SidebarMode.Collapsed)
            {
                // When the sender is a Sidebar with a handle, WM_SETREDRAW 0 stops painting during
                // the width change and 1 turns it back on afterwards.
                IntPtr hWnd = IntPtr.Zero;
                if (sender is Sidebar)
                    hWnd = ((Sidebar)sender).Handle;
                if (hWnd != IntPtr.Zero)
                    Win32.SendMessage(hWnd, WindowsMessages.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
                _ctp.Width = _sidebar.CollapsedWidth;
                _ctp.Visible = true;
                // Posted to the UI thread. The lambda reads _ctp.Width when it runs, so it passes
                // the pane's width at that later moment.
                ContentControl.BeginInvoke(() => _sidebar.ResetCollapsedWidth(_ctp.Width));
                if (hWnd != IntPtr.Zero)
                    Win32.SendMessage(hWnd, WindowsMessages.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            }
        }
    }
}
