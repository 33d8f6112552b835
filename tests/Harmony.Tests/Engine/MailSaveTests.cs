using System;
using System.IO;
using System.Linq;
using Daltedor.Harmony.SpinMoudle;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J7 save mail, the unique-name branch: the add-in (AttachmentsUploadService through MSGWrapper) asks the sidebar
    // window of its Outlook window to put a saved message into a location under a unique name. (The ribbon's Save
    // Attachments and Save Message menu, in AddIn/, take the same path without it.)
    public class MailSaveTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
        private readonly IntPtr _window = EmbeddedEngine.Window();
        private readonly string _location;
        private readonly string[] _before = Directory.GetFiles(FakeSharePointSite.Instance.Disk("/Docs/Plans"));

        public MailSaveTests()
        {
            Directory.CreateDirectory(_dir);
            // The folder Plans, as the sidebar of the Outlook window hands it to the add-in (the save dialog's location).
            BrowsedSite.Open("/Docs/Plans", true);
            _location = MSGWrapper.GetCurrentLocation(true, _window);
        }

        public void Dispose()
        {
            SitesTests.removeAllSites();
            foreach (string file in Directory.GetFiles(FakeSharePointSite.Instance.Disk("/Docs/Plans")).Except(_before))
                File.Delete(file);
            Directory.Delete(_dir, true);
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
            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans/" + name, MSGWrapper.GetFullUrl(reply[0].Substring(reply[0].IndexOf(';') + 1)));
        }
    }
}
