using System;
using System.Runtime.InteropServices;

namespace com.daltedor.utils.ui
{
    /// <summary>
    /// The per-monitor DPI calls of Windows 10. Where Windows has no such call (before 1607/1703,
    /// or no user32 at all), each answers as an unaware system at 96 DPI: no context, no change.
    /// </summary>
    public static class DPIUtils
    {
        public const int DPI_AWARENESS_CONTEXT_UNAWARE = -1;
        public const int DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = -2;
        public const int DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE = -3;
        public const int DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = -4;
        public const int DPI_HOSTING_BEHAVIOR_INVALID = -1;
        public const int DPI_HOSTING_BEHAVIOR_MIXED = 1;

        private const int DefaultDpi = 96;
        private const int MONITOR_DEFAULTTONEAREST = 2;
        private const int MDT_EFFECTIVE_DPI = 0;

        private static T Call<T>(Func<T> call, T unavailable)
        {
            try
            {
                return call();
            }
            catch (EntryPointNotFoundException)
            {
                return unavailable;
            }
            catch (DllNotFoundException)
            {
                return unavailable;
            }
        }

        public static IntPtr setThreadDpiAwarenessContext(IntPtr ctx)
        {
            return Call(() => SetThreadDpiAwarenessContext(ctx), IntPtr.Zero);
        }

        public static IntPtr getThreadDpiAwarenessContext()
        {
            return Call(GetThreadDpiAwarenessContext, IntPtr.Zero);
        }

        public static IntPtr getWindowDpiAwarenessContext(IntPtr hwnd)
        {
            return Call(() => GetWindowDpiAwarenessContext(hwnd), IntPtr.Zero);
        }

        public static bool areDpiAwarenessContextsEqual(IntPtr a, IntPtr b)
        {
            return Call(() => AreDpiAwarenessContextsEqual(a, b), a == b);
        }

        public static int getDpiFromDpiAwarenessContext(IntPtr ctx)
        {
            return Call(() => (int)GetDpiFromDpiAwarenessContext(ctx), 0);
        }

        public static int getAwarenessFromDpiAwarenessContext(IntPtr ctx)
        {
            return Call(() => GetAwarenessFromDpiAwarenessContext(ctx), 0);
        }

        public static int getDpiForWindow(IntPtr hwnd)
        {
            return Call(() => (int)GetDpiForWindow(hwnd), DefaultDpi);
        }

        public static int getDpiForSystem()
        {
            return Call(() => (int)GetDpiForSystem(), DefaultDpi);
        }

        public static int getDpiForMonitorOfWindow(IntPtr hwnd)
        {
            return Call(() =>
            {
                uint dpiX, dpiY;
                IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
                return GetDpiForMonitor(monitor, MDT_EFFECTIVE_DPI, out dpiX, out dpiY) == 0 ? (int)dpiX : DefaultDpi;
            }, DefaultDpi);
        }

        /// <summary>
        /// Returns the previous behavior, or DPI_HOSTING_BEHAVIOR_INVALID when nothing was set.
        /// </summary>
        public static int setThreadDpiHostingBehavior(int behavior)
        {
            return Call(() => SetThreadDpiHostingBehavior(behavior), DPI_HOSTING_BEHAVIOR_INVALID);
        }

        /// <summary>
        /// Windows 10 Fall Creators Update (1709, build 16299) or later.
        /// </summary>
        public static bool isRelease1709()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version >= new Version(10, 0, 16299);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetThreadDpiAwarenessContext(IntPtr dpiContext);

        [DllImport("user32.dll")]
        private static extern IntPtr GetThreadDpiAwarenessContext();

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDpiAwarenessContext(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern bool AreDpiAwarenessContextsEqual(IntPtr dpiContextA, IntPtr dpiContextB);

        [DllImport("user32.dll")]
        private static extern uint GetDpiFromDpiAwarenessContext(IntPtr value);

        [DllImport("user32.dll")]
        private static extern int GetAwarenessFromDpiAwarenessContext(IntPtr value);

        [DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern uint GetDpiForSystem();

        [DllImport("user32.dll")]
        private static extern int SetThreadDpiHostingBehavior(int value);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);

        [DllImport("shcore.dll")]
        private static extern int GetDpiForMonitor(IntPtr hmonitor, int dpiType, out uint dpiX, out uint dpiY);
    }
}
