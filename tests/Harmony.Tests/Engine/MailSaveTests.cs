using System;
using System.IO;
using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using Daltedor.Harmony.SpinMoudle;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J7 save mail and its attachments to SharePoint: the add-in (AttachmentsUploadService through MSGWrapper) asks the
    // sidebar window of its Outlook window to start uploading attachments into a location, to upload each attachment
    // as HTML and to end the upload; the attachment is put into the folder and answered with the HTML link that
    // replaces it in the mail. UploadEMailMessage puts the saved message itself there.
    public class MailSaveTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
        private readonly IntPtr _window = EmbeddedEngine.Window();
        private readonly string _location = SiteHelper.toBase64(Favorite.create(BrowsedSite.Plans()));
        private readonly string[] _before = Directory.GetFiles(FakeSharePointSite.Instance.Disk("/Docs/Plans"));

        public MailSaveTests()
        {
            Directory.CreateDirectory(_dir);
            SitesTests.addSite();
        }

        public void Dispose()
        {
            SitesTests.removeAllSites();
            foreach (string file in Directory.GetFiles(FakeSharePointSite.Instance.Disk("/Docs/Plans")).Except(_before))
                File.Delete(file);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void AnAttachmentIsPutIntoTheLocationAndAnsweredWithTheLinkThatReplacesIt()
        {
            string attachment = Path.Combine(_dir, "att.txt");
            File.WriteAllText(attachment, "figures");

            Assert.True(MSGWrapper.StartProcessAttachments(_location + ",CreateNew", 1, "mail-1", true, false, _window));
            string html = MSGWrapper.UploadNextAttachmentAsHtml2(attachment, "att.txt", _location, _dir, "mail-1", _window);
            MSGWrapper.EndUploadAttachments("mail-1", _window);

            Assert.Equal("figures", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/att.txt")));
            // The add-in reads the link and, from its alt text, the name the attachment got.
            string link = File.ReadAllText(html);
            Assert.StartsWith("<a href=\"" + FakeSharePointSite.Instance.Site + "/Docs/Plans/att.txt\">", link);
            Assert.Contains(" alt=\"att.txt\"", link);
        }

        // J7 save mail: the add-in (AttachmentsUploadService.UploadMessage) sends the message file it saved with its name,
        // location and the unique-name flag; the mail plug-in makes it a mail item, whose name gets a unique suffix
        // (MailRenameBeforeUpload, here a time stamp: the stand-in cannot read the message's sender and date), and the
        // file is put into the folder. The add-in gets "id;favorite", the address to open when the item still lacks
        // required properties (empty here) and the name it got.
        [Fact]
        public void AMessageFileIsPutIntoTheLocationUnderAUniqueNameAndAnsweredWithTheItemItBecame()
        {
            string msg = Path.Combine(_dir, "mail.msg");
            File.WriteAllText(msg, "<message><subject>Plan review</subject></message>");

            string[] reply = MSGWrapper.UploadEMailMessage(msg, "Plan review.msg", _location, true, "Default", false, false, true, _window);

            string name = reply[2];
            Assert.Matches(@"^Plan review_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.\d{3}\.msg$", name);
            Assert.Equal("<message><subject>Plan review</subject></message>", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/" + name)));
            Assert.Equal(new[] { "", name }, reply.Skip(1));
            Assert.StartsWith((string)FakeSharePointSite.Instance.Kept("/Docs/Plans/" + name).Attribute("id") + ";", reply[0]);
            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans/" + name, SiteHelper.fromBase64(reply[0].Substring(reply[0].IndexOf(';') + 1)).getFullUrl());
        }
    }
}
