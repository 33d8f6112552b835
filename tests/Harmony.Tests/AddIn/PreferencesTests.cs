using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.daltedor.configurations;
using Daltedor.Harmony.AddIn.Preferences;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A3 preferences dialog, opened from the ribbon's preferences button of the add-in's start (see Outlook), with the
    /// tabs the add-in and the SharePoint module give it; what the user chose on a tab is stored when the dialog's Apply
    /// button is pressed. The settings changed are put back.
    /// </summary>
    public class PreferencesTests
    {
        // The dialog opened from the ribbon; the user's work on it (on Outlook's thread, with the dialog's controls by
        // name), then Cancel.
        internal static void InTheDialog(Action<Func<string, System.Windows.Forms.Control>> work)
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Enabled(new Engine.WebTabsTests.RibbonControl("PreferencesLauncher", Outlook.Explorer))));
            Outlook.Post(() => Outlook.AddIn.Button_Action(new Engine.WebTabsTests.RibbonControl("PreferencesLauncher", Outlook.Explorer)));
            HarmonyPreferncesForm form = null;
            for (int i = 0; i < 200 && form == null; i++, Thread.Sleep(50))
                form = Outlook.Run(() => Application.OpenForms.OfType<HarmonyPreferncesForm>().SingleOrDefault());
            Assert.NotNull(form);
            Func<string, System.Windows.Forms.Control> find = name => form.Controls.Find(name, true).Single();
            try
            {
                work(find);
            }
            finally
            {
                Outlook.Run(() => ((Button)find("propertiesCancel")).PerformClick());
            }
        }

        // The user opens the tab that holds the control.
        internal static void OpenTabOf(System.Windows.Forms.Control control)
        {
            var tab = control.Parent;
            while (!(tab is TabPage)) tab = tab.Parent;
            ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
        }

        internal static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control parent) =>
            parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        // The save-message-on-send choice of the Advanced tab is stored with the send button state it implies.
        [Fact]
        public void ApplyStoresTheSaveOnSendChoiceAndTheButtonStateItImplies()
        {
            var email = Outlook.AddIn.ConfigurationProvider.EmailConfiguration;
            using (Outlook.Settings("PromptToSaveEmailOnSend", @"PromptToSaveEmailOnSend\ButtonState"))
                InTheDialog(find =>
                {
                    var choice = (ComboBox)Outlook.Run(() => find("cmbSaveOnSend"));
                    Outlook.Run(() => OpenTabOf(choice));
                    Action<string> apply = value => Outlook.Run(() =>
                    {
                        choice.SelectedItem = choice.Items.Cast<SaveOnSendValues>().Single(v => v.RegValue == value);
                        ((Button)find("propertiesApply")).PerformClick();
                    });

                    apply("always");
                    Assert.Equal("always", email.PromptToSaveEmailOnSend);
                    Assert.True(email.SaveOnSendButtonState);

                    apply("never");
                    Assert.Equal("never", email.PromptToSaveEmailOnSend);
                    Assert.False(email.SaveOnSendButtonState);
                });
        }

        // How documents open (the module's General tab): the default left as it is stores nothing; the other choice is
        // stored.
        [Fact]
        public void ApplyStoresHowDocumentsOpen_OnlyWhenItDiffersFromTheDefault()
        {
            string stored = SidebarConfiguration.OpenDocumentsMode.getSettingsValue();
            SidebarConfiguration.OpenDocumentsMode.setValue((string)null);
            try
            {
                InTheDialog(find =>
                {
                    var choice = Outlook.Run(() => All(find("propertiesApply").FindForm()).OfType<Daltedor.Windows.Forms.SettingsComboBox<OpenDocumentsMode>>().Single());
                    Outlook.Run(() => OpenTabOf(choice));
                    Assert.Equal(0, Outlook.Run(() => choice.SelectedIndex)); // Browser, the default
                    Outlook.Run(() => ((Button)find("propertiesApply")).PerformClick());
                    Assert.Null(SidebarConfiguration.OpenDocumentsMode.getValue());

                    Outlook.Run(() =>
                    {
                        choice.SelectedIndex = 1;
                        ((Button)find("propertiesApply")).PerformClick();
                    });
                    Assert.Equal("Desktop", SidebarConfiguration.OpenDocumentsMode.getValue());
                });
            }
            finally
            {
                SidebarConfiguration.OpenDocumentsMode.setValue(stored);
            }
        }

        // With the sites' stored sort order (ascending), the SharePoint page sorts the session it lists the sites from,
        // which Cancel ends: the dialog, opened there and cancelled twice (the engine's first session is number 0), leaves
        // the engine no session.
        [Fact]
        public void TheSitesPageSortsItsOwnSession_NoneIsLeftOnceCancelled()
        {
            string stored = ViewConfiguration.SharePointSitesViewOrder.getSettingsValue();
            ViewConfiguration.SharePointSitesViewOrder.setValue(1L);
            java.util.Map sessions = com.daltedor.sharepoint.sidebar.messaging.SiteListSessionOperation.getSessions();
            Func<int> count = () => { lock (sessions) return sessions.size(); };
            try
            {
                int before = count();
                for (int i = 0; i < 2; i++)
                {
                    InTheDialog(find => Outlook.Run(() => OpenTabOf(find("sitesUIList"))));
                    Programs.Wait.Until(() => Outlook.Run(() => !Application.OpenForms.OfType<HarmonyPreferncesForm>().Any()));
                }
                Assert.Equal(before, count());
            }
            finally
            {
                ViewConfiguration.SharePointSitesViewOrder.setValue(stored);
            }
        }
    }
}
