// B4 per-window binding, B10 registration e-mail, B11 Outlook drop folders, B12 the mail-properties bridge, B13 proxy
// push of the SharePoint module, the sidebar's events and the engine's window commands, from the add-in's start in the
// Outlook stand-in (see SpinModuleTests).
using System;
using System.Collections.Generic;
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
using ProxySettings = Daltedor.Harmony.Preferences.ProxySettings;
using Xunit;

namespace Harmony.Tests.AddIn
{
    public partial class SpinModuleTests
    {
        // Outlook's main window's sidebar shows the folder Plans; the user opens a message from there and opens the
        // message window's sidebar: the window was given a copy of the main window's sidebar model (CREATEMODEL), so the
        // engine's sidebar window for it (OPENNEWWINDOW) opens on Plans too. Closing the message closes that window and
        // drops its model (REMOVEMODEL).
        [Fact]
        public void AMessageWindowsSidebarOpensWhereTheMainWindowsSidebarIs_AndGoesWithTheWindow()
        {
            string plans = Harmony.Tests.Engine.BrowsedSite.Open("/Docs/Plans", true).getFullUrl();
            var mail = Received("Per-window binding");
            Outlook.Run(() => Outlook.Explorer.Activate());
            Outlook.Run(() => mail.Display());
            var inspector = mail.GetInspector;
            var window = Outlook.Run(() => (IWidgetHost)Outlook.AddIn.GetOutlookWindow(inspector));
            long handle = ((InspectorClass)inspector).Handle.ToInt64();
            string mode = IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName);
            try
            {
                Outlook.Run(() => window.SetSidebarMode(SidebarMode.Normal)); // the ribbon's toggle
                var control = Outlook.Run(() => (Daltedor.Harmony.SpinMoudle.SpinControl)window.GetWidget(Outlook.Module).Control);
                control.WaitInitialized();
                var listener = (com.daltedor.sharepoint.sidebar.messaging.MessageListener)SidebarMessageBridge.GetHandler(control.MsgHandle.ToInt64());
                Until(() => listener.getSidebar().getCurrentLocation()?.getFullUrl() == plans);

                Assert.Equal(plans, listener.getSidebar().getCurrentLocation()?.getFullUrl());
                var shell = listener.getSidebar().getSite().getShell();
                Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                Until(() => shell.isDisposed());
                Assert.True(shell.isDisposed());
                Assert.Null(com.daltedor.sharepoint.sidebar.model.SidebarModel.getModel(new com.daltedor.common.ExtLONG(handle)));
            }
            finally
            {
                if (Outlook.Application.Inspectors.Cast<Inspector>().Contains(inspector))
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
            try
            {
                // The user registers (twice: the second time sends nothing).
                Outlook.Run(() => module.RegistrationManager.Register("dana@contoso.example"));
                Outlook.Run(() => module.RegistrationManager.Register("dana@contoso.example"));
            }
            finally
            {
                if (made) Directory.Delete(madeRoot, true);
            }

            var sent = Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Cast<MailItem>()
                .Single(m => m.To == Daltedor.Harmony.SpinMoudle.Properties.Resources.RegistrationEmail);
            Assert.Contains(module.Name, sent.Subject);
            Assert.EndsWith(module.RegistrationManager.InstallGuid, sent.Subject);
            Assert.Contains(module.Name, sent.HTMLBody);
            if (made) // the user's only signature, its pictures pointed at the signature folder
                Assert.Contains("Dana Reyes, Contoso<img src=\"" + new Uri(signatures).AbsoluteUri + "/Dana_files/logo.png\"", sent.HTMLBody);
        }

