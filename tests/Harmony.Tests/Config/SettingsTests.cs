using System;
using System.Linq;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar;
using Harmony.Tests.AddIn;
using Harmony.Tests.Programs;
using Microsoft.Win32;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Config
{
    /// <summary>
    /// The settings the add-in's start makes (its ConfigurationProvider, see Outlook): the user's, under HKCU
    /// Software\Daltedor\Prefs, over the provisioned ones an administrator puts under HKLM Software\Daltedor\Prefs (read
    /// in an enterprise installation, as the test profile is). What a test writes on either side is put back.
    /// </summary>
    public class SettingsTests
    {
        private const string Prefs = @"Software\Daltedor\Prefs";

        private static Daltedor.Harmony.Preferences.IConfigurationProvider Started
        {
            get { Outlook.Start(); return Outlook.AddIn.ConfigurationProvider; }
        }

        private static ISettingsProvider Settings => Started.Settings;

        // The user's and the provisioned entries of these settings (their value and lock), put back when disposed.
        private static IDisposable Kept(params string[] keys) => new All(keys.SelectMany(key => new[]
        {
            new KeptKey(Registry.CurrentUser, Prefs + "\\" + key, "", "force"), new KeptKey(Registry.LocalMachine, Prefs + "\\" + key, "", "force")
        }).ToArray());

        private sealed class All : IDisposable
        {
            private readonly IDisposable[] _kept;
            public All(IDisposable[] kept) { _kept = kept; }
            public void Dispose() { foreach (var kept in _kept.AsEnumerable().Reverse()) kept.Dispose(); }
        }

        // An administrator's value for the setting, locked or not.
        private static void Provision(string key, string value, bool locked)
        {
            using (var provisioned = Registry.LocalMachine.CreateSubKey(Prefs + "\\" + key))
            {
                provisioned.SetValue("", value);
                if (locked) provisioned.SetValue("force", 1);
            }
        }

        /// <summary>
        /// The shared provider in force now (the add-in's, once it has started) and the profile's edition, put back when
        /// disposed: taken around a start that makes a provider of its own (the profile's preparation, an add-in connected
        /// by a test).
        /// </summary>
        internal static IDisposable KeepSharedProvider() => new Restore(BaseConfigurationElement.MainProvider, Daltedor.Harmony.Config.HarmonyConfig.IsEnterprise);

        private sealed class Restore : IDisposable
        {
            private readonly ISettingsProvider _provider;
            private readonly bool _enterprise;
            public Restore(ISettingsProvider provider, bool enterprise) { _provider = provider; _enterprise = enterprise; }
            public void Dispose() => BaseConfigurationElement.InitializeSettingsProvider(_provider, _enterprise);
        }

        // The preferences dialog opened from the ribbon: what its Advanced tab shows for dragging files instead of links
        // (checked, enabled), then the box set to each choice given and Apply pressed.
        private static Tuple<bool, bool> DragFilesChoice(params bool[] applied)
        {
            Tuple<bool, bool> shown = null;
            PreferencesTests.InTheDialog(find => shown = Outlook.Run(() =>
            {
                var box = (System.Windows.Forms.CheckBox)find("chkBxDnD");
                var seen = Tuple.Create(box.Checked, box.Enabled);
                PreferencesTests.OpenTabOf(box);
                foreach (bool choice in applied)
                {
                    box.Checked = choice;
                    ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick();
                }
                return seen;
            }));
            return shown;
        }

        // (Apply also stores the save-on-send choice shown.)
        private static readonly string[] DragFiles = { "DragFilesInsteadOfLinks", "PromptToSaveEmailOnSend", @"PromptToSaveEmailOnSend\ButtonState" };

        [Fact]
        public void TheProvisionedValueIsShownUntilTheUserStoresTheirOwn_ALockedOneIsShownAndTheUserCannotChangeIt()
        {
            using (Kept(DragFiles))
            {
                var dragFiles = DNDConfiguration.DragFilesInsteadOfLinks;
                Settings.setValue("DragFilesInsteadOfLinks", null);
                Provision("DragFilesInsteadOfLinks", "true", locked: false);
                // Shown; the user unticks it and applies: stored on the user's side only, and wins there.
                Assert.Equal(Tuple.Create(true, true), DragFilesChoice(false));
                Assert.Equal("False", Registry.GetValue(@"HKEY_CURRENT_USER\" + Prefs + @"\DragFilesInsteadOfLinks", "", null));
                Assert.Equal("true", Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + Prefs + @"\DragFilesInsteadOfLinks", "", null));
                Assert.Equal(Tuple.Create(false, true), DragFilesChoice());

                Provision("DragFilesInsteadOfLinks", "true", locked: true);
                Assert.Equal(Tuple.Create(true, false), DragFilesChoice());
                Assert.Throws<InvalidOperationException>(() => dragFiles.setValue(false));
            }
        }

        // A change the user applies in the preferences is reported to analytics (the add-in's settings tracker), once a
        // change.
        [Fact]
        public void AnAppliedChangeOfASettingIsReportedOnce()
        {
            Outlook.WaitForEngine();
            string address = Mixpanel.MixpanelClient.ServerUrl;
            using (Kept(DragFiles))
            using (var server = new Mixpanel.MixpanelServer())
            {
                Settings.setValue("DragFilesInsteadOfLinks", null);
                Mixpanel.MixpanelClient.ServerUrl = server.Url;
                try
                {
                    DragFilesChoice(true, false);
                    Func<string[]> changes = () => server.Received.Where(e => e.Contains("\"event\":\"SettingsChange\"") && e.Contains("DragFilesInsteadOfLinks")).ToArray();
                    for (int i = 0; i < 100 && changes().Length < 2; i++)
                        Thread.Sleep(50);
                    Assert.Collection(changes(), e => Assert.Contains("\"DragFilesInsteadOfLinks\":\"True\"", e), e => Assert.Contains("\"DragFilesInsteadOfLinks\":\"False\"", e));
                }
                finally
                {
                    Mixpanel.MixpanelClient.ServerUrl = address;
                }
            }
        }

        // The user's store: values are trimmed, an empty value removes its key, a sort order set to nothing is kept apart
        // from none, and a key the user's side locks refuses changes unless forced.
        [Fact]
        public void StoredValuesAreTrimmed_EmptyValueRemovesTheKey_EmptySortOrderIsKept_ALockedKeyRefusesChangesUnlessForced()
        {
            string scratch = "HarmonyTests" + Guid.NewGuid().ToString("N");
            using (new KeptKey(Registry.CurrentUser, Prefs + "\\" + scratch))
            {
                var settings = Settings;
                settings.setValue(scratch + @"\A", "  v  ");
                Assert.Equal("v", settings.getValue(scratch + @"\A"));
                settings.setValue(scratch + @"\A", "");
                Assert.Null(settings.getValue(scratch + @"\A"));
                Assert.False(settings.exists(scratch + @"\A"));

                settings.setValue(scratch, "x");
                Assert.Null(settings.getSortOrder(scratch));
                settings.setSortOrder(scratch, new string[0]);
                Assert.Empty(settings.getSortOrder(scratch));

                settings.setValue(scratch + @"\K", "1");
                settings.setReadOnly(scratch + @"\K");
                Assert.Throws<InvalidOperationException>(() => settings.setValue(scratch + @"\K", "2"));
                Assert.Throws<InvalidOperationException>(() => settings.deleteValue(scratch + @"\K", false));
                Assert.Equal("1", settings.getValue(scratch + @"\K"));
                settings.deleteValue(scratch + @"\K", true);
                Assert.False(settings.exists(scratch + @"\K"));
            }
        }

        [Fact]
        public void DeletingAProvisionedEntryHidesItForTheUserOnly()
        {
            string scratch = "HarmonyTests" + Guid.NewGuid().ToString("N");
            using (new KeptKey(Registry.CurrentUser, Prefs + "\\" + scratch))
            using (new KeptKey(Registry.LocalMachine, Prefs + "\\" + scratch))
            {
                var settings = (IMergedSettingsProvider)Settings;
                Provision(scratch + @"\A", "http://a", locked: false);
                settings.setValue(scratch + @"\B", "http://b");

                settings.deleteValue(scratch + @"\A", false);
                settings.deleteValue(scratch + @"\B", false);

                Assert.True(settings.isDeleted(scratch + @"\A"));
                Assert.Null(settings.getValue(scratch + @"\A"));
                Assert.Equal("http://a", settings.getProvisionedValue(scratch + @"\A"));
                Assert.False(settings.exists(scratch + @"\B"));
            }
        }

        [Fact]
        public void EmailSettingsFallBackWhenUnsetOrUnreadable_RestrictedItemsAreUploadedOnlyWhenProvisioned()
        {
            using (Kept("AllowSavingDraftMails", "PromptToSaveEmailOnSend", "PromptToReplaceAttachmentsWithLinks", "UploadRestrictedItems"))
            {
                var email = Started.EmailConfiguration;
                foreach (var key in new[] { "AllowSavingDraftMails", "PromptToSaveEmailOnSend", "PromptToReplaceAttachmentsWithLinks", "UploadRestrictedItems" })
                    Settings.setValue(key, null);
                Assert.True(email.AllowSavingDraftMails);
                Assert.Equal(EmailConfiguration.SaveOnSendNever, email.PromptToSaveEmailOnSend);
                Assert.Same(PromptAboutReplaceAttsOptions.Always, email.PromptAboutReplaceAtts);

                Settings.setValue("AllowSavingDraftMails", "junk");
                Settings.setValue("PromptToSaveEmailOnSend", "Always");
                Settings.setValue("PromptToReplaceAttachmentsWithLinks", "false");
                Assert.True(email.AllowSavingDraftMails);
                Assert.Equal(EmailConfiguration.SaveOnSendAlways, email.PromptToSaveEmailOnSend);
                Assert.Same(PromptAboutReplaceAttsOptions.Never, email.PromptAboutReplaceAtts);

                Settings.setValue("UploadRestrictedItems", "true");
                Assert.False(email.UploadRestrictedItems);
                Provision("UploadRestrictedItems", "true", locked: false);
                Assert.True(email.UploadRestrictedItems);
            }
        }

        [Fact]
        public void RememberFlagsGateTheStoredEmailChoices()
        {
            using (Kept("DeleteOnSave", "AddNewVersion", @"DeleteOnSave\Remember", @"AddNewVersion\Remember"))
            {
                var email = Started.EmailConfiguration;
                email.DeleteOnSave = true;
                Provision(@"DeleteOnSave\Remember", "false", locked: false);
                Assert.False(email.DeleteOnSave);

                email.AddNewVersion = false;
                Provision(@"AddNewVersion\Remember", "false", locked: false);
                email.AddNewVersion = true;
                Assert.False(email.AddNewVersion);
            }
        }

        // The usage counters (under the user's Prefs\Usage, read by the module's usage report, which clears them once a
        // report is accepted; the status service here accepts none, so nothing clears them). The user copies a.docx's link
        // twice from Copy in its context menu in the sidebar of Outlook's main window: that counter goes up by two. Outlook
        // asks twice whether the ribbon's Show button is visible: its visibility counts once in the add-in's life (so once
        // an earlier ask in this process has counted, it stays). (Earlier tests' jobs may still count meanwhile: only the
        // counters these jobs raise, against their values before.)
        [Fact]
        public void UsageCounters_EachCopyOfALinkCounts_ShowButtonsVisibilityCountsOnce()
        {
            Engine.EmbeddedEngine.Start();
            Action clipboardBack = Engine.LinksTests.KeptClipboard();
            // (each counter is a value named by its position, the absolute counter's 999 the last)
            using (new KeptKey(Prefs + @"\Usage", Enumerable.Range(0, 1000).Select(i => i.ToString()).ToArray()))
            {
                try
                {
                    Engine.BrowsedSite.Open("/Docs", true);
                    TreeItem row = Engine.EmbeddedEngine.ListedRow("a.docx");
                    Func<UsageInfo, long> count = info => UsageConfiguration.GetUsageConfig(info).getLong();
                    long copies = count(UsageInfo.CopyLink), shown = count(UsageInfo.ShowHarmonyVisiblility);
                    for (int i = 0; i < 2; i++)
                        Engine.EmbeddedEngine.ChooseCopy(row, SideBarMessages.CopyLink);
                    Assert.Equal(copies + 2, count(UsageInfo.CopyLink));

                    for (int i = 0; i < 2; i++)
                        Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Visible(new Engine.WebTabsTests.RibbonControl("ShowHarmony", Outlook.Explorer))));
                    Assert.Equal(Math.Max(shown, 1), count(UsageInfo.ShowHarmonyVisiblility));
                }
                finally
                {
                    clipboardBack();
                    Engine.SitesTests.removeAllSites();
                }
            }
        }
    }
}
