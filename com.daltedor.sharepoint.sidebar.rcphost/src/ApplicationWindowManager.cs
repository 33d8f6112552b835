/*
 * Tiles, restores, shows, hides and minimizes the shell of the active Eclipse workbench window,
 * and leaves the native work to NativeWindowManager. Tiling computes a strip on the right of the
 * client area and saves the shell's earlier bounds in _prevWindowsSize. Untiling puts those bounds
 * back only if the shell still sits exactly on that strip. The always-on-top choice is kept in
 * _onTop and applied again after each activation. One shared listener hides the window when its
 * shell is iconified, so the same instance must be added and removed.
 */
using com.daltedor.common.win32;
using IKVM.Runtime;
using org.eclipse.swt.graphics;
using org.eclipse.ui.application;
using System;

using swt = org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.rcphost {
    public class ApplicationWindowManager {
        /// <summary>
        /// Null until the first tile. While it is null, untileWithNotes skips the restore and only
        /// restores the notes window.
        /// </summary>
        public static Rectangle _prevWindowsSize;
        internal static bool _onTop = false;
        private static swt.events.ShellListener shellListener = new IconifyShellListener();

        public static void tileWithNotes()
        {
            var activeWindow = org.eclipse.ui.PlatformUI.getWorkbench().getActiveWorkbenchWindow();
            Rectangle rectangle = getTileRectangle(activeWindow);
            Rectangle bounds = activeWindow.getShell().getBounds();
            // Skipping the save when the shell is already tiled stops a second tile from replacing
            // the earlier bounds with the tile rectangle.
            if (!bounds.Equals((object)rectangle))
                _prevWindowsSize = bounds;
            activeWindow.getShell().setBounds(rectangle);
            activateWindow();
            NativeWindowManager.tileNotesWindow(activeWindow);
        }

        public static void untileWithNotes()
        {
            var activeWindow = org.eclipse.ui.PlatformUI.getWorkbench().getActiveWorkbenchWindow();
            if (_prevWindowsSize != null)
            {
                Rectangle bounds = activeWindow.getShell().getBounds();
                // Restores only if the shell has not been moved or resized since tiling. The notes
                // window is restored in either case.
                if (bounds.Equals((object)getTileRectangle(activeWindow)))
                {
                    activeWindow.getShell().setBounds(_prevWindowsSize);
                    activateWindow();
                }
            }
            NativeWindowManager.restoreNotesWindow(activeWindow);
        }

        public static void setAlwaysOnTop(bool onTop)
        {
            _onTop = onTop;
            var sWTWindow = SpinInstanceFinder.GetSWTWindow();
            if (_onTop)
                NativeWindowManager.setAlwaysOnTop(sWTWindow);
            else
                NativeWindowManager.removeAlwaysOnTop(sWTWindow);
        }

        public static void minimizeWindow()
        {
            minimizeWindow(org.eclipse.ui.PlatformUI.getWorkbench().getActiveWorkbenchWindow());
        }

        public static void hideWindow()
        {
            hideWindow(org.eclipse.ui.PlatformUI.getWorkbench().getActiveWorkbenchWindow());
        }

        /// <summary>
        /// The native value is used directly as a multiplier, and d2i truncates the result. The
        /// strip's right edge lines up with the client area's right edge. For example, with client
        /// x=0, width 1000 and 0.3, tileWidth is 300 and x is 700.
        /// </summary>
        private static Rectangle getTileRectangle(org.eclipse.ui.IWorkbenchWindow window)
        {
            double widthPercent = (double)NativeWindowManager.getTileWidthInPercent();
            Rectangle clientArea = NativeWindowManager.getClientArea(window);
            double width = (double)clientArea.width;
            int tileWidth = ByteCodeHelper.d2i(width * widthPercent);
            int x = clientArea.width - tileWidth + clientArea.x;
            return new Rectangle(x, clientArea.y, tileWidth, clientArea.height);
        }

        public static void activateWindow()
        {
            var activeWindow = org.eclipse.ui.PlatformUI.getWorkbench().getActiveWorkbenchWindow();
            swt.widgets.Shell shell = activeWindow.getShell();
            shell.setVisible(true);
            shell.setActive();
            shell.setFocus();
            // Un-minimizing comes after the shell is made visible and active, so a minimized shell
            // is also brought back.
            shell.setMinimized(false);
            // Activation can lose the topmost state, so the stored _onTop choice is applied again
            // here.
            refreshAlwaysOnTop();
        }

        public static void refreshAlwaysOnTop()
        {
            setAlwaysOnTop(_onTop);
        }

        public static void hideWindow(org.eclipse.ui.IWorkbenchWindow window)
        {
            swt.widgets.Shell shell = window.getShell();
            shell.setVisible(false);
        }

        public static void minimizeWindow(org.eclipse.ui.IWorkbenchWindow window)
        {
            swt.widgets.Shell shell = window.getShell();
            shell.setMinimized(true);
        }

        public static void minimizeEmbedded()
        {
            var activeWindow = org.eclipse.ui.PlatformUI.getWorkbench().getActiveWorkbenchWindow();
            swt.widgets.Shell shell = activeWindow.getShell();
            shell.setBounds(new Rectangle(640, 480, 0, 0));
        }

        public static void hideStatusBar(org.eclipse.ui.IWorkbenchWindow window)
        {
            // Only the internal WorkbenchWindow type has these methods. Any other window
            // implementation is left unchanged.
            if (window is org.eclipse.ui.@internal.WorkbenchWindow workbenchWindow)
            {
                workbenchWindow.showHeapStatus(false);
                workbenchWindow.setFastViewBarVisible(false);
            }
        }

        public static void setInitialSizeAndLocation(IWorkbenchWindowConfigurer configurer)
        {
            Rectangle rectangle = getTileRectangle(null);
            // Integer division runs before the multiplication. A tile height of 1001 gives
            // 250*3=750.
            swt.graphics.Point point = new swt.graphics.Point(rectangle.width, rectangle.height / 4 * 3);
            configurer.setInitialSize(point);
        }

        public static void initShellListener(IWorkbenchWindowConfigurer conf)
        {
            // A disposed shell is not touched, so these calls do nothing once the window is gone.
            if (!conf.getWindow().getShell().isDisposed())
                conf.getWindow().getShell().addShellListener(shellListener);
        }

        public static void removeShellListener(IWorkbenchWindowConfigurer conf)
        {
            if (!conf.getWindow().getShell().isDisposed())
                conf.getWindow().getShell().removeShellListener(shellListener);
        }

        public ApplicationWindowManager()
        {
        }

        internal class IconifyShellListener : swt.events.ShellAdapter
        {
            internal IconifyShellListener()
            {
            }

            public override void shellIconified(swt.events.ShellEvent e)
            {
                // This hides the active workbench window, not the shell named in the event.
                ApplicationWindowManager.hideWindow();
            }
        }
    }
}
