/*
 * Moves, tiles and raises native Win32 windows through SWT's OS bindings. tileNotesWindow first
 * finds a visible window of the configured class with findNotesWindow. It records that window's
 * earlier bounds in the shared _notesPrevSize, then sizes it to the left part of the monitor
 * client area that getTileRectangle computes. restoreNotesWindow puts those bounds back, but only
 * while the window still sits exactly on the tile rectangle. The other methods raise a shell or
 * control above other windows, switch the topmost flag on or off, and set a window title.
 */
using System;
using java.awt;
using com.daltedor.utils;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using System.Net.NetworkInformation;
using org.eclipse.swt.@internal.win32;
using ca.beq.util.win32.registry;
using ca.beq.util.win32;

namespace com.daltedor.common
{
    namespace win32
    {
        public class NativeWindowManager
        {
            /// <summary>
            /// Bounds the tiled window had before tileNotesWindow moved it. It stays null until the
            /// first qualifying tile and is not cleared after a restore, so repeated restores reuse
            /// the same bounds.
            /// </summary>
            internal static org.eclipse.swt.graphics.Rectangle _notesPrevSize;

            /// <summary>
            /// Fraction of the client area width left free beside the tiled window when the
            /// configured width is missing or cannot be parsed.
            /// </summary>
            private const double DEFAULT_WIDTH = 0.25d;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2007)]
            public static void setAlwaysOnTop(long hwnd)
            {

                // Only the z-order changes and the current bounds are kept.
                OS.SetWindowPos(hwnd, OS.HWND_TOPMOST, 0, 0, 0, 0, OS.SWP_NOSIZE | OS.SWP_NOMOVE);

            }


            /// <summary>
            /// Returns the handle of the window whose class is
            /// Win32Properties.NotesTileWindowClass, or 0 when that window is hidden. Callers test
            /// for 0 and skip all further work.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2012)]
            public static long findNotesWindow()
            {
                org.eclipse.swt.@internal.win32.TCHAR className = new org.eclipse.swt.@internal.win32.TCHAR(0,
                    Win32Properties.NotesTileWindowClass, true);
                long hwnd = OS.FindWindow(className, null);
                // When FindWindow finds nothing, the handle is 0 and GetWindowLong reports no
                // style bits, so the visibility test below also returns 0.
                int style = OS.GetWindowLong(hwnd, OS.GWL_STYLE);
                if ((style & OS.WS_VISIBLE) == 0)
                {
                    // if the application window is not visible
                    return 0;
                }

                return hwnd;
            }


            /// <summary>
            /// The tile keeps the area's origin and full height, and its width is the area width
            /// minus the configured fraction. For example, a 1920-pixel-wide area at 0.25 gives
            /// 1920 - 480 = 1440 pixels.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2041)]
            private static org.eclipse.swt.graphics.Rectangle getTileRectangle(IWorkbenchWindow window)
            {
                double prcWidth = getTileWidthInPercent();
                org.eclipse.swt.graphics.Rectangle area = getClientArea(window);
                int width = area.width - (int)(area.width * prcWidth);
                return new org.eclipse.swt.graphics.Rectangle(area.x, area.y, width, area.height);
            }


            /// <summary>
            /// Converts the screen-coordinate edges from GetWindowRect into x, y, width and height,
            /// so the result compares directly with getTileRectangle's rectangle.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2045)]
            private static org.eclipse.swt.graphics.Rectangle getWindowPos(long hwnd)
            {
                RECT rect = new RECT();
                OS.GetWindowRect(hwnd, rect);
                return new org.eclipse.swt.graphics.Rectangle(
                    rect.left,
                    rect.top,
                    rect.right - rect.left,
                    rect.bottom - rect.top);
            }


            /// <summary>
            /// Restores the window first so that a minimized or maximized window can take the new
            /// bounds, then activates it and applies rect's position and size.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2049)]
            public static void setWindowPos(long hwnd, org.eclipse.swt.graphics.Rectangle rect)
            {
                OS.SendMessage(hwnd, OS.WM_SYSCOMMAND, OS.SC_RESTORE, 0);
                OS.SetForegroundWindow(hwnd);
                OS.SetWindowPos(
                    hwnd,
                    0L,
                    rect.x, rect.y,
                    rect.width, rect.height,
                    16384);
            }


            /// <summary>
            /// Reads the configured value as a fraction, not a percentage, so "0.3" leaves 30% of
            /// the width free. A missing or unparsable value falls back to DEFAULT_WIDTH.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2053)]
            public static double getTileWidthInPercent()
            {
                string rect_width = Win32Properties.RectangleWidth;
                if (rect_width == null)
                {
                    return DEFAULT_WIDTH;
                }
                try
                {
                    return java.lang.Double.parseDouble(rect_width);
                }
                catch (java.lang.NumberFormatException)
                {
                    return DEFAULT_WIDTH;
                }
            }


            /// <summary>
            /// Prefers the monitor the workbench shell is on, then the first monitor, and only then
            /// the client area of the whole display.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2062)]
            public static org.eclipse.swt.graphics.Rectangle getClientArea(IWorkbenchWindow window)
            {
                if (window != null)
                {
                    return window.getShell().getMonitor().getClientArea();
                }

                Display display = Display.getDefault();
                Monitor[] monitors = display.getMonitors();
                if (monitors != null && monitors.Length > 0)
                {
                    return monitors[0].getClientArea();
                }

                return Display.getDefault().getClientArea();

            }


