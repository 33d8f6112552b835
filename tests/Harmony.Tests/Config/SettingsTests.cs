using System;
using com.daltedor.configurations;
using com.daltedor.settings;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.Config
{
    /// <summary>
    /// Registry-backed settings (HKCU, under a scratch key) and the configuration rules the jobs
    /// read through them.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly string _root = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");
        private readonly RegistrySettings _user;
        private readonly RegistrySettings _provisioned;
        private readonly MergedSettings _merged;

        private readonly IDisposable _outer = KeepSharedProvider();

        public SettingsTests()
        {
            _user = new RegistrySettings(Registry.CurrentUser, _root + @"\User");
            _provisioned = new RegistrySettings(Registry.CurrentUser, _root + @"\Machine");
            _merged = new MergedSettings(_user, _provisioned);
            BaseConfigurationElement.InitializeSettingsProvider(_merged, true);
        }

        public void Dispose()
        {
            _outer.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        /// <summary>
        /// The shared provider and edition in force now (the add-in's, once it has started), put back when disposed:
        /// taken by a test before it swaps them.
        /// </summary>
        internal static IDisposable KeepSharedProvider() => new Restore(BaseConfigurationElement.MainProvider, TestConfig.New("edition", null).Enterprise);

        private sealed class Restore : IDisposable
        {
            private readonly ISettingsProvider _provider;
            private readonly bool _enterprise;
            public Restore(ISettingsProvider provider, bool enterprise) { _provider = provider; _enterprise = enterprise; }
            public void Dispose() => BaseConfigurationElement.InitializeSettingsProvider(_provider, _enterprise);
        }

        /// <summary>Makes fresh elements, so no cache survives from another test.</summary>
        private class TestConfig : BaseConfigurationElement<TestConfig>
        {
            public static TestConfig New(string key, string defVal) { return Create(key, defVal); }
            public bool Enterprise => IsEnterpise();
        }

        [Fact]
        public void StoredValuesAreTrimmed_EmptyValueRemovesTheKey_EmptySortOrderIsKept()
        {
            _user.setValue(@"A\B", "  v  ");
            Assert.Equal("v", _user.getValue(@"A\B"));

            _user.setValue(@"A\B", "");
            Assert.Null(_user.getValue(@"A\B"));
            Assert.False(_user.exists(@"A\B"));

            Assert.Null(_user.getSortOrder("List"));
            _user.setSortOrder("List", new string[0]);
            Assert.Empty(_user.getSortOrder("List"));
        }

        [Fact]
        public void ReadOnlySettingRefusesChangesUnlessForced()
        {
            _user.setValue("K", "1");
            _user.setReadOnly("K");

            Assert.Throws<InvalidOperationException>(() => _user.setValue("K", "2"));
            Assert.Throws<InvalidOperationException>(() => _user.deleteValue("K", false));
            Assert.Equal("1", _user.getValue("K"));

            _user.deleteValue("K", true);
            Assert.False(_user.exists("K"));
        }

        [Fact]
        public void UserValueWinsOverProvisioned_UnlessProvisionedIsLocked()
        {
            var mode = TestConfig.New("Mode", "default");
            Assert.Equal("default", mode.getValue());

            _provisioned.setValue("Mode", "provisioned");
            Assert.Equal("provisioned", mode.getValue());

            mode.setValue("mine");
            Assert.Equal("mine", mode.getValue());
            Assert.Equal("provisioned", mode.getProvisionedValue());

            _provisioned.setReadOnly("Mode");
            Assert.True(mode.isReadOnly());
            Assert.Equal("provisioned", mode.getValue());
            Assert.Throws<InvalidOperationException>(() => mode.setValue("again"));
        }

        [Fact]
        public void DeletingAProvisionedEntryHidesItForTheUserOnly()
        {
            _provisioned.setValue(@"Sites\A", "http://a");
            _user.setValue(@"Sites\B", "http://b");

            _merged.deleteValue(@"Sites\A", false);
            _merged.deleteValue(@"Sites\B", false);

            Assert.True(_merged.isDeleted(@"Sites\A"));
            Assert.Null(_merged.getValue(@"Sites\A"));
            Assert.Equal("http://a", _merged.getProvisionedValue(@"Sites\A"));
            Assert.False(_merged.exists(@"Sites\B"));
        }

        [Fact]
        public void OverrideWinsAndLocks_ClearedValueFallsBackToDefault()
        {
            var item = TestConfig.New("Item", "default").Cache();
            item.setValue("stored");
            Assert.Equal("stored", item.getValue());

            item.setValue("");
            Assert.Equal("default", item.getValue());

            item.setOverride("forced");
            Assert.Equal("forced", item.getValue());
            Assert.True(item.isReadOnly());
        }

        [Fact]
        public void ChangeEventFiresOnlyWhenTheValueChanges()
        {
            var item = TestConfig.New("Watched", "same");
            int fired = 0;
            BaseConfigurationElement<TestConfig>.ElementChanged handler = e => { if (e == item) fired++; };
            TestConfig.Change += handler;
            try
            {
                item.setValue("same");
                item.setValue("other");
                item.setValue("other");
            }
            finally
            {
                TestConfig.Change -= handler;
            }
            Assert.Equal(1, fired);
        }

        [Fact]
        public void EmailSettingsFallBackWhenUnsetOrUnreadable()
        {
            var email = new EmailConfiguration(_merged);
            Assert.True(email.AllowSavingDraftMails);
            Assert.Equal(EmailConfiguration.SaveOnSendNever, email.PromptToSaveEmailOnSend);
            Assert.Same(PromptAboutReplaceAttsOptions.Always, email.PromptAboutReplaceAtts);

            _user.setValue("AllowSavingDraftMails", "junk");
            _user.setValue("PromptToSaveEmailOnSend", "Always");
            _user.setValue("PromptToReplaceAttachmentsWithLinks", "false");
            Assert.True(email.AllowSavingDraftMails);
            Assert.Equal(EmailConfiguration.SaveOnSendAlways, email.PromptToSaveEmailOnSend);
            Assert.Same(PromptAboutReplaceAttsOptions.Never, email.PromptAboutReplaceAtts);

            _user.setValue("UploadRestrictedItems", "true");
            Assert.False(email.UploadRestrictedItems);
            _provisioned.setValue("UploadRestrictedItems", "true");
            Assert.True(email.UploadRestrictedItems);
        }

        [Fact]
        public void RememberFlagsGateTheStoredEmailChoices()
        {
            var email = new EmailConfiguration(_merged);
            email.DeleteOnSave = true;
            Assert.True(email.DeleteOnSave);
            _provisioned.setValue(@"DeleteOnSave\Remember", "false");
            Assert.False(email.DeleteOnSave);

            email.AddNewVersion = false;
            Assert.False(email.AddNewVersion);
            _provisioned.setValue(@"AddNewVersion\Remember", "false");
            email.AddNewVersion = true;
            Assert.False(email.AddNewVersion);
        }

        [Fact]
        public void UsageCountersAddUp_VisibilityCountsOnce_ClearAllResets()
        {
            UsageConfiguration.ClearAll();
            UsageConfiguration.Increment(UsageInfo.DocumentUpload);
            UsageConfiguration.IncrementMultiple(UsageInfo.DocumentUpload, 2);
            UsageConfiguration.Increment(UsageInfo.ShowHarmonyVisiblility);
            UsageConfiguration.Increment(UsageInfo.ShowHarmonyVisiblility);

            Assert.Equal(3, UsageConfiguration.GetUsageConfig(UsageInfo.DocumentUpload).getLong());
            Assert.Equal(1, UsageConfiguration.GetUsageConfig(UsageInfo.ShowHarmonyVisiblility).getLong());
            Assert.Equal(3, UsageConfiguration.UsageCounterAbsolute.getLong());
            Assert.Contains("1:3", UsageConfiguration.GetColonDelimitedUsageData());

            UsageConfiguration.ClearAll();
            UsageConfiguration.Increment(UsageInfo.ShowHarmonyVisiblility);
            Assert.Equal(1, UsageConfiguration.GetUsageConfig(UsageInfo.ShowHarmonyVisiblility).getLong());
            Assert.Equal(0, UsageConfiguration.GetUsageConfig(UsageInfo.DocumentUpload).getLong());
        }
    }
}
