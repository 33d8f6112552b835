// B5 module ribbon items and B14 sidebar hot-keys, as the add-in's start (see Outlook) made them: the items Module.Init
// registered, driven through the add-in's ribbon callbacks by the control ids of the ribbon XML in Outlook's windows,
// with the windows' sessions and the engine behind them.
// The hot-keys are typed as keystrokes (keybd_event), which the module's keyboard hook sees.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using com.daltedor.configurations;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Harmony.Tests.Engine;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    public partial class SpinModuleTests
    {
        // In a new message's window the save-on-send toggle turns saving on for that window's session and keeps the choice
        // for the next message (Save and Open from its menu: see OnSendTests); Save Message follows the setting that hides
        // it, and Verify Links the one that shows it.
        [Fact]
        public void SaveOnSendToggle_TurnsSavingOnForTheWindowsSession_AndTheButtonsFollowTheirHideAndShowSettings()
        {
            EmbeddedEngine.Start();
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            Outlook.Run(() => mail.Display());
            var inspector = mail.GetInspector;
            using (Outlook.Settings(@"PromptToSaveEmailOnSend\ButtonState", @"PromptToSaveEmailOnSend\SaveAndOpen", "HideSaveMessageButton", "ShowVerifyLinksRibbonButton"))
            {
                try
                {
                    Assert.False(Outlook.Run(() => Outlook.AddIn.Button_Pressed(new WebTabsTests.RibbonControl("CheckSaveMessageButton_NewMail__btn", inspector))));
                    Outlook.Run(() => Outlook.AddIn.Button_Toggle(new WebTabsTests.RibbonControl("CheckSaveMessageButton_NewMail__btn", inspector), true));
                    var session = (IAttachmentsProcessingSession3)Outlook.Run(() => Outlook.AddIn.GetOutlookWindow(inspector).CurrentSession);
                    Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Pressed(new WebTabsTests.RibbonControl("CheckSaveMessageButton_NewMail__btn", inspector))));
                    Assert.True(session.SaveMessage);
                    Assert.True(Outlook.AddIn.ConfigurationProvider.EmailConfiguration.SaveOnSendButtonState);
                    // The single Save and Open toggle (the layout when the prompt is read-only) turns it off again.
                    Outlook.Run(() => Outlook.AddIn.Button_Toggle(new WebTabsTests.RibbonControl("CheckSaveMessageButton_NewMailSingleSaveAndOpen", inspector), false));
                    Assert.False(session.SaveMessage);
                    Assert.False(Outlook.AddIn.ConfigurationProvider.EmailConfiguration.SaveOnSendButtonState);

                    Assert.False(Outlook.Run(() => Outlook.AddIn.Button_Visible(new WebTabsTests.RibbonControl("VerifyLinksAccessButton", inspector))));
                    Outlook.AddIn.ConfigurationProvider.Settings.setValue("ShowVerifyLinksRibbonButton", "true");
                    Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Visible(new WebTabsTests.RibbonControl("VerifyLinksAccessButton", inspector))));
                }
                finally
                {
                    Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                }
                Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Visible(new WebTabsTests.RibbonControl("SaveMessageMenu", Outlook.Explorer))));
                Outlook.AddIn.ConfigurationProvider.EmailConfiguration.HideSaveMessageButton = true;
                Assert.False(Outlook.Run(() => Outlook.AddIn.Button_Visible(new WebTabsTests.RibbonControl("SaveMessageMenu", Outlook.Explorer))));
            }
        }

        // The sidebar of Outlook's main window shows the folder Plans; the user selects a message and picks that folder from
        // the Save Message menu's recent locations: the message is put there without the dialog and marked with the
        // location, so Show Location is offered for it; the save is reported (telemetry, see StartupTelemetryTests) as an
        // upload of an e-mail from the ribbon.
        [Fact]
        public void SaveMessageMenu_SavesTheSelectedMessageToARecentLocation_AndMarksItWithIt()
        {
            string address = Mixpanel.MixpanelClient.ServerUrl;
            using (var server = new Mixpanel.MixpanelServer())
            try
            {
                Mixpanel.MixpanelClient.ServerUrl = server.Url;
                using (var saved = new SavedFromTheMenu("Plan review"))
                {
                    Assert.Equal(new[] { "Plan review.msg" }, saved.Added.Select(Path.GetFileName));
                    Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Enabled(new WebTabsTests.RibbonControl("ShowLocationButton", Outlook.Explorer))));
                    Func<string, bool> upload = e => e.Contains("\"event\":\"Upload Transaction\"");
                    Until(() => server.Received.Any(upload));
                    Assert.Contains("\"UploadMethod\":\"Ribbon\",\"UploadType\":\"Email\"", Assert.Single(server.Received, e => upload(e)));
                }
            }
            finally
            {
                Mixpanel.MixpanelClient.ServerUrl = address;
            }
        }

        // A message saved to the folder Plans (as above); the user selects it while the sidebar of Outlook's main window
        // shows another folder and presses Show Location: a popup shows the folder's path, and a left click on its link
        // opens the folder in the sidebar and closes the popup.
        [Fact]
        public void ShowLocation_ShowsWhereTheSelectedMessageWasSaved_AndItsLinkOpensThatFolderInTheSidebar()
        {
            var explorer = Outlook.Explorer;
            var show = new WebTabsTests.RibbonControl("ShowLocationButton", explorer);
            string plans = FakeSharePointSite.Instance.Site + "/Docs/Plans";
            string mode = IHarmonyConfiguration.SidebarExplorer.getProperty(Daltedor.Harmony.OutlookSidebar.Sidebar.SidebarModeValueName);
            using (var saved = new SavedFromTheMenu("Saved plans"))
            try
            {
                BrowsedSite.Open("/Docs", true);
                Outlook.Run(() => { explorer.Select(); explorer.Select(saved.Mail); });

                Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Enabled(show)));
                Outlook.Run(() => Outlook.AddIn.Button_Action(show));
                var popup = Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Harmony.SaveAttachments.ShowLocationButtonInfo>().Single());
                var link = Outlook.Run(() => popup.Controls.OfType<LinkLabel>().Single());
                Assert.Equal("Team A > Documents > Plans", Outlook.Run(() => link.Text));
                IntPtr handle = Outlook.Run(() => link.Handle);
                IntPtr point = (IntPtr)((8 << 16) | 8);
                Outlook.Run(() => { SendMessage(handle, LeftButtonDown, (IntPtr)1, point); SendMessage(handle, LeftButtonUp, IntPtr.Zero, point); });
                for (int i = 0; i < 100 && EmbeddedEngine.View().getCurrentLocation()?.getFullUrl() != plans; i++)
                    System.Threading.Thread.Sleep(100);

                Assert.Equal(plans, EmbeddedEngine.View().getCurrentLocation().getFullUrl());
                Assert.True(Outlook.Run(() => popup.IsDisposed));
            }
            finally
            {
                IHarmonyConfiguration.SidebarExplorer.setProperty(Daltedor.Harmony.OutlookSidebar.Sidebar.SidebarModeValueName, mode);
                Outlook.Run(() =>
                {
                    foreach (var popup in System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Harmony.SaveAttachments.ShowLocationButtonInfo>().ToArray())
                        popup.Close();
                });
            }
        }

        /// <summary>
        /// A message Dana sent herself, saved the way the user saves it: she selects it in Outlook's main window while its
        /// sidebar shows the folder (path in the sample library, Plans by default) and picks that folder from the Save
        /// Message menu's recent locations; ready once the save has marked the message (Show Location offered) or has
        /// shown a message box. shown runs once the sidebar shows the folder. Dispose closes a message box left open and
        /// takes away the saved file, the message, the sidebar's sites and the recent locations the save changed.
        /// </summary>
        internal sealed class SavedFromTheMenu : IDisposable
        {
            private readonly string _path, _folder;
            private readonly string[] _before;
            private readonly System.Collections.Specialized.StringCollection _recent;
            private readonly string _target;
            public readonly MailItem Mail;

            public SavedFromTheMenu(string subject, string path = "/Docs/Plans", Action shown = null)
            {
                EmbeddedEngine.Start();
                var settings = Daltedor.Harmony.AddIn.Properties.Settings.Default;
                _path = path;
                _folder = FakeSharePointSite.Instance.Disk(path);
                _before = Directory.GetFiles(_folder);
                _recent = settings.RecentLocations;
                _target = settings.LastTargetLocation;
                Mail = Received(subject);
                var explorer = Outlook.Explorer;
                BrowsedSite.Open(path, true);
                shown?.Invoke();
                Outlook.Run(() => explorer.Select(Mail));
                string menu = Outlook.Run(() => Outlook.AddIn.Button_Content(new WebTabsTests.RibbonControl("SaveMessageMenu", explorer)));
                string label = ("Team A > Documents" + path.Substring("/Docs".Length).Replace("/", " > ")).Replace(">", "&gt;");
                string item = Regex.Match(menu, "id=\"(SaveMessageMenuButton_Recent_[^\"]+)\" label=\"" + label + "\"").Groups[1].Value;
                Outlook.Run(() => Outlook.AddIn.Button_Action(new WebTabsTests.RibbonControl(item, explorer)));
                Until(() => Outlook.Run(() => Outlook.AddIn.Button_Enabled(new WebTabsTests.RibbonControl("ShowLocationButton", explorer))
                    || System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f.Modal)));
            }

            public string[] Added => Directory.Exists(_folder) ? Directory.GetFiles(_folder).Except(_before).ToArray() : new string[0];

            public void Dispose()
            {
                Outlook.Run(() =>
                {
                    foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        box.Close();
                });
                // The saved file deleted from the server again, as the sidebar deletes it (not asking).
                string[] added = Added;
                if (added.Length > 0)
                {
                    EmbeddedEngine.View().delete(added.Select(f => FakeSharePointSite.Instance.Item(_path + "/" + Path.GetFileName(f))).ToArray(), false);
                    Harmony.Tests.Programs.Wait.Until(() => !added.Any(File.Exists));
                }
                SitesTests.removeAllSites();
                var settings = Daltedor.Harmony.AddIn.Properties.Settings.Default;
                settings.RecentLocations = _recent;
                settings.LastTargetLocation = _target;
                settings.Save();
                Outlook.Run(() => { Outlook.Explorer.Select(); Mail.Delete(); Mail.Delete(); });
            }
        }

        // The user presses Ctrl+Alt with the letters the settings name (E minimizes, H expands) in Outlook's main window:
        // the module's keyboard hook sets the active window's sidebar mode; a key released or without Alt does nothing.
        // Expanding also moves the focus into the sidebar's listing.
        [Fact]
        public void Hotkeys_CtrlAltWithTheConfiguredLetterMinimizesOrExpandsTheActiveSidebar_ExpandingFocusesIt()
        {
            EmbeddedEngine.Start();
            var sidebar = Outlook.Run(() => ((InterceptorBase<Explorer>)Outlook.AddIn.GetOutlookWindow(Outlook.Explorer)).Sidebar);
            var keys = IHarmonyConfiguration.SidebarExplorer;
            string stored = keys.getProperty(Daltedor.Harmony.OutlookSidebar.Sidebar.SidebarModeValueName);
            Func<Keys[], SidebarMode> press = pressed => Outlook.Run(() =>
            {
                foreach (Keys key in pressed) keybd_event((byte)key, 0, 0, UIntPtr.Zero);
                foreach (Keys key in Enumerable.Reverse(pressed)) keybd_event((byte)key, 0, KeyUp, UIntPtr.Zero);
                return sidebar.SidebarMode;
            });
            try
            {
                Outlook.Run(() => Outlook.Explorer.Activate());
                Assert.Equal(SidebarMode.Collapsed, press(new[] { Keys.ControlKey, Keys.Menu, Keys.E }));
                Assert.Equal(SidebarMode.Collapsed, press(new[] { Keys.ControlKey, Keys.H }));
                org.eclipse.swt.widgets.Tree listing = EmbeddedEngine.View().getSharepointExplorer().getTree();
                SidebarPart.OnUiThread(() => listing.getShell().forceFocus());
                Assert.Equal(SidebarMode.Normal, press(new[] { Keys.ControlKey, Keys.Menu, Keys.H }));
                bool focused = false;
                Harmony.Tests.Programs.Wait.Until(() => { SidebarPart.OnUiThread(() => focused = listing.isFocusControl()); return focused; });
            }
            finally
            {
                keys.setProperty(Daltedor.Harmony.OutlookSidebar.Sidebar.SidebarModeValueName, stored);
            }
        }

        private const uint KeyUp = 2;
        private const int LeftButtonDown = 0x0201, LeftButtonUp = 0x0202;

        [System.Runtime.InteropServices.DllImport("Windows")]
        private static extern void keybd_event(byte key, byte scan, uint flags, UIntPtr extra);

        [System.Runtime.InteropServices.DllImport("Windows")]
        private static extern IntPtr SendMessage(IntPtr window, int message, IntPtr wParam, IntPtr lParam);
    }
}
