using System;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The engine's registry settings' rules (read-only keys, sort order).
    public class CommonCollectionsAndSettingsTests
    {
        // The engine's user settings (its start gives the common plug-in a provider: the user's, under HKCU
        // Software\Daltedor\Prefs, over the provisioned ones): a key locked there refuses deletion unless forced; a sort
        // order set to nothing is told from none.
        [Fact]
        public void LockedSettingRefusesDeletionUnlessForced_SortOrderTellsNeverSetFromSetToNothing()
        {
            EmbeddedEngine.Start();
            var settings = com.daltedor.common.Activator.getSettingsProvider();
            string scratch = "HarmonyTests" + Guid.NewGuid().ToString("N");
            using (new Harmony.Tests.Programs.KeptKey(@"Software\Daltedor\Prefs\" + scratch))
            {
                settings.setValue(scratch + @"\Site", "https://h/sites/a");
                settings.setReadOnly(scratch + @"\Site");
                Assert.True(settings.isReadOnly(scratch + @"\Site"));
                Assert.Throws<java.lang.IllegalArgumentException>(() => settings.deleteValue(scratch + @"\Site", false));
                Assert.Equal("https://h/sites/a", settings.getValue(scratch + @"\Site"));
                settings.deleteValue(scratch + @"\Site", true);
                Assert.False(settings.exists(scratch + @"\Site"));

                var user = ((com.daltedor.settings.IMergedSettingsProvider)settings).getUserProvider();
                user.setValue(scratch + @"\Views", "x");
                Assert.Null(user.getSortOrder(scratch + @"\Views"));
                user.setSortOrder(scratch + @"\Views", new string[0]);
                Assert.Empty(user.getSortOrder(scratch + @"\Views"));
                user.setSortOrder(scratch + @"\Views", new[] { "b", "a" });
                Assert.Equal(new[] { "b", "a" }, user.getSortOrder(scratch + @"\Views"));
            }
        }
    }
}
