using System;
using System.IO;
using System.Linq;
using Daltedor.Harmony.AddIn.SaveAttachments;
using Harmony.Tests.Engine;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;
using Button = System.Windows.Forms.Button;
using Form = System.Windows.Forms.Form;
using Wait = Harmony.Tests.Programs.Wait;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A6 on-send interception from the add-in's start (see Outlook): Outlook's ItemSend reaches the OnSendInterceptor
    /// Init made, which tells its listeners (the Titus classification listener, the integration being on in the
    /// profile, see EmbeddedEngine) that the send started and ended. Mails without an open window are let through; a mail
    /// sent from its window with save-on-send on is saved to SharePoint where the user says.
    /// </summary>
    public class OnSendTests
    {
        private const string MarkedByTitus = "http://schemas.microsoft.com/mapi/string/{a94e2d1d-bd8c-4945-b94e-ed6e225de3cf}/MarkedByTitus";

        private static MailItem Mail(string subject)
        {
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.To = "someone@contoso.test";
            return mail;
        }

        [Fact]
        public void SendIsMarkedAllowedForTitus_RestrictedMailIsLeftAlone()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();

            var mail = Mail("Report");
            var restricted = Mail("Secret");
            try
            {
                mail.Send();
                Assert.True(mail.Sent);
                Assert.Equal("allow", mail.PropertyAccessor.GetProperty(MarkedByTitus));

                restricted.Permission = OlPermission.olDoNotForward;
                restricted.Send();
                Assert.True(restricted.Sent);
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => restricted.PropertyAccessor.GetProperty(MarkedByTitus));
            }
            finally
            {
                Outlook.Run(() => { mail.Delete(); mail.Delete(); restricted.Delete(); restricted.Delete(); });
            }
        }

        // The user writes a mail in its window, picks Save and Open in the Save menu of the window's ribbon and sends it:
        // the add-in asks where to save it; the user browses to the folder Plans in the sidebar's location picker and says
        // Yes: the mail goes out, is saved in Plans, and the saved item's page (the site's application page, set by the
        // administrator) opens in the desktop's browser (here a program of the test's, first on PATH as the desktop's
        // opener, that writes down the address it was given).
        [Fact]
        public void SaveAndOpenPickedInTheMailsWindowSavesTheSentMailWhereTheUserPicks_AndOpensItsPage()
        {
            EmbeddedEngine.Start();
            var settings = Daltedor.Harmony.AddIn.Properties.Settings.Default;
            var recent = settings.RecentLocations;
            string target = settings.LastTargetLocation;
            string saved = FakeSharePointSite.Instance.Disk("/Docs/Plans/Saved on send.msg");
            var mail = Mail("Saved on send");
            Shell picker = null;
            var user = new SharingFromTheMenuTests.AtTheDialog(); // the picker loads its tree in jobs of its own
            using (var opener = new DocumentActionsTests.RecordingOpener())
            using (Outlook.Settings(@"PromptToSaveEmailOnSend\ButtonState", @"PromptToSaveEmailOnSend\SaveAndOpen", "ReplaceAttachmentsWithLinks", @"VerifyRecipientsAccess\Checked", "OpenApplicationPage", "DefaultApplicationPage"))
            try
            {
                Outlook.AddIn.ConfigurationProvider.Settings.setValue("OpenApplicationPage", "true");
                Outlook.AddIn.ConfigurationProvider.Settings.setValue("DefaultApplicationPage", "SitePages/Item.aspx?ID={ItemId}");
                BrowsedSite.Open("/Docs", true); // the site is one of the user's sites (the picker's tree lists those)
                Outlook.Run(() => mail.Display());
                Outlook.Run(() => Outlook.AddIn.Button_Action(new WebTabsTests.RibbonControl("CheckSaveMessageButton_NewMail_SaveAndOpen", mail.GetInspector)));
                Outlook.Post(() => mail.Send());
                SaveAttachmentsForm form = null;
                Wait.Until(() => (form = Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<SaveAttachmentsForm>().FirstOrDefault())) != null);
                Func<string, System.Windows.Forms.Control> find = name => form.Controls.Find(name, true).Single();
                com.daltedor.common.JUIUtil.asyncExec(user);
                Outlook.Post(() => ((Button)find("btnBrowse")).PerformClick());
                org.eclipse.swt.widgets.Tree tree = null;
                TreeItem plans = null;
                Wait.Until(() =>
                {
                    SidebarPart.OnUiThread(() =>
                    {
                        picker = Display.getCurrent().getShells().FirstOrDefault(s => !s.isDisposed() && s.getData() is com.daltedor.sharepoint.sidebar.dialogs.ILocationPickerDialog);
                        tree = picker == null ? null : StandaloneSidebar.Find<org.eclipse.swt.widgets.Tree>(picker);
                        plans = tree == null ? null : Harmony.Tests.Engine.LocationPickerTests.expand(tree, tree.getItems(), "Team A", "Documents", "Plans");
                    });
                    return plans != null;
                });
                SidebarPart.OnUiThread(() =>
                {
                    tree.setSelection(plans);
                    tree.notifyListeners(SWT.Selection, new Event { item = plans });
                    picker.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                });
                Wait.Until(() => Outlook.Run(() => find("lblSelectedLocation").Text) == "Team A > Documents > Plans");
                Outlook.Run(() => ((Button)find("btnYes")).PerformClick());

                // (the sidebar then shows Plans and, if its visits there, in this test and earlier ones, reach the count at
                // which it suggests a favorite (3, 9, ...), asks her to add it: she says no; the mail goes out once answered)
                Wait.Until(() =>
                {
                    SidebarPart.OnUiThread(() =>
                    {
                        foreach (Shell suggestion in Display.getCurrent().getShells().Where(s => s.getData() is com.daltedor.sharepoint.sidebar.dialogs.SuggestFavoriteDialog && s.isVisible()))
                            suggestion.close();
                    });
                    return mail.Sent && File.Exists(saved) && new FileInfo(saved).Length > 0 && File.Exists(opener.Opened);
                });
                Assert.Equal(FakeSharePointSite.Instance.Site + "/SitePages/Item.aspx?ID=" + (string)FakeSharePointSite.Instance.Kept("/Docs/Plans/Saved on send.msg").Attribute("id"), File.ReadAllText(opener.Opened));
            }
            finally
            {
                SidebarPart.OnUiThread(() => { if (picker != null && !picker.isDisposed()) picker.close(); });
                user.Dispose();
                // (and the warning the add-in shows when the sent mail's window closes while its sidebar is still busy)
                Outlook.Run(() => { foreach (Form open in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f is SaveAttachmentsForm || f.GetType().Name == "MessageBoxForm").ToArray()) open.Close(); });
                Outlook.Run(() =>
                {
                    if (!mail.Sent) mail.Close(OlInspectorClose.olDiscard);
                    else { mail.Delete(); mail.Delete(); } // to Deleted Items, and out of it
                });
                // The saved message is deleted from the server again, as the sidebar deletes it (not asking).
                if (File.Exists(saved))
                {
                    EmbeddedEngine.View().delete(new[] { FakeSharePointSite.Instance.Item("/Docs/Plans/Saved on send.msg") }, false);
                    Wait.Until(() => !File.Exists(saved));
                }
                SitesTests.removeAllSites();
                settings.RecentLocations = recent;
                settings.LastTargetLocation = target;
                settings.Save();
            }
        }
    }
}
