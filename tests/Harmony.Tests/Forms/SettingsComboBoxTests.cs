using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Windows.Forms;
using Xunit;

namespace Harmony.Tests.Forms
{
    public class SettingsComboBoxTests
    {
        private class StoredSetting : ISettingsEnum
        {
            public string Value;
            public bool isReadOnly() { return false; }
            public string getValue() { return Value; }
            public void setValue(string value) { Value = value; }
        }

        [Fact]
        public void ComboBoxWritesOnlyAChoiceThatDiffersFromStoredOrDefault()
        {
            var setting = new StoredSetting();
            using (var combo = new SettingsComboBox<OpenDocumentsMode> { Default = OpenDocumentsMode.Desktop, Setting = setting })
            {
                Assert.Equal(1, combo.SelectedIndex);
                Assert.False(combo.OnApply());
                Assert.Null(setting.Value);

                combo.SelectedIndex = 0;
                Assert.True(combo.OnApply());
                Assert.Equal("Browser", setting.Value);
            }
        }
    }
}