        [Fact]
        public void DropFolders_AreMadeUnderTheProductFolderPerAddress_FollowedThroughTheEngine_AndReleased()
        {
            var engine = Listen(0, ("CONNECTRULESTOFOLDER", p => "favorite-1"), ("DISCONNECTRULESFOLDER", p => ""));
            const string plans = "https://contoso.example/sites/team/Docs/Plans", other = "https://contoso.example/sites/team/Docs/Other";
            FolderTracker tracker = Outlook.Module.FolderTracker;

            Assert.True(tracker.CreateFolder("Plans", plans, "Plans", true));
            Assert.True(tracker.CreateFolder("Plans", other, "Other", false)); // the name is bound to another address

            var root = Subfolder(Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent,
                Outlook.AddIn.ConfigurationProvider.BrandingConfiguration.ProductName);
            Assert.Equal(plans, Subfolder(root, "Plans").WebViewURL);
            Assert.Equal(other, Subfolder(root, "Plans (2)").WebViewURL);
            Assert.Equal(1, root.Items.Count); // the notice of the first folder
            Assert.Equal("Plans (2)", tracker.GetFolderNameForUrl(other)[0]);

            // The sidebar initialized, the module's queue connects each folder it follows to the engine's favourite.
            Until(() => engine.Calls.Count(c => c.Item1 == "CONNECTRULESTOFOLDER") == 2);
            Assert.Equal(new[] { plans, "0" }, engine.Calls.Single(c => c.Item1 == "CONNECTRULESTOFOLDER" && c.Item2[0] == plans).Item2);

            Assert.True(tracker.StopFollowingFolder(plans));
            Assert.Equal(new[] { plans }, engine.Calls.Single(c => c.Item1 == "DISCONNECTRULESFOLDER").Item2);
            Assert.Equal("", Subfolder(root, "Plans").WebViewURL);
            Assert.Null(tracker.GetFolderNameForUrl(plans));
        }

        [Fact]
        public void MailPropertiesBridge_AnswersForTheMailDraggedFromTheExplorerUntilTheDragEnds()
        {
            var app = Outlook.Application;
            var draft = (MailItem)app.CreateItem(OlItemType.olMailItem);
            draft.To = "dana@contoso.example";
            draft.Subject = "Plans for the bridge";
            draft.HTMLBody = "<p>Plans attached</p>";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "plans.docx");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "x");
            draft.Attachments.Add(file);
            draft.Send();
            var mail = app.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().Single(m => m.Subject == draft.Subject);
            string id = (string)mail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001F");
            Outlook.Run(() => Outlook.Explorer.Select(mail));
            var bridge = BridgeContainer.GetBridge<IMailPropertiesBridge>();

            FromEngine("StartDnDToObvaro", "drag-1", "false");
            var fields = bridge.resolveFields("drag-1", id, 256 | 128 | 512);
            string[] attachments = bridge.getVisibleAttachments("drag-1", id);
            var unknown = bridge.resolveFields("drag-1", "<other@contoso.example>", 256);
            FromEngine("FinishDnDToObvaro", "drag-1");

