using com.daltedor.common;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // Theme sync with Outlook (J31): once the engine is available the module sends it Outlook's theme as the add-in's
    // ThemeManager reads it (MSGWrapper.SetTheme; Office's Common\Theme, which the test profile leaves unset: Unknown).
    // It goes to the engine's main listener, which has no sidebar window, so no window's background changes
    // (ThemeChangedOperation2 paints only the window whose listener it came to).
    public class ThemeSyncTests
    {
        [Fact]
        public void OutlooksThemeReachesTheEngineOnceItIsAvailable()
        {
            EmbeddedEngine.Start();
            Programs.Wait.Until(() => JUIUtil.EMBEDDED_WINDOW_THEME != null);

            Assert.Same(Theme.valueOf(Outlook.AddIn.ThemeManager.Theme), JUIUtil.EMBEDDED_WINDOW_THEME);
        }
    }
}