            /// <summary>
            /// Returns at once for a window that is already topmost, because the second
            /// SetWindowPos below would otherwise clear that flag.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2073)]
            public static void bringWindowToTop(Control control, bool restore)
            {
                int defaultStyle = OS.GetWindowLong(control.handle, OS.GWL_EXSTYLE);
                if ((defaultStyle & OS.WS_EX_TOPMOST) > 0)
                {
                    return;
                }

                if (restore)
                {
                    OS.SendMessage(control.handle, OS.WM_SYSCOMMAND, OS.SC_RESTORE, 0);
                }

                OS.SetForegroundWindow(control.handle);
                // Making the window topmost and then at once not topmost lifts it above other
                // windows while leaving it an ordinary window afterwards.
                OS.SetWindowPos(control.handle, OS.HWND_TOPMOST, 0, 0, 0, 0, OS.SWP_NOSIZE | OS.SWP_NOMOVE);
                OS.SetWindowPos(control.handle, OS.HWND_NOTOPMOST, 0, 0, 0, 0, OS.SWP_NOSIZE | OS.SWP_NOMOVE);
            }


            /// <summary>
            /// Does nothing when findNotesWindow yields 0. Otherwise it may record the prior bounds
            /// for restoreNotesWindow, and then it always moves the window onto the tile rectangle.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2047)]
            public static void tileNotesWindow(IWorkbenchWindow window)
            {
                long notesWindow = findNotesWindow();
                if (notesWindow == 0)
                {
                    return;
                }

                org.eclipse.swt.graphics.Rectangle tileRect = getTileRectangle(window);

                org.eclipse.swt.graphics.Rectangle prevRect = getWindowPos(notesWindow);
                // Bounds that already equal the tile are not recorded, so tiling twice keeps the
                // earlier bounds. A rectangle is also skipped when it lies fully beyond both the
                // left and top edges: (100, 50, 800, 600) is stored, while (-32000, -32000, 160,
                // 28) is not.
                if (!tileRect.equals(prevRect))
                {
                    // store the size only if we are not over the Jazz window.
                    if (prevRect.x > prevRect.width * -1 || prevRect.y > prevRect.height * -1) //sometimes the remembered value is in the left up corner.
                        _notesPrevSize = prevRect;
                }
                setWindowPos(notesWindow, tileRect);

            }


            /// <summary>
            /// Leaves the window alone when no bounds were recorded or when it no longer matches
            /// the tile.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2067)]
            public static void restoreNotesWindow(IWorkbenchWindow window)
            {
                long notesWindow = findNotesWindow();
               
                if (notesWindow == 0)
                {
                    return;
                }
                if (_notesPrevSize!=null)
                {
                    // if the application is free (not behind the Jazz application)
                    // do not restore size
                    org.eclipse.swt.graphics.Rectangle currentSize = getWindowPos(notesWindow);
                    
                    // The tile rectangle is computed afresh here. If the configured width or the
                    // monitor has changed since tiling, the comparison fails and nothing is
                    // restored.
                    org.eclipse.swt.graphics.Rectangle tileRect = getTileRectangle(window);

                    if (currentSize.equals(tileRect))
                    {
                        setWindowPos(notesWindow, _notesPrevSize);
                    }
                }

            }

            /// <summary>
            /// A null shell is ignored; otherwise the call goes to bringWindowToTop with the same
            /// restore flag.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2084)]
            public static void bringShellToTop(Shell shell, bool restore)
            {
                if (shell == null)
                {
                    return;
                }
                bringWindowToTop(shell, restore);
            }


            /// <summary>
            /// Raises the active workbench window's shell, restoring it first. It returns without
            /// action when there is no workbench, active window or shell.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2088)]
            public static void bringWindowToTop()
            {
                IWorkbench wb = org.eclipse.ui.PlatformUI.getWorkbench();
                if (wb == null)
                {
                    return;
                }
                IWorkbenchWindow window = wb.getActiveWorkbenchWindow();
                if (window == null || window.getShell() == null)
                {
                    return;
                }
                bringWindowToTop(window.getShell(), true);
            }


            /// <summary>
            /// Unwraps the handle and delegates to the long overload.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2096)]
            public static void setAlwaysOnTop(org.eclipse.swt.@internal.LONG hwnd)
            {
                setAlwaysOnTop(hwnd.value);
            }


            /// <summary>
            /// Clears the topmost flag that setAlwaysOnTop sets, so other windows can cover this
            /// one again.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2103)]
            public static void removeAlwaysOnTop(org.eclipse.swt.@internal.LONG hwnd)
            {

                // Position and size are kept again.
                OS.SetWindowPos(hwnd.value, OS.HWND_NOTOPMOST, 0, 0, 0, 0, OS.SWP_NOSIZE | OS.SWP_NOMOVE);

            }


            /// <summary>
            /// Wraps the title in a TCHAR buffer so SetWindowText can apply it to the control's
            /// native handle.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(2107)]
            public static void setWindowTitle(Control control, string title)
            {
                TCHAR windowTitle = new TCHAR(65001, title, true);
                OS.SetWindowText(control.handle, windowTitle);
            }
        }

    }

}