            Assert.Equal(new[] { "EntryId", "BodyFormat", "IsMailItem" }, fields.Select(f => f.Name));
            Assert.Equal(new[] { mail.EntryID, "HTML", "True" }, fields.Select(f => f.Value));
            Assert.Equal(new[] { "plans.docx" }, attachments);
            Assert.Empty(unknown);
            Assert.Empty(bridge.resolveFields("drag-1", id, 256));
        }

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
                proxy.ProxySettingsType = Daltedor.Harmony.Preferences.ProxySettingsType.UseManual;
                proxy.HttpProxy = "proxy.contoso.example";
                proxy.httpProxyPort = 8080;
                proxy.Save();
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

        // The engine's answer to a window's OPENNEWWINDOW (its sidebar window and that window's listener) is played: the
        // Eclipse stand-in does not open the sidebar window yet. Tab out of the sidebar's title is a dialog key, which
        // the test fires as the title does.
        [Fact]
        public void AMessageWindowsSidebar_HandsItsButtonsTabAndMessageToItsSidebarWindowsListener_AndFollowsTheEnginesButtonCommands()
        {
            Listen(0, ("OPENNEWWINDOW", p => "5151,77"), ("CLOSEWINDOW", p => ""));
            var sidebar = Listen(77, ("RESIZESIDEBAR", p => ""), ("OUTLOOKITEMSELECTED", p => ""), ("NAVIGATIONBUTTONPRESSED", p => ""),
                ("SETFOCUSONSIDEBAR", p => ""));
            var mail = Received("Plans");
            Outlook.Run(() => mail.Display());
            var inspector = mail.GetInspector;
            var window = Outlook.Run(() => Outlook.AddIn.GetOutlookWindow(inspector));
            string handle = window.MainWindow.ToString(), mode = IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName);
            bool people = SocialConfiguration.ShowPeopleIntegration.isTrue();
            SocialConfiguration.ShowPeopleIntegration.setValue(true); // the people integration the selection feeds
            // The user opens the message window's sidebar (the ribbon's toggle).
            Outlook.Run(() => ((IWidgetHost)window).SetSidebarMode(SidebarMode.Normal));
            IHarmonyConfiguration.SidebarInspector.setProperty(Sidebar.SidebarModeValueName, mode);
            Until(() => sidebar.Calls.Any(c => c.Item1 == "OUTLOOKITEMSELECTED"));
            SocialConfiguration.ShowPeopleIntegration.setValue(people);

            FromEngine("ShowNavigationButton", handle, "2", "true");
            FromEngine("EnableNavigationButton", handle, "2", "true");
            FromEngine("SetFocusToNavigationButton", handle, "2");
            FromEngine("EnableNavigationButton", "1", "2", "false"); // another window's
            var history = Outlook.Run(() => Descendants(System.Windows.Forms.Control.FromHandle(((InterceptorBase<Inspector>)window).Sidebar.Handle))
                .OfType<System.Windows.Forms.ToolStrip>().Single(t => t.GetType().Name == "ContentPanelToolStrip").Items[2]);
            Assert.True(history.Available && history.Enabled && history.Selected);
            Outlook.Run(() => history.PerformClick());
            Outlook.Run(() => window.FireEvent(new SidebarTabToJava(false)));
            window.IsDummy = true; // as a message reopened for its properties is
            FromEngine("CloseDummyInspector", handle);

            string[] selected = sidebar.Calls.First(c => c.Item1 == "OUTLOOKITEMSELECTED").Item2;
            Assert.Equal(mail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001F"), selected[1]);
            Assert.Equal(new[] { "Plans", "False", "1", "olMail" }, selected.Skip(2).Take(4));
            Assert.Contains("dana@contoso.example", selected[6]);
            Assert.Equal(new[] { "2", "0" }, sidebar.Calls.Single(c => c.Item1 == "NAVIGATIONBUTTONPRESSED").Item2.Take(2));
            Assert.Equal(new[] { "Last" }, sidebar.Calls.Single(c => c.Item1 == "SETFOCUSONSIDEBAR").Item2);
            Assert.DoesNotContain(inspector, Outlook.Application.Inspectors.Cast<Inspector>());
        }

        [Fact]
        public void EngineCommands_OpenANewMail_AnErrorReportToSupportWithTheLogs_AndANoticeInTheProductFolder()
        {
            var engine = Listen(42, ("MessageWithResult-9", p => ""));
            var inspectors = Outlook.Application.Inspectors;
            int open = inspectors.Count;

            FromEngine("CreateOutlookMail", "Team lunch", "<p>Friday?</p>");
            FromEngine("GenerateErrorReport", "Collage failed", "<p>trace</p>");
            FromEngine("MessageWithResult", "NotifyAdHocShareFailed", "MessageWithResult-9", "42", "Sharing failed", "<p>No personal site</p>");

            var mail = (MailItem)inspectors[open + 1].CurrentItem;
            var report = (MailItem)inspectors[open + 2].CurrentItem;
            Outlook.Run(() => { report.GetInspector.Close(OlInspectorClose.olDiscard); mail.GetInspector.Close(OlInspectorClose.olDiscard); });
            Assert.Equal("Team lunch", mail.Subject);
            Assert.Contains("Friday?", mail.HTMLBody);
            Assert.Equal(0, mail.Attachments.Count);
            Assert.Equal("Collage failed", report.Subject);
            Assert.Equal(SupportEmailConfiguration.MainPageSupportEmail.getValue(), report.To);
            Assert.Equal("obvaro.logs.zip", report.Attachments[1].FileName);
            var root = Subfolder(Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent,
                Outlook.AddIn.ConfigurationProvider.BrandingConfiguration.ProductName);
            var notice = root.Items.Cast<MailItem>().Single(i => i.Subject == "Sharing failed");
            string body = notice.HTMLBody;
            notice.Delete(); // the product folder's notices are counted elsewhere
            Assert.Contains("No personal site", body);
            Assert.Equal("MessageWithResult-9", engine.Calls.Single().Item1);
        }

        /// <summary>A message Dana sent herself, as it is in her inbox.</summary>
        private static MailItem Received(string subject)
        {
            var draft = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            draft.To = "dana@contoso.example";
            draft.Subject = subject;
            draft.Send();
            return Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().Last(m => m.Subject == subject);
        }

        private static IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control)
        {
            return control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        private static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(50);
        }

        private static FolderClass Subfolder(object folder, string name)
        {
            return ((MAPIFolder)folder).Folders.Cast<FolderClass>().Single(f => f.Name == name);
        }
    }
}
