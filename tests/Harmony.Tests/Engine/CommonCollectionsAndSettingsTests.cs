using System;
using ca.beq.util.win32.registry;
using com.daltedor.common.collections;
using com.daltedor.common.settings;
using Xunit;

namespace Harmony.Tests.Engine
{
    // JColl grouping (items split by library) and the registry settings' rules (read-only keys, sort order).
    public class CommonCollectionsAndSettingsTests : IDisposable
    {
        private readonly string _root = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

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

        [Fact]
        public void ReadOnlySettingRefusesChangesUnlessForced()
        {
            var settings = new RegistrySettings(RootKey.HKEY_CURRENT_USER, _root);
            settings.setValue("Site", "https://h/sites/a");
            settings.setReadOnly("Site");
            Assert.True(settings.isReadOnly("Site"));
            Assert.Throws<java.lang.IllegalArgumentException>(() => settings.deleteValue("Site", false));
            Assert.Equal("https://h/sites/a", settings.getValue("Site"));
            settings.deleteValue("Site", true);
            Assert.False(settings.exists("Site"));
        }

        [Fact]
        public void SortOrderTellsNeverSetFromSetToNothing()
        {
            var settings = new RegistrySettings(RootKey.HKEY_CURRENT_USER, _root);
            settings.setValue("Views", "x");
            Assert.Null(settings.getSortOrder("Views"));
            settings.setSortOrder("Views", new string[0]);
            Assert.Empty(settings.getSortOrder("Views"));
            settings.setSortOrder("Views", new[] { "b", "a" });
            Assert.Equal(new[] { "b", "a" }, settings.getSortOrder("Views"));
        }
    }
}
