using System;
using System.Drawing;
using com.daltedor.common;
using Daltedor.Native;
using Microsoft.Win32;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // Theme sync with Outlook (J31): a theme the user picks in Office is written to Office's Common key and told to every
    // top-level window (WM_MSO_BROADCASTCHANGE); the add-in's theme manager reads it again and the sidebar control of
    // Outlook's main window sends it to its sidebar window's listener (SETTHEME), which paints that window in the
    // theme's colour. Put back, the window takes the colour of the profile's theme (unset in Office: the add-in's panel
    // behind it has it).
    public class ThemeSyncTests
    {
        [Fact]
        public void TheSidebarWindowTakesTheColourOfTheThemePickedInOffice()
        {
            var view = EmbeddedEngine.View();
            var panel = Outlook.Run(() => ((Daltedor.Harmony.IWidgetHost)Outlook.AddIn.GetOutlookWindow(Outlook.Explorer))
                .GetWidget(Outlook.Module).Control.BackColor);
            var common = @"Software\Microsoft\Office\" + Outlook.AddIn.MajorVersion + @"\Common";
            var theme = Outlook.AddIn.ThemeManager.Theme;
            Func<Color> background = () =>
            {
                org.eclipse.swt.graphics.RGB rgb = null;
                JUIUtil.syncExec(new StandaloneSidebar.Runner(() => rgb = view.getSite().getShell().getBackground().getRGB()));
                return Color.FromArgb(rgb.red, rgb.green, rgb.blue);
            };
            var kept = new Programs.KeptKey(common, "Theme");
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(common, true)) key.SetValue("Theme", 3);
                OfficeThemeChanged("Black");
                Programs.Wait.Until(() => background() == Color.FromArgb(133, 133, 133));
            }
            finally
            {
                kept.Dispose();
                OfficeThemeChanged(theme);
            }
            Programs.Wait.Until(() => background() == panel);
        }

        private static void OfficeThemeChanged(string theme)
        {
            var message = (WindowsMessages)Win32.RegisterWindowMessage("WM_MSO_BROADCASTCHANGE");
            Win32.EnumWindows((window, _) => { Win32.PostMessage(window, message, IntPtr.Zero, IntPtr.Zero); return true; });
            Programs.Wait.Until(() => Outlook.Run(() => Outlook.AddIn.ThemeManager.Theme) == theme);
        }
    }
}
