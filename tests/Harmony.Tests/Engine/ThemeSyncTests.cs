using System;
using com.daltedor.common;
using Daltedor.Harmony.SpinMoudle;
using org.eclipse.swt.graphics;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // Theme sync with Outlook (J31): the add-in sends Outlook's theme name and the Outlook 2007 flag (MSGWrapper.SetTheme)
    // to a sidebar window's listener; the window then paints with that theme's background. Afterwards the window gets
    // Outlook's own theme again, as the module sent it when the engine became available.
    public class ThemeSyncTests
    {
        private sealed class Nothing : java.lang.Object, java.lang.Runnable
        {
            public void run() { }
        }

        // The engine applies it on its UI thread.
        private static void setTheme(string theme, bool outlook2007, IntPtr window)
        {
            MSGWrapper.SetTheme(theme, outlook2007, window);
            JUIUtil.syncExec(new Nothing());
        }

        private static RGB background()
        {
            RGB rgb = null;
            org.eclipse.swt.widgets.Shell shell = EmbeddedEngine.View().getViewSite().getPage().getWorkbenchWindow().getShell();
            JUIUtil.syncExec(new StandaloneSidebar.Runner(() => rgb = shell.getBackground().getRGB()));
            return rgb;
        }

        [Fact]
        public void OutlooksThemeBecomesTheWindowsBackground_Outlook2007WithItsOwnColours()
        {
            IntPtr window = EmbeddedEngine.Window();
            try
            {
                setTheme("Black", false, window);
                Assert.Same(Theme.Black, JUIUtil.EMBEDDED_WINDOW_THEME);
                Assert.Equal(new RGB(133, 133, 133), background());

                setTheme("Blue", true, window);
                Assert.True(JUIUtil.OUTLOOK_2007);
                Assert.Equal(new RGB(227, 239, 255), background());
                // The same theme again changes nothing.
                setTheme("Blue", false, window);
                Assert.True(JUIUtil.OUTLOOK_2007);
            }
            finally
            {
                // Outlook's own theme again, after another one (the same theme twice changes nothing).
                setTheme(Outlook.AddIn.ThemeManager.Theme == "Black" ? "Blue" : "Black", Outlook.AddIn.IsO2K7, window);
                setTheme(Outlook.AddIn.ThemeManager.Theme, Outlook.AddIn.IsO2K7, window);
            }
        }
    }
}
