// B4 per-window binding, B10 registration e-mail, B11 Outlook drop folders, B13 proxy
// push of the SharePoint module, the sidebar's events and the engine's window commands, from the add-in's start in the
// Outlook stand-in (see SpinModuleTests).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.bridge.outlook;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.SpinMoudle.OutlookRules;
using Microsoft.Office.Interop.Outlook;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using ProxySettings = Daltedor.Harmony.Preferences.ProxySettings;
using Xunit;

namespace Harmony.Tests.AddIn
{
    public partial class SpinModuleTests
    {
        // Outlook's main window's sidebar shows the folder Plans; the user opens a message from there and opens the
        // message window's sidebar (the engine's window for it, OPENNEWWINDOW), which opens at its start location. The
        // window was given a copy of the main window's sidebar model with its history (CREATEMODEL), so the engine
        // shows and enables the back button on the message window's own toolbar (ShowNavigationButton,
        // EnableNavigationButton), and the user's click on it (NAVIGATIONBUTTONPRESSED) takes that sidebar to Plans.
        // Closing the message closes the engine's window and drops its model (REMOVEMODEL).
        [Fact]
        public void AMessageWindowsSidebar_ItsBackButtonGoesWhereTheMainWindowsSidebarWas_AndItGoesWithTheWindow()
        {
            string plans = Harmony.Tests.Engine.BrowsedSite.Open("/Docs/Plans", true).getFullUrl();
            MessageSidebar("Plans", (inspector, window, view) =>
            {
                var back = Outlook.Run(() => PreferencesTests.All(System.Windows.Forms.Control.FromHandle(((InterceptorBase<Inspector>)window).Sidebar.Handle))
                    .OfType<System.Windows.Forms.ToolStrip>().Single(t => t.GetType().Name == "ContentPanelToolStrip").Items[(int)NavigationButton.Back]);
                Until(() => Outlook.Run(() => back.Available && back.Enabled));
                Assert.True(Outlook.Run(() => back.Available && back.Enabled));
                Outlook.Run(() => back.PerformClick());
                Until(() => view.getCurrentLocation()?.getFullUrl() == plans);
                Assert.Equal(plans, view.getCurrentLocation()?.getFullUrl());

                long handle = ((InspectorClass)inspector).Handle.ToInt64();
                var shell = view.getSite().getShell();
                Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                Until(() => shell.isDisposed());
                Assert.True(shell.isDisposed());
                Assert.Null(com.daltedor.sharepoint.sidebar.model.SidebarModel.getModel(new com.daltedor.common.ExtLONG(handle)));
            });
        }

        // The message window's sidebar, which went to its start location on a copy of the main window's history, leaves
        // the main window's history as it was (its Back, its listeners) with none of its steps.
        [Fact]
        public void AMessageWindowsSidebar_KeepsItsStepsOffTheMainWindowsHistory()
        {
            Harmony.Tests.Engine.BrowsedSite.Open("/Docs/Plans", true);
            var main = Harmony.Tests.Engine.EmbeddedEngine.View().getModel().getNavigationHistory();
            var plans = main.current();
            MessageSidebar("Plans", (inspector, window, view) => Assert.Same(plans, main.current()));
        }

        /// <summary>
        /// A message Dana received, opened from Outlook's main window, and its window's sidebar opened (the ribbon's
        /// toggle) once the engine's window for it has gone to its start location (a step on its copy of the main
        /// window's history); the site the main window's sidebar was opened on, the message and the sidebar mode
        /// are put back afterwards.
        /// </summary>
        private static void MessageSidebar(string subject, Action<Inspector, IOutlookWindow, com.daltedor.sharepoint.sidebar.SideBarViewPart> job)
        {
            var mail = Received(subject);
            string mode = IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName);
            int step = Harmony.Tests.Engine.EmbeddedEngine.View().getModel().getNavigationHistory().getCursor();
            Inspector inspector = null;
            try
            {
                Outlook.Run(() => Outlook.Explorer.Activate());
                Outlook.Run(() => mail.Display());
                inspector = mail.GetInspector;
                var window = Outlook.Run(() => Outlook.AddIn.GetOutlookWindow(inspector));
                Outlook.Run(() => Outlook.AddIn.Button_Toggle(new Engine.WebTabsTests.RibbonControl("ShowHarmony", inspector), true));
                var control = Outlook.Run(() => (Daltedor.Harmony.SpinMoudle.SpinControl)((IWidgetHost)window).GetWidget(Outlook.Module).Control);
                control.WaitInitialized();
                var view = ((com.daltedor.sharepoint.sidebar.messaging.MessageListener)SidebarMessageBridge.GetHandler(control.MsgHandle.ToInt64())).getSidebar();
                // There once the start location (the home: no location) shows, not once its step is on the history: a
                // back pressed in between is undone when the home shows.
                Until(() => view.getModel().getNavigationHistory().getCursor() > step && view.getCurrentLocation() == null);
                job(inspector, window, view);
            }
            finally
            {
                if (inspector != null && Outlook.Application.Inspectors.Cast<Inspector>().Contains(inspector))
                    Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                IHarmonyConfiguration.SidebarInspector.setProperty(Sidebar.SidebarModeValueName, mode);
                Harmony.Tests.Engine.SitesTests.removeAllSites();
                Outlook.Run(() => { mail.Delete(); mail.Delete(); }); // to Deleted Items, and out of it
            }
        }

