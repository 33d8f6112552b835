using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using com.daltedor.sharepoint.sidebar.mail.outlook.extensions;
using com.daltedor.sharepoint.view;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // J8 mail header mapping: the mail plug-in turns the header mappings (defaults merged with the stored ones) into
    // the optional columns the sidebar's plug-in chain offers, each naming the SharePoint fields a mail header is
    // written to; Configure on the SharePoint module's page of the add-in's preferences has the sidebar edit them. Where
    // the policy allows, a message saved into a library without header columns has the sidebar offer to add them.
    public class HeaderMappingTests
    {
        // The dialog of the type once the sidebar shows it (the engine's dialogs live on its UI thread).
        private static Shell shown<T>() => BizcardTests.Shown(() => Display.getDefault().getShells().FirstOrDefault(s => s.getData() is T && !s.isDisposed()));

        // The user opens the add-in's preferences from the ribbon and presses Configure on the module's page
        // (EDITHEADERMAPPING); in the sidebar's dialog the user edits the fields of From (in Outlook the dialog edits only:
        // no Add or Remove) to the header column of Cc, presses OK and closes the preferences. With adding the headers as
        // metadata on (as an administrator sets it), a message she then saves into a library with the header columns (see
        // below) has its sender in that column.
        [Fact]
        public void ConfigureInThePreferencesEditsAMappingAndASavedMessageHasTheHeaderInItsNewColumn()
        {
            EmbeddedEngine.Start();
            MailIntegrationConfiguration configuration = MailIntegrationConfiguration.getMailIntegrationConfiguration();
            Outlook.Post(() => Outlook.AddIn.Button_Action(new WebTabsTests.RibbonControl("PreferencesLauncher", Outlook.Explorer)));
            System.Windows.Forms.Form preferences = null;
            Programs.Wait.Until(() => (preferences = Outlook.Run(() => System.Windows.Forms.Application.OpenForms
                .OfType<Daltedor.Harmony.AddIn.Preferences.HarmonyPreferncesForm>().SingleOrDefault())) != null);
            try
            {
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    Outlook.Post(() =>
                    {
                        var configure = AddIn.PreferencesTests.All(preferences).OfType<System.Windows.Forms.Button>()
                            .Single(b => b.Parent?.Parent?.GetType().FullName == "Daltedor.Harmony.SpinMoudle.Preferences.AdvancedPrefs");
                        AddIn.PreferencesTests.OpenTabOf(configure);
                        configure.PerformClick();
                    });
                    Shell mappings = shown<MailHeadersMappingDialog>();
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Table table = StandaloneSidebar.Find<Table>(mappings);
                        table.setSelection(table.getItems().Single(r => ((IMailHeaderMapping)r.getData()).getHeader() == "From"));
                        table.notifyListeners(SWT.Selection, new Event());
                        StandaloneSidebar.Find<Button>(mappings, b => b.getText() == MailDialogsMessages.MailHeadersMappingDialogEdit).notifyListeners(SWT.Selection, new Event());
                    }));
                    Shell edit = shown<EditMailHeaderMappingDialog>();
                    SidebarPart.OnUiThread(() =>
                    {
                        Text header = StandaloneSidebar.Find<Text>(edit);
                        StandaloneSidebar.Find<Text>(edit, t => t != header).setText("hrmV2Cc");
                        edit.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    });
                    SidebarPart.OnUiThread(() => mappings.getDefaultButton().notifyListeners(SWT.Selection, new Event()));
                    SidebarPart.OnUiThread(() => { }); // (the dialog closed)
                }
                Outlook.Run(() => ((System.Windows.Forms.Button)preferences.Controls.Find("propertiesCancel", true).Single()).PerformClick());
                using (new Programs.KeptKey(Microsoft.Win32.Registry.LocalMachine, Profile.PrefsPath + @"\AddMetadata", ""))
                {
                    Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Profile.PrefsPath + @"\AddMetadata", "", "true");
                    savedIntoANewLibrary("Mapped", "Mapped headers", data =>
                        Assert.StartsWith(Outlook.Application.Session.CurrentUser.Name, (string)data.Elements("item").Single(i => (string)i.Attribute("path") == "a/Mapped/Mapped headers.msg")
                                                                   .Elements("field").SingleOrDefault(f => (string)f.Attribute("name") == "hrmV2Cc")));
                }
            }
            finally
            {
                Outlook.Run(() => { if (!preferences.IsDisposed) preferences.Close(); });
                if (configuration.getMailHeaderMappingList().getMappingForHeader("From") is ProvisionedMailHeaderMapping edited)
                    configuration.getMailHeaderMappingList().removeItem(edited);
                MailIntegrationConfiguration.saveMailIntegrationConfiguration(configuration);
            }
        }

        // The policy offers the header columns everywhere (1). The user selects a message Dana sent herself and, while the
        // sidebar of Outlook's main window shows a library without them (Mail, new), picks it from the Save Message menu's
        // recent locations; the sidebar asks and she presses Yes: the site gets the header columns and the content type
        // Email linking them, the library gets the type and its view of the columns, a callout says so, and the message is
        // saved there (its columns stay empty: adding the headers as metadata is off by default).
        [Fact]
        public void AMessageSavedIntoALibraryWithoutHeaderColumns_YesAddsTheEmailTypeWithThemAndItsView()
        {
            EmbeddedEngine.Start();
            savedIntoANewLibrary("Mail", "Header columns", data =>
            {
                XElement email = data.Elements("contenttype").Single(t => (string)t.Attribute("site") == "a" && (string)t.Attribute("name") == "Email");
                Assert.Equal(new[] { "hrmV2To", "hrmV2From", "hrmV2Cc", "hrmV2Subject", "hrmV2Recieved", "hrmV2ConversationTopic", "hrmV2ConversationIndex", "hrmV2HasAttachments", "hrmV2MailPreviewData" },
                             email.Elements("link").Select(l => (string)l.Attribute("name")));
                Assert.Equal(new[] { "hrmV2ConversationIndex", "hrmV2MailPreviewData" }, email.Elements("link").Where(l => (string)l.Attribute("hidden") == "true").Select(l => (string)l.Attribute("name")));
                Assert.Equal("DateTime", (string)data.Elements("column").Single(c => (string)c.Attribute("name") == "hrmV2Recieved").Attribute("type"));
                Assert.Contains(data.Elements("contenttype"), t => (string)t.Attribute("library") == "a/Mail" && ((string)t.Attribute("id")).StartsWith((string)email.Attribute("id")) &&
                                                                   (string)t.Attribute("hidden") == "false");
                Assert.Equal("DocIcon,hrmV2HasAttachments,FileLeafRef,hrmV2From,hrmV2To,hrmV2Recieved",
                             (string)data.Elements("view").Single(v => (string)v.Attribute("library") == "a/Mail" && (string)v.Attribute("name") == SideBarMessages.AutoEMHViewName).Attribute("fields"));
                Assert.NotNull(FakeSharePointSite.Instance.Kept("/Mail/Header columns.msg"));
                // and the sidebar tells her in a callout (the add-in's tip window)
                Daltedor.Utils.InfoTip tip = null;
                for (int i = 0; i < 50 && tip == null; i++, System.Threading.Thread.Sleep(100))
                    tip = System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Utils.InfoTip>().FirstOrDefault();
                Assert.Equal(new[] { SideBarMessages.CreatedEMHTitle, SideBarMessages.CreatedEMHText }, new[] { tip?.Title, tip?.Message });
            });
        }

        // The sidebar used before: the site's home had been shown (its libraries listed) when the user opens it again and
        // goes into the new library from there. With adding the headers as metadata on, the message she saves there (Yes)
        // goes up as an Email with its headers, its subject in the column Subject.
        [Fact]
        public void AMessageSavedIntoALibraryOpenedFromTheSiteShownBefore_HasItsHeaders()
        {
            EmbeddedEngine.Start();
            using (new Programs.KeptKey(Microsoft.Win32.Registry.LocalMachine, Profile.PrefsPath + @"\AddMetadata", ""))
            {
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Profile.PrefsPath + @"\AddMetadata", "", "true");
                savedIntoANewLibrary("Kept", "Kept headers", data =>
                    Assert.Equal("Kept headers", (string)data.Elements("item").Single(i => (string)i.Attribute("path") == "a/Kept/Kept headers.msg")
                                                            .Elements("field").SingleOrDefault(f => (string)f.Attribute("name") == "hrmV2Subject")), true);
            }
        }

        // The user selects a message she sent herself with the subject, saves it into a new library as above (Yes), and the
        // check sees the server's data once it is saved; all is put back after. From the site: the library opened with a
        // double-click on its row at the site's home, shown twice (the second time after Home).
        private static void savedIntoANewLibrary(string library, string subject, System.Action<XElement> check, bool fromTheSite = false)
        {
            var site = FakeSharePointSite.Instance;
            var policy = SidebarConfiguration.AutoEmailHeaderMappingBehavior;
            string stored = policy.keyExists() ? policy.getSettingsValue() : null;
            var settings = Daltedor.Harmony.AddIn.Properties.Settings.Default;
            var recent = settings.RecentLocations;
            string target = settings.LastTargetLocation;
            XElement found = site.Data();
            Directory.CreateDirectory(site.Disk("/" + library));
            MailItem mail = null;
            NotificationsTests.CloseTips(); // (the add-in shows one at a time)
            try
            {
                policy.setValue("1");
                var draft = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
                draft.To = "dana@contoso.example";
                draft.Subject = subject;
                draft.Send();
                Outlook.Run(() => { draft.Delete(); draft.Delete(); }); // to Deleted Items, and out of it
                mail = Outlook.Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().Last(m => m.Subject == subject);
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    BrowsedSite.Open(fromTheSite ? "" : "/" + library, true);
                    if (fromTheSite)
                    {
                        BrowsedSite.Open("", true);
                        TreeItem row = EmbeddedEngine.ListedRow(library);
                        SidebarPart.OnUiThread(() =>
                        {
                            row.getParent().setSelection(row);
                            row.getParent().notifyListeners(SWT.Selection, new Event { item = row });
                            StandaloneSidebar.DoubleClick(row);
                        });
                        Programs.Wait.Until(() => EmbeddedEngine.View().getCurrentLocation()?.getFullUrl() == site.Site + "/" + library);
                        SitesTests.settle();
                    }
                    Outlook.Run(() => Outlook.Explorer.Select(mail));
                    string menu = Outlook.Run(() => Outlook.AddIn.Button_Content(new WebTabsTests.RibbonControl("SaveMessageMenu", Outlook.Explorer)));
                    string item = Regex.Match(menu, "id=\"(SaveMessageMenuButton_Recent_[^\"]+)\" label=\"Team A &gt; " + library + "\"").Groups[1].Value;
                    Outlook.Post(() => Outlook.AddIn.Button_Action(new WebTabsTests.RibbonControl(item, Outlook.Explorer)));
                    Shell consent = shown<AutoMailHeaderMappingUserConsentDialog>();
                    SidebarPart.OnUiThread(() => StandaloneSidebar.Find<Button>(consent, b => b.getText() == SideBarMessages.AutoEMHYesText).notifyListeners(SWT.Selection, new Event()));
                    // (then the message is put there, checked out, given its title and checked in)
                    for (int i = 0; i < 300 && !site.Data().Elements("item").Any(e => (string)e.Attribute("path") == "a/" + library + "/" + subject + ".msg" && e.Attribute("checkout") == null &&
                                                                                      e.Elements("field").Any()); i++)
                        System.Threading.Thread.Sleep(100);
                }
                check(site.Data());
            }
            finally
            {
                Outlook.Run(() =>
                {
                    foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToArray())
                        box.Close();
                });
                NotificationsTests.CloseTips();
                SitesTests.removeAllSites();
                // The library and the message go, and what the server keeps of them and of the site's new columns and type.
                Directory.Delete(site.Disk("/" + library), true);
                site.Restore(found);
                settings.RecentLocations = recent;
                settings.LastTargetLocation = target;
                settings.Save();
                if (mail != null) Outlook.Run(() => { Outlook.Explorer.Select(); mail.Delete(); mail.Delete(); });
                if (stored == null) policy.deleteKey();
                else policy.setValue(stored);
            }
        }
    }
}
