/*
 * Tracks the Office colour theme for the installed Office version and announces changes. The
 * constructor reads the current theme from the per-user Office Common registry key, then creates a
 * hidden window. When that window receives the Office broadcast message or either of two fixed
 * system messages, the theme is re-read and ThemeChanged is raised. Disposing releases the hidden
 * window, so no further messages reach this instance.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Daltedor.Native;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace Daltedor.Harmony.Utils
{
    public class ThemeManager : DisposableBase, IThemeManager
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly string[] Themes = { "Unknown", "Blue", "Silver", "Black", "White" };
        private readonly ThemeChangeHiddenWindow _themeChangeHiddenWindow;
        private readonly string _themeKeyName;
        private readonly IOfficeVersion _officeVersion;

         public ThemeManager(IOfficeVersion officeVersion)
        {
            Log.DebugFormat("Creating Theme Manager for version {0}", officeVersion);
            _officeVersion = officeVersion;
            _themeKeyName = string.Format(@"Software\Microsoft\Office\{0}\Common", officeVersion);
            // Refresh runs before the window is created, so Theme is set before any change message
            // can arrive.
            Refresh();
            _themeChangeHiddenWindow = new ThemeChangeHiddenWindow(this);
        }

        /// <summary>
        /// returns: 'Unknown', 'Blue', 'Silver', 'Black' or 'White'
        /// </summary>
        public string Theme { get; private set; }

        /// <summary>
        /// returns: true if office version is Office 2007, false otherwise.
        /// </summary>
        public bool IsO2K7 { get { return OfficeType == OfficeVersionEnum.Office2007; } }

        /// <summary>
        /// returns: the type of the office version.
        /// </summary>
        public OfficeVersionEnum OfficeType{ get { return _officeVersion.OfficeType; } }

        public event EventHandler ThemeChanged;

        private void Refresh()
        {
            Log.Debug("Refreshing theme");
            // Office 2013 is always reported as White without reading the registry.
            if (_officeVersion.OfficeType == OfficeVersionEnum.Office2013)
            {
                Theme = Themes[4];
            }
            else
            {
                int themeNumber = 0;
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_themeKeyName, false))
                {
                    if (null != key)
                        themeNumber = (int)key.GetValue("Theme", 0);
                }
                // The Theme value indexes Themes: 3 gives Black, while 7 is past the end and falls
                // back to Unknown; a missing key or value gives 0, which is also Unknown.
                Theme = Themes[themeNumber < Themes.Length ? themeNumber : 0];
                Log.DebugFormat("Theme is {0}", Theme);
            }
        }

        protected void OnThemeChangedMessage(EventArgs e)
        {
            // Re-reading first means handlers see the new Theme; the event fires on every matching
            // message, even when the value did not change.
            Refresh();
            if (ThemeChanged != null)
            {
                ThemeChanged(this, e);
            }
        }

        protected override void DisposeManaged()
        {
            if (_themeChangeHiddenWindow != null)
            {
                _themeChangeHiddenWindow.Dispose();
            }

            base.DisposeManaged();
            Log.Debug("Disposed");
        }

        private class ThemeChangeHiddenWindow : HiddenNativeWindow
        {
            readonly int WM_MSO_BROADCASTCHANGE = Win32.RegisterWindowMessage("WM_MSO_BROADCASTCHANGE");
            private readonly ThemeManager _themeManager;

            public ThemeChangeHiddenWindow(ThemeManager themeManager)
            {
                _themeManager = themeManager;
            }

            protected override void WndProc(ref Message m)
            {
                // Default processing always runs before the message is inspected.
                base.WndProc(ref m);

                if (m.Msg == WM_MSO_BROADCASTCHANGE || m.Msg == 0x031A || m.Msg == 0x0015)
                {
                    _themeManager.OnThemeChangedMessage(EventArgs.Empty);
                }
            }
        }
    }
}
