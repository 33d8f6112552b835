using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;

namespace com.daltedor.utils.ui
{
    /// <summary>
    /// Colours of the host application's theme, and dark skinning of the dialogs a UI thread
    /// opens. Dark mode is the Office "UI Theme" Black, or "use system setting" while Windows
    /// apps are dark; it is read once and again on RefreshTheme. Init hooks the calling thread so
    /// each dialog it opens (file pickers, message boxes) is painted dark while IsDarkDialogMode
    /// holds; SetCurrentDialogAsSystem(true) keeps the system look for the thread's dialogs until
    /// it is set back.
    /// </summary>
    public static class ThemeUtils
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string OfficeCommonKey = @"Software\Microsoft\Office\16.0\Common";
        private const string OfficeThemeValue = "UI Theme";
        private const int OfficeThemeBlack = 4;
        private const int OfficeThemeSystem = 6;
        private const string PersonalizeKey = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
        private const uint WM_INITDIALOG = 0x0110;

        private static readonly Color DarkBgColor = Color.FromArgb(32, 32, 32);
        private static readonly Color DarkFgColor = Color.FromArgb(222, 222, 222);
        private static readonly Color DarkGrayedColor = Color.FromArgb(128, 128, 128);

        private static bool? _darkMode;

        [ThreadStatic] private static bool _systemDialog;
        [ThreadStatic] private static IntPtr _hook;
        /// <summary>
        /// The skins of each dialog, kept until the dialog goes away: their procedures are only
        /// pointed at from native code.
        /// </summary>
        [ThreadStatic] private static Dictionary<IntPtr, List<object>> _skins;
        private static readonly User32.HookProc HookProcedure = CallWndProcRet;

        public static bool IsHighContrast()
        {
            return SystemInformation.HighContrast;
        }

        public static bool IsSystemDarkMode()
        {
            return ReadDword(PersonalizeKey, "AppsUseLightTheme", 1) == 0;
        }

        public static bool IsDarkMode()
        {
            if (_darkMode == null)
                _darkMode = ReadDarkMode();
            return _darkMode.Value;
        }

        /// <summary>
        /// Reads the theme again; true when dark mode changed since it was last read.
        /// </summary>
        public static bool RefreshTheme()
        {
            bool dark = ReadDarkMode();
            bool changed = _darkMode.HasValue && _darkMode.Value != dark;
            _darkMode = dark;
            return changed;
        }

        public static bool IsDarkDialogMode()
        {
            return !_systemDialog && !IsHighContrast() && IsDarkMode();
        }

        public static void SetCurrentDialogAsSystem(bool set)
        {
            _systemDialog = set;
        }

        public static Color GetAppBgColor()
        {
            return IsHighContrast() ? SystemColors.Window : IsDarkMode() ? DarkBgColor : Color.White;
        }

        public static Color GetAppFgColor()
        {
            return IsHighContrast() ? SystemColors.WindowText : IsDarkMode() ? DarkFgColor : SystemColors.ControlText;
        }

        public static Color GetGrayedColor()
        {
            return !IsHighContrast() && IsDarkMode() ? DarkGrayedColor : SystemColors.GrayText;
        }

        public static void Init()
        {
            if (_hook == IntPtr.Zero)
            {
                _skins = new Dictionary<IntPtr, List<object>>();
                _hook = User32.SetWindowsHookEx(HookType.WH_CALLWNDPROCRET, HookProcedure, IntPtr.Zero, AppDomain.GetCurrentThreadId());
            }
        }

        public static void Finit()
        {
            if (_hook != IntPtr.Zero)
            {
                User32.UnhookWindowsHookEx(_hook);
                _hook = IntPtr.Zero;
            }
        }

        private static bool ReadDarkMode()
        {
            int theme = ReadDword(OfficeCommonKey, OfficeThemeValue, -1);
            return theme == OfficeThemeBlack || (theme == OfficeThemeSystem && IsSystemDarkMode());
        }

        private static int ReadDword(string path, string name, int defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                object value = key == null ? null : key.GetValue(name);
                return value is int ? (int)value : defaultValue;
            }
        }

        private static IntPtr CallWndProcRet(int code, IntPtr wParam, IntPtr lParam)
        {
            if (code >= 0)
            {
                try
                {
                    CWPRETSTRUCT msg = (CWPRETSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPRETSTRUCT));
                    if (msg.message == WM_INITDIALOG && IsDarkDialogMode())
                        _skins[msg.hWnd] = SkinDialog(msg.hWnd);
                    else if (msg.message == (uint)WinMessage.WM_NCDESTROY)
                        _skins.Remove(msg.hWnd);
                }
                catch (Exception e)
                {
                    Log.Warn("Failed skinning a dialog", e);
                }
            }
            return User32.CallNextHookEx(_hook, code, wParam, lParam);
        }

        /// <summary>
        /// Dark title bar and background, dark controls, and light text in toolbars and list
        /// headers.
        /// </summary>
        private static List<object> SkinDialog(IntPtr dialog)
        {
            int on = 1;
            DwmSetWindowAttribute(dialog, (int)DwmWindowAttributes.DWMWA_USE_IMMERSIVE_DARK_MODE, ref on, sizeof(int));
            List<object> skins = new List<object> { new DialogPainter(dialog) };
            User32.EnumChildWindows(dialog, (child, lParam) =>
            {
                StringBuilder className = new StringBuilder(256);
                User32.GetClassName(child, className, className.Capacity);
                if (className.ToString() == "ToolbarWindow32")
                    skins.Add(new ToolbarCustomDraw(child));
                else if (className.ToString() == "SysHeader32")
                    skins.Add(new HeaderCustomDraw(child, DarkFgColor, DarkBgColor));
                SetWindowTheme(child, "DarkMode_Explorer", null);
                return true;
            }, IntPtr.Zero);
            return skins;
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hWnd, int attribute, ref int value, int size);

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        private static extern int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList);
    }
}