        [Fact]
        public void Registration_SendsAMailWithTheUsersSignatureToTheRegistrationAddress_Once()
        {
            var module = Outlook.Module;
            string signatures = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Signatures");
            bool made = !Directory.Exists(signatures);
            // What this test makes goes afterwards: the Signatures folder, or its Microsoft folder if that is new too.
            string madeRoot = Directory.Exists(Path.GetDirectoryName(signatures)) ? signatures : Path.GetDirectoryName(signatures);
            if (made)
            {
                Directory.CreateDirectory(signatures);
                File.WriteAllText(Path.Combine(signatures, "Dana.htm"), "<p>Dana Reyes, Contoso<img src=\"Dana_files/logo.png\"></p>");
            }
            MailItem sent = null;
            using (new Harmony.Tests.Programs.KeptKey(@"Software\Daltedor", "EncodedEmail"))
            using (new Harmony.Tests.Programs.KeptKey(@"Software\Daltedor\Harmony\Registration\" + module.Name, "Registered"))
                try
                {
                    // The user registers (twice: the second time sends nothing).
                    Outlook.Run(() => module.RegistrationManager.Register("dana@contoso.example"));
                    Outlook.Run(() => module.RegistrationManager.Register("dana@contoso.example"));
                    sent = Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Cast<MailItem>()
                        .Single(m => m.To == Daltedor.Harmony.SpinMoudle.Properties.Resources.RegistrationEmail);
                    Assert.Contains(module.Name, sent.Subject);
                    Assert.EndsWith(module.RegistrationManager.InstallGuid, sent.Subject);
                    Assert.Contains(module.Name, sent.HTMLBody);
                    if (made) // the user's only signature, its pictures pointed at the signature folder
                        Assert.Contains("Dana Reyes, Contoso<img src=\"" + new Uri(signatures).AbsoluteUri + "/Dana_files/logo.png\"", sent.HTMLBody);
                }
                finally
                {
                    if (made) Directory.Delete(madeRoot, true);
                    if (sent != null) Outlook.Run(() => { sent.Delete(); sent.Delete(); }); // to Deleted Items, and out of it
                }
        }

        // The user opens the folder Plans in the sidebar of Outlook's main window often enough for the sidebar to suggest
        // it as a favourite, and says Yes (Engine/AddToFavorites.FromTheSuggestion); in the Add to Favorites dialog the
        // user links the favourite to a new Outlook folder named Plans and presses OK: the add-in makes the drop folder.
        // The user moves a message into it: the module, connected to the engine's favourite for Plans
        // (CONNECTRULESTOFOLDER), uploads the message there.
        [Fact]
        public void DropFolder_AMessageMovedIntoItIsUploadedToItsSharePointFolder()
        {
            var site = Harmony.Tests.Engine.FakeSharePointSite.Instance;
            string plans = site.Site + "/Docs/Plans", disk = site.Disk("/Docs/Plans");
            string[] before = Directory.GetFiles(disk);
            var favorites = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            // the product's folder, made with the first drop folder if it was not there
            Func<FolderClass[]> dropFolders = () => ((MAPIFolder)Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent).Folders
                .Cast<FolderClass>().Where(f => f.Name == Outlook.AddIn.ConfigurationProvider.BrandingConfiguration.ProductName)
                .SelectMany(f => f.Folders.Cast<FolderClass>()).ToArray();
            var mail = Received("Dropped plans");
            try
            {
                Harmony.Tests.Engine.AddToFavorites.FromTheSuggestion("/Docs/Plans", add =>
                {
                    var link = Harmony.Tests.Engine.StandaloneSidebar.Find<Button>(add, b => b.getText() == DialogMessages.AddToFavoritesDialogOutlookRulesText);
                    link.setSelection(true);
                    link.notifyListeners(SWT.Selection, new Event());
                    Harmony.Tests.Engine.StandaloneSidebar.Find<Text>(link.getParent()).setText("Plans"); // the new folder's name
                });
                var drop = dropFolders().Single(f => f.Name == "Plans");
                Outlook.Run(() => mail.Move(drop));
                // the upload over (its fields set), the module takes the message out of the drop folder
                for (int i = 0; i < 300 && Outlook.Run(() => drop.Items.Count) > 0; i++)
                    Thread.Sleep(100);
                Assert.Contains(Outlook.Run(() => Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems)
                    .Items.Cast<MailItem>().Select(m => m.Subject).ToArray()), s => s == "Dropped plans"); // uploaded, not in Conflicts

                string uploaded = Path.GetFileName(Assert.Single(Directory.GetFiles(disk).Except(before)));
                Assert.StartsWith("Dropped plans_", uploaded); // the name stamped with the time of the upload
                Assert.EndsWith(".msg", uploaded);
            }
            finally
            {
                Harmony.Tests.Engine.SitesTests.settle(); // (removed on the sidebar's thread, as in SidebarStoresTests)
                if (favorites.findByLocation(plans) is com.daltedor.sharepoint.sidebar.favorites.IFavorite added)
                    Harmony.Tests.Engine.SidebarPart.OnUiThread(() => favorites.removeFavorite(added));
                var tracker = Outlook.Module.FolderTracker;
                foreach (var folder in dropFolders().Where(f => f.Name == "Plans"))
                {
                    tracker.StopFollowingFolder(folder.WebViewURL);
                    Outlook.Run(() => { folder.Delete(); folder.Delete(); }); // to Deleted Items, and out of it
                }
                // The uploaded message deleted from the server again, as the sidebar deletes it (not asking); the message
                // out of the mailbox, wherever it was left.
                string[] uploaded = Directory.GetFiles(disk).Except(before).ToArray();
                if (uploaded.Length > 0)
                {
                    Harmony.Tests.Engine.EmbeddedEngine.View().delete(uploaded.Select(f => site.Item("/Docs/Plans/" + Path.GetFileName(f))).ToArray(), false);
                    Harmony.Tests.Programs.Wait.Until(() => !uploaded.Any(File.Exists));
                }
                Harmony.Tests.Engine.SitesTests.removeAllSites();
                Outlook.Run(() => { mail.Delete(); mail.Delete(); });
            }
        }

        // The user sets a manual HTTP proxy on the preferences dialog's Network Connections page (its Advanced tab's
        // network button): the engine, which had Outlook's (the system's) proxy from the start, follows.
        [Fact]
        public void OnceTheEngineIsAvailable_ItHasOutlooksProxy_AndLaterProxySavesFollow()
        {
            var engine = com.daltedor.common.Activator.getProxyService();
            var proxy = ProxySettings.Default;
            var type = proxy.ProxySettingsType;
            string host = proxy.HttpProxy;
            ushort port = proxy.httpProxyPort;
            // Outlook's proxy as the start pushed it: the system's.
            Assert.True(engine.isProxiesEnabled() && engine.isSystemProxiesEnabled());
            try
            {
                PreferencesTests.InTheDialog(find =>
                {
                    var network = (System.Windows.Forms.Button)Outlook.Run(() => find("btnNetwork"));
                    Outlook.Run(() => PreferencesTests.OpenTabOf(network));
                    Outlook.Post(() => network.PerformClick());
                    System.Windows.Forms.Form page = null;
                    Until(() => (page = Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Harmony.AddIn.Preferences.NetworkConnectionsForm>().SingleOrDefault())) != null);
                    Outlook.Run(() =>
                    {
                        ((System.Windows.Forms.RadioButton)page.Controls.Find("useManualProxySettings", true).Single()).Checked = true;
                        var boxes = PreferencesTests.All(page.Controls.Find("prxySttngsHttp", true).Single()).OfType<System.Windows.Forms.TextBox>().ToArray();
                        boxes[0].Text = "proxy.contoso.example";
                        boxes[1].Text = "8080";
                        ((System.Windows.Forms.Button)page.Controls.Find("btnOK", true).Single()).PerformClick();
                    });
                });
                Until(() => !engine.isSystemProxiesEnabled() && engine.getProxyDataForHost("contoso.example", "HTTP") != null);

                Assert.Equal("proxy.contoso.example", engine.getProxyDataForHost("contoso.example", "HTTP").getHost());
                Assert.Equal(8080, engine.getProxyDataForHost("contoso.example", "HTTP").getPort());
            }
            finally
            {
                proxy.ProxySettingsType = type;
                proxy.HttpProxy = host;
                proxy.httpProxyPort = port;
                proxy.Save();
                Until(() => engine.isSystemProxiesEnabled());
            }
        }

