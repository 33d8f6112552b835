using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Daltedor.Harmony.AddIn.SaveAttachments;
using Harmony.Tests.Engine;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A1 save attachments: in Outlook's main window (see Outlook) the user selects a sent mail with an attachment and
    /// presses the ribbon's Save Attachments button; the dialog opens with the folder the window's sidebar shows as its
    /// location (its breadcrumbs, read from the engine: the sidebar's GETCURRENTLOCATION, then its fields) and the
    /// attachment checked; on OK the attachment is put into that folder on the SharePoint stand-in and, with the
    /// dialog's option to replace attachments with links on (as it is by default), the mail shows the link to the saved
    /// file in its place.
    /// </summary>
    public class HarmonySaveAttachmentsTests : IDisposable
    {
        private readonly string[] _before = Directory.GetFiles(FakeSharePointSite.Instance.Disk("/Docs/Plans"));
        // The recent locations and the last one saved to, which the add-in keeps in its user settings.
        private readonly Daltedor.Harmony.AddIn.Properties.Settings _settings = Daltedor.Harmony.AddIn.Properties.Settings.Default;
        private readonly System.Collections.Specialized.StringCollection _recent;
        private readonly string _lastTarget;
        private readonly WebTabsTests.RibbonControl _button;
        private readonly List<MailItem> _mails = new List<MailItem>();

        public HarmonySaveAttachmentsTests()
        {
            EmbeddedEngine.Start();
            _recent = _settings.RecentLocations;
            _lastTarget = _settings.LastTargetLocation;
            _button = new WebTabsTests.RibbonControl("SaveAttachmentsButton", Outlook.Explorer);
        }

        public void Dispose()
        {
            _settings.RecentLocations = _recent;
            _settings.LastTargetLocation = _lastTarget;
            _settings.Save();
            Outlook.Run(() =>
            {
                Outlook.Explorer.Select();
                foreach (var mail in _mails)
                {
                    mail.Delete(); // to Deleted Items, and out of it
                    mail.Delete();
                }
            });
            // The saved attachments deleted from the server again, as the sidebar deletes them (not asking).
            string[] saved = Directory.GetFiles(FakeSharePointSite.Instance.Disk("/Docs/Plans")).Except(_before).ToArray();
            if (saved.Length > 0)
            {
                EmbeddedEngine.View().delete(saved.Select(f => FakeSharePointSite.Instance.Item("/Docs/Plans/" + Path.GetFileName(f))).ToArray(), false);
                Harmony.Tests.Programs.Wait.Until(() => !saved.Any(File.Exists));
            }
            SitesTests.removeAllSites();
        }

        /// <summary>A mail the user sent, with text files attached, selected in the main window.</summary>
        private MailItem SelectSentMail(string attachment, OlPermission permission = OlPermission.olUnrestricted, params string[] more)
        {
            return Outlook.Run(() =>
            {
                var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
                mail.Subject = "Figures";
                mail.To = "someone@contoso.test";
                mail.Permission = permission;
                string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                foreach (string name in more.Prepend(attachment))
                {
                    File.WriteAllText(Path.Combine(dir, name), Path.GetFileNameWithoutExtension(name));
                    mail.Attachments.Add(Path.Combine(dir, name));
                }
                Directory.Delete(dir, true); // the mail keeps the attachment's bytes
                mail.Send();
                _mails.Add(mail);
                Outlook.Explorer.Select(mail);
                return mail;
            });
        }

        /// <summary>
        /// The user presses the control (on Outlook's thread); once the dialog shows she reads its location and its
        /// option to replace attachments with links, and presses OK.
        /// </summary>
        private static (string, bool) PressAndConfirm(WebTabsTests.RibbonControl control)
        {
            string location = null;
            bool replace = false;
            Exception failed = null;
            var user = new Thread(() =>
            {
                SaveAttachmentsForm form = null;
                for (int i = 0; i < 300 && (form = System.Windows.Forms.Application.OpenForms.OfType<SaveAttachmentsForm>().FirstOrDefault()) == null; i++)
                    Thread.Sleep(100);
                try
                {
                    form?.Invoke((MethodInvoker)(() =>
                    {
                        location = form.Controls.Find("lblSelectedLocation", true).Single().Text;
                        replace = ((CheckBox)form.Controls.Find("chkBxReplace", true).Single()).Checked;
                        ((Button)form.Controls.Find("btnOk", true).Single()).PerformClick();
                    }));
                }
                catch (Exception e)
                {
                    failed = e;
                    form.Invoke((MethodInvoker)form.Close);
                }
            });
            user.Start();
            Outlook.Run(() => Outlook.AddIn.Button_Action(control));
            user.Join();
            Assert.Null(failed);
            return (location, replace);
        }

        /// <summary>The file saved into the folder Plans, once written (the upload makes it first, then writes it).</summary>
        private static string SavedInPlans(string name)
        {
            string saved = FakeSharePointSite.Instance.Disk("/Docs/Plans/" + name);
            for (int i = 0; i < 300 && !(File.Exists(saved) && new FileInfo(saved).Length > 0); i++)
                Thread.Sleep(100);
            return saved;
        }

        [Fact]
        public void TheRibbonButtonSavesTheSelectedMailsAttachmentIntoTheFolderTheSidebarShows()
        {
            BrowsedSite.Open("/Docs/Plans", true);
            MailItem mail = SelectSentMail("figures.txt");

            var (location, replace) = PressAndConfirm(_button);

            Assert.Equal("Team A > Documents > Plans", location);
            Assert.Equal("figures", File.ReadAllText(SavedInPlans("figures.txt")));
            string link = "<a href=\"" + FakeSharePointSite.Instance.Site + "/Docs/Plans/figures.txt\">figures.txt</a>";
            for (int i = 0; i < 300 && !Outlook.Run(() => mail.HTMLBody).Contains(link); i++)
                Thread.Sleep(100);
            Assert.True(replace);
            Assert.Contains(link, Outlook.Run(() => mail.HTMLBody));
            Assert.Equal(0, Outlook.Run(() => mail.Attachments.Count));
        }

        // The same from Outlook's context menus, where Outlook hands the menu item what was right-clicked as its Context:
        // the attachment the user selected in the reading pane (the attachment selection), only that one is checked and
        // saved (and replaced by its link); the mail in the list (the selection), its message and attachments are
        // checked and saved.
        [Fact]
        public void TheAttachmentsContextMenuSavesTheSelectedAttachment()
        {
            BrowsedSite.Open("/Docs/Plans", true);
            MailItem mail = SelectSentMail("figures.txt", OlPermission.olUnrestricted, "notes.txt");
            var item = Outlook.Run(() =>
            {
                Outlook.Explorer.SelectAttachments(mail.Attachments[2]);
                return new WebTabsTests.RibbonControl("SaveAttachmentsMenuItem", Outlook.Explorer.AttachmentSelection);
            });
            Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Visible(item)));

            PressAndConfirm(item);

            Assert.Equal("notes", File.ReadAllText(SavedInPlans("notes.txt")));
            for (int i = 0; i < 300 && Outlook.Run(() => mail.Attachments.Count) > 1; i++)
                Thread.Sleep(100);
            Assert.Equal("figures.txt", Outlook.Run(() => Assert.Single(mail.Attachments.Cast<Attachment>()).FileName));
            Assert.False(File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/figures.txt")));
        }

        [Fact]
        public void TheMailContextMenuSavesTheMessage()
        {
            BrowsedSite.Open("/Docs/Plans", true);
            SelectSentMail("figures.txt");
            var item = Outlook.Run(() => new WebTabsTests.RibbonControl("SaveMessageMenuItem", Outlook.Explorer.Selection));
            Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Visible(item)));

            PressAndConfirm(item);

            Assert.True(new FileInfo(SavedInPlans("Figures.msg")).Length > 0);
            Assert.Equal("figures", File.ReadAllText(SavedInPlans("figures.txt"))); // its attachments checked too
        }

        // Rights-protected mail (do not forward; protected content comes as one message.rpmsg attachment) is not saved.
        [Fact]
        public void TheButtonIsDisabledForRightsProtectedMail()
        {
            Func<bool> enabled = () => Outlook.Run(() => Outlook.AddIn.Button_Enabled(_button));
            SelectSentMail("figures.txt", OlPermission.olDoNotForward);
            Assert.False(enabled());

            var rpmsg = SelectSentMail("message.rpmsg");
            rpmsg.Attachments[1].PropertyAccessor.SetProperty(
                "http://schemas.microsoft.com/mapi/proptag/0x370E001E", "application/x-microsoft-rpmsg-message");
            Assert.False(enabled());

            SelectSentMail("figures.txt");
            Assert.True(enabled());
        }
    }
}
