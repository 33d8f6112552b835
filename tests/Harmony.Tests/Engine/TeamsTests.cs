using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;
using Harmony.Tests.AddIn;
using Harmony.Tests.Programs;
using Microsoft.Win32;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using BrowserHostArgs = Obvaro.BrowserHost.BrowserHostArgs;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J12 Teams: the sidebar's drill-down tab (a page in the browser host, there while the social server is a Microsoft
    // 365 site whose teams and channels the user chose to see) shares a mail with a channel of one of the user's teams:
    // the page sends DRILL_DOWN_SEND_TEAMS_POST through the host program (a window message to the sidebar's listener),
    // and the tab posts the mail's card to the channel through the Microsoft Graph. The tenant (its site, its Graph service and its sign-in service) is
    // FakeSharePointSite by the name localhost, set before the engine starts the way an administrator points the
    // program at another cloud (Office365GraphInfo ClientId/GraphAPIUrl/LoginUrl, see EmbeddedEngine). The user's site
    // is an administrator's (provisioned, with the fbj property) that the user opened and gave a name and password for
    // in the dialog the sidebar opens; when it becomes the social server, MicrosoftGraphServicesHelper's social server
    // handler signs in to the Graph with them. With the same site, the home's Recent row lists the user's recent files,
    // read through the Graph.
    public class TeamsTests : System.IDisposable
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;
        private readonly string _teams, _channelDrops;
        // The administrator's sites and the user's entries of them (the sidebar keeps the user's choices there).
        private const string Prefs = Profile.PrefsPath + @"\Sites";
        private readonly KeptKey _provisioned = new KeptKey(Registry.LocalMachine, Prefs, "Sales"), _users = new KeptKey(Prefs, "Sales");

        public TeamsTests()
        {
            EmbeddedEngine.Start();
            _teams = Office365Configuration.SupportMicrosoftTeams.getSettingsValue();
            _channelDrops = EmailConfiguration2.ChannelDnDSavesToTeamMailbox.getSettingsValue();
        }

        public void Dispose()
        {
            SitesTests.removeAllSites();
            _provisioned.Dispose();
            _users.Dispose();
            MicrosoftGraphAuthentication.resetAuthInfo(_sp.LocalhostRoot, true);
            Office365Configuration.SupportMicrosoftTeams.setValue(_teams);
            EmailConfiguration2.ChannelDnDSavesToTeamMailbox.setValue(_channelDrops);
        }

        // The post goes to the channel as from the user, mentions the channel and carries the mail's card with its
        // attachment; a channel the team does not have gets nothing, and the host gets no answer.
        [Fact]
        public void AMailSharedFromTheDrillDownPageIsPostedToTheChannelAsTheUser()
        {
            string site = _sp.LocalhostRoot + "/sites/a";
            Office365Configuration.SupportMicrosoftTeams.setValue("true");
            EmailConfiguration2.ChannelDnDSavesToTeamMailbox.setValue("true");
            using (var program = new RecordingProgram("harmon.ie.BrowserHost.exe"))
            using (var host = new Daltedor.Native.MessageHandler())
            {
                // The drill-down page beside the program (the program only records how it is started).
                string clients = Path.Combine(java.lang.System.getProperty("daltedor.library.path"), "clients");
                Directory.CreateDirectory(clients);
                File.WriteAllText(Path.Combine(clients, "drilldown.html"), "");
                AtTheAdministratorsSite(site);
                BrowserHostArgs page = BrowserHostArgs.Parse(program.Arguments());
                Assert.StartsWith(Path.Combine(clients, "drilldown.html?host=sidebar"), page.Url);
                // The user opens the teams and channels from the page; the sidebar reads the user's teams anew (its home,
                // started by the same change of sites, may have read them while the sign-in was still running). Had the
                // handler not signed in, the sidebar would ask the user to sign in now (the add-in's dialog): the user closes it.
                host.SafeSendMessage(page.OwnerHWND, false, Daltedor.Native.MessageTimeOut.Infinite, "SENDCOMMAND", page.ExternalContext, "DRILL_DOWN_OPEN_FAVORITES");
                JUIUtil.syncExec(new StandaloneSidebar.Runner(() => { }));
                Settle();
                _sp.Answer(r => null);
                // The page's command as the host program hands it on: a window message to the sidebar's listener.
                string subject = "Q3 plan";
                System.Func<string, string> send = channel => host.SafeSendMessage(page.OwnerHWND, false, Daltedor.Native.MessageTimeOut.Infinite, "SENDCOMMANDSYNC",
                    page.ExternalContext, "DRILL_DOWN_SEND_TEAMS_POST", "{\"teamId\":\"T1\",\"channelId\":\"" + channel + "\",\"subject\":\"" + subject + "\",\"emailFrom\":\"Bob Ray\"," +
                    "\"createdAt\":\"2020-01-02T03:04:00Z\",\"url\":\"\",\"attachments\":[{\"id\":\"1\",\"name\":\"plan.docx\",\"url\":\"" + site + "/Shared Documents/General/plan.docx\"}]," +
                    "\"selectedAttachmentId\":\"\"}");

                Assert.Equal(SideBarMessages_DoNotTranslate.SuccessJsonResponse, send("C1"));

                FakeSharePointSite.Request post = Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/messages"));
                Assert.Equal("/beta/teams/T1/channels/C1/messages", post.Path);
                // The server took the post as from the user the sign-in service granted the token to.
                Assert.Equal("ann@corp.test", (string)_sp.Data().Element("team").Element("channel").Elements("message").Last().Attribute("from"));
                // The mention names the channel by the type Graph knows.
                Assert.Contains("\"conversationIdentityType@odata.type\":\"#Microsoft.Teams.GraphSvc.conversationIdentityType\",\"conversationIdentityType\":\"channel\"", post.Body);
                var body = ExtJson.readJson(post.Body);
                Assert.Equal("<at id=0>General</at> a file was shared<br/><attachment id=\"74d20c7f34aa4a7fb74e2b30004247c5\"></attachment>", ExtJson.getString(body, "body.content"));
                string card = ExtJson.getString((System.Collections.Generic.IDictionary<string, object>)ExtJson.getArray(body, "attachments")[0], "content");
                Assert.Contains("\"text\":\"Q3 plan\"", card);
                Assert.Contains("\"text\":\"Sent by Bob Ray, at 01/02/2020 03:04\"", card);
                Assert.Contains("\"text\": \"plan.docx\"", card);
                Assert.Contains("\"mentions\": [{\"id\":0,\"mentionText\":\"General\",\"mentioned\":{\"conversation\":{\"id\":\"C1\"", post.Body);

                _sp.Answer(r => null);
                Assert.Equal("", send("C9"));
                Assert.DoesNotContain(_sp.Taken(), r => r.Path.EndsWith("/messages"));

                // A subject with quotes reaches the card as written: escaped once for the card's JSON.
                _sp.Answer(r => null);
                subject = "Q3 \\\"draft\\\"";
                Assert.Equal(SideBarMessages_DoNotTranslate.SuccessJsonResponse, send("C1"));
                card = ExtJson.getString((System.Collections.Generic.IDictionary<string, object>)ExtJson.getArray(ExtJson.readJson(
                    Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/messages")).Body), "attachments")[0], "content");
                Assert.Contains("\"text\":\"Q3 \\\"draft\\\"\"", card);
            }
        }

        // The home's Recent row, with the user's documents there (Microsoft Teams support on) read through the Graph, lists
        // the documents the user changed last (a.docx and agenda.txt) and no other's (budget.xlsx, changed by Bob).
        [Fact]
        public void TheHomesRecentRowListsTheDocumentsTheUserChanged()
        {
            Office365Configuration.SupportMicrosoftTeams.setValue("true");
            AtTheAdministratorsSite(_sp.LocalhostRoot + "/sites/a");
            SitesTests.goHome();
            // The user expands the row (its rows come once the sidebar has read them).
            string[] rows = null;
            for (int i = 0; i < 300 && (rows == null || rows.Length == 0 || rows.Contains(null)); i++, Thread.Sleep(100))
                SidebarPart.OnUiThread(() =>
                {
                    Tree tree = EmbeddedEngine.View().getSharepointExplorer().getTree();
                    TreeItem recent = tree.getItems().FirstOrDefault(r => r.getData() is com.daltedor.sharepoint.view.RecentLocationsViewItem);
                    if (recent == null) return;
                    if (!recent.getExpanded()) tree.notifyListeners(SWT.Expand, new Event { item = recent });
                    recent.setExpanded(true);
                    rows = recent.getItems().Select(r => (r.getData() as com.daltedor.sharepoint.view.BaseViewItem)?.getName()).ToArray();
                });
            Assert.Contains("a.docx", rows);
            Assert.Contains("agenda.txt", rows);
            Assert.DoesNotContain("budget.xlsx", rows);
        }

        // The user away from the home: at her own site, opened from the home's Sites row. The administrator's site
        // (HKLM Software\Daltedor\Prefs\Sites\Sales: address, server type, and fbj), which the sidebar reads when it
        // goes to its home (as at its start): the user removes her site on the sites page, and the sidebar goes home.
        // Outside the widget editions the sidebar holds one visible site: an administrator's site joins only a list
        // without one. The user opens the site from the home's Sites row and gives a name and password.
        private void AtTheAdministratorsSite(string site)
        {
            SitesTests.addSite();
            SitesTests.goHome();
            SitesTests.openSiteAtHome(_sp.Site);
            SitesTests.settle();
            using (var key = Registry.LocalMachine.CreateSubKey(Prefs + @"\Sales"))
            {
                key.SetValue("url", site);
                key.SetValue("serverType", "SharePoint");
            }
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Prefs + @"\Sales\fbj", "", "true");
            SitesTests.removeAllSites();
            SitesTests.goHome();
            var user = new SignIn("ann@corp.test", "pw");
            SidebarPart.OnUiThread(() => Display.getDefault().addFilter(SWT.Show, user));
            try
            {
                SitesTests.openSiteAtHome(site);
            }
            finally
            {
                SidebarPart.OnUiThread(() => Display.getDefault().removeFilter(SWT.Show, user));
            }
            Settle();
        }

        // The sidebar's jobs (its home reads the user's teams, which may race the sign-in and ask the user to sign in:
        // the user closes that dialog).
        private static void Settle()
        {
            var jobs = org.eclipse.core.runtime.jobs.Job.getJobManager();
            for (int i = 0; i < 1200 && jobs.find(null).Length > 0; i++, Thread.Sleep(50))
                Outlook.Run(() => Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "OAuthDialog").ToList().ForEach(f => f.Close()));
        }

        // The user at the dialog the sidebar opens for a site it has no name and password for: types them and presses OK.
        private sealed class SignIn : java.lang.Object, Listener, java.lang.Runnable
        {
            private readonly string _name, _password;
            private Shell _dialog;
            internal SignIn(string name, string password) { _name = name; _password = password; }

            public void handleEvent(Event e)
            {
                if (e.widget is Shell shell && shell.getData() is com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog)
                {
                    _dialog = shell;
                    JUIUtil.asyncExec(this);
                }
            }

            public void run()
            {
                StandaloneSidebar.Find<Text>(_dialog, t => t.getEditable() && (t.getStyle() & SWT.PASSWORD) == 0).setText(_name);
                StandaloneSidebar.Find<Text>(_dialog, t => (t.getStyle() & SWT.PASSWORD) != 0).setText(_password);
                _dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
            }
        }
    }
}