        // A page of the sidebar (its drill-down page, there while the social server is a Microsoft 365 site with teams, as
        // in TeamsTests) asks for a new mail and for an error report (COLLAGE_CREATE_MAIL, COLLAGE_ERROR_REPORT, as the
        // browser host program hands the page's commands on: a window message to the sidebar's listener): Outlook opens a
        // new mail, and an error report to support with the logs.
        [Fact]
        public void EngineCommands_OpenANewMail_AndAnErrorReportToSupportWithTheLogs()
        {
            Harmony.Tests.Engine.EmbeddedEngine.Start();
            var sp = Harmony.Tests.Engine.FakeSharePointSite.Instance;
            string teams = Office365Configuration.SupportMicrosoftTeams.getSettingsValue(), channelDrops = EmailConfiguration2.ChannelDnDSavesToTeamMailbox.getSettingsValue();
            string zip = Path.Combine(Daltedor.Harmony.Config.HarmonyConfig.UserLocalDataPath, "obvaro.logs.zip");
            var inspectors = Outlook.Application.Inspectors;
            int open = inspectors.Count;
            Office365Configuration.SupportMicrosoftTeams.setValue("true");
            EmailConfiguration2.ChannelDnDSavesToTeamMailbox.setValue("true");
            try
            {
                using (var program = new Harmony.Tests.Engine.RecordingProgram("harmon.ie.BrowserHost.exe"))
                using (var host = new Daltedor.Native.MessageHandler())
                {
                    string clients = Path.Combine(java.lang.System.getProperty("daltedor.library.path"), "clients");
                    Directory.CreateDirectory(clients);
                    File.WriteAllText(Path.Combine(clients, "drilldown.html"), "");
                    // (the sidebar's home, if it shows, reads the user's teams and asks the user to sign in: the user closes that)
                    using (new Timer(_ => Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>()
                        .Where(f => f.GetType().Name == "OAuthDialog").ToList().ForEach(f => f.Close())), null, 0, 200))
                        Harmony.Tests.Engine.SitesTests.addSite("Sales", sp.LocalhostRoot + "/sites/a");
                    var page = Obvaro.BrowserHost.BrowserHostArgs.Parse(program.Arguments());
                    Action<string, string, string> send = (command, subject, body) => host.SafeSendMessage(page.OwnerHWND, false, Daltedor.Native.MessageTimeOut.Infinite,
                        "SENDCOMMAND", page.ExternalContext, command, subject, body);
                    send("COLLAGE_CREATE_MAIL", "Team lunch", "<p>Friday?</p>");
                    Until(() => inspectors.Count == open + 1);
                    send("COLLAGE_ERROR_REPORT", "Collage failed", "<p>trace</p>");
                    Until(() => inspectors.Count == open + 2);
                }

                var mail = (MailItem)inspectors[open + 1].CurrentItem;
                var report = (MailItem)inspectors[open + 2].CurrentItem;
                Outlook.Run(() => { report.GetInspector.Close(OlInspectorClose.olDiscard); mail.GetInspector.Close(OlInspectorClose.olDiscard); });
                Assert.Equal("Team lunch", mail.Subject);
                Assert.Contains("Friday?", mail.HTMLBody);
                Assert.Equal(0, mail.Attachments.Count);
                Assert.Equal("Collage failed", report.Subject);
                Assert.Equal(SupportEmailConfiguration.MainPageSupportEmail.getValue(), report.To);
                Assert.Equal("obvaro.logs.zip", report.Attachments[1].FileName);
            }
            finally
            {
                Harmony.Tests.Engine.SitesTests.removeAllSites();
                Office365Configuration.SupportMicrosoftTeams.setValue(teams);
                EmailConfiguration2.ChannelDnDSavesToTeamMailbox.setValue(channelDrops);
                File.Delete(zip);
            }
        }

        /// <summary>A message Dana sent herself, as it is in her inbox (its copy in Sent Items deleted).</summary>
        private static MailItem Received(string subject)
        {
            var draft = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            draft.To = "dana@contoso.example";
            draft.Subject = subject;
            draft.Send();
            Outlook.Run(() => { draft.Delete(); draft.Delete(); }); // to Deleted Items, and out of it
            return Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().Last(m => m.Subject == subject);
        }

        private static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(50);
        }
    }
}
