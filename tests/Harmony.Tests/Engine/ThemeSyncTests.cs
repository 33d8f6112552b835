using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.messaging;
using org.eclipse.swt.graphics;
using Xunit;
using MessageHandler = Daltedor.Native.MessageHandler;

namespace Harmony.Tests.Engine
{
    // Theme sync with Outlook (J31): the add-in sends SETTHEME (Outlook's theme name and the Outlook 2007 flag) to the
    // embedded engine's main listener, as MSGWrapper.SetTheme does; the sidebar then paints with that theme's background.
    public class ThemeSyncTests
    {
        private sealed class Nothing : java.lang.Object, java.lang.Runnable
        {
            public void run() { }
        }

        public ThemeSyncTests()
        {
            EmbeddedEngine.Start();
            JUIUtil.EMBEDDED_WINDOW_THEME = null;
        }

        // MSGWrapper.SetTheme(theme, isO2K7, IntPtr.Zero); the engine applies it on its UI thread.
        private static void setTheme(string theme, bool outlook2007)
        {
            Assert.Equal("", EmbeddedEngine.Send("SETTHEME", MessageHandler.ToStringParams(new object[] { theme, outlook2007 })));
            JUIUtil.syncExec(new Nothing());
        }

        private static RGB background() => ThemeChangedOperation2.getSpinBackground().getRGB();

        [Fact]
        public void OutlooksThemeBecomesTheSidebarBackground()
        {
            setTheme("Black", false);

            Assert.Same(Theme.Black, JUIUtil.EMBEDDED_WINDOW_THEME);
            Assert.Equal(new RGB(133, 133, 133), background());
        }

        [Fact]
        public void Outlook2007GetsItsOwnColoursAndTheSameThemeAgainChangesNothing()
        {
            setTheme("Blue", true);
            Assert.True(JUIUtil.OUTLOOK_2007);
            Assert.Equal(new RGB(227, 239, 255), background());

            setTheme("Blue", false);
            Assert.True(JUIUtil.OUTLOOK_2007);
        }
    }
}
