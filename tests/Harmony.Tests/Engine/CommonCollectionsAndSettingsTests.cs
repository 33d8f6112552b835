using System;
using com.daltedor.common.collections;
using Xunit;

namespace Harmony.Tests.Engine
{
    // JColl grouping (items split by library) and the engine's registry settings' rules (read-only keys, sort order).
    public class CommonCollectionsAndSettingsTests
    {
        private class FirstLetter : java.lang.Object, Transformer
        {
            public object transform(object item) => ((string)item).Length == 0 ? null : ((string)item).Substring(0, 1);
        }

        [Fact]
        public void SplitGroupsByKeyAndRejectsItemsWithoutOne()
        {
            MultiMap groups = JColl.split(new object[] { "apple", "avocado", "banana" }, new FirstLetter());
            Assert.Equal(2, groups.size());
            Assert.Equal(2, groups.size("a"));
            Assert.True(groups.containsValue("b", "banana"));
            Assert.Throws<java.lang.IllegalArgumentException>(() => JColl.split(new object[] { "apple", "" }, new FirstLetter()));
            Assert.Equal(1, JColl.split(new object[] { "apple", "" }, false, new FirstLetter()).size());
        }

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
