using System;
using System.IO;
using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Daltedor.Harmony.SpinMoudle;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J6 upload: a file dropped on a folder of the sidebar window (StandaloneSidebar) is put into the folder on the
    // SharePoint stand-in; an upload the add-in asks of the sidebar window of Outlook's main window into a folder gone
    // from the server fails.
    public class UploadTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"), "report.txt");

        public UploadTests()
        {
            EmbeddedEngine.Start();
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, "quarterly figures");
        }

        public void Dispose() => Directory.Delete(Path.GetDirectoryName(_file), true);

        // A file dragged from outside and dropped on the folder Plans of the sidebar window (the row the user clicked): it is
        // written into the folder, then the sidebar checks it out to set its title, checks it in again, and goes into the
        // folder with the file selected.
        [Fact]
        public void AFileDroppedOnAFolderIsPutIntoIt() => StandaloneSidebar.Run(() =>
        {
            string file = Path.Combine(Path.GetTempPath(), "drop-" + Guid.NewGuid().ToString("N"), "report.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "quarterly figures");
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DropFiles(StandaloneSidebar.Select("Plans"), file));
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Data().Elements("item").Any(i => (string)i.Attribute("path") == "a/Docs/Plans/report.txt" &&
                    i.Attribute("checkout") == null && i.Elements("field").Any(f => (string)f.Attribute("name") == "Title" && f.Value == "report")));
                Assert.Equal("quarterly figures", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/report.txt")));
                // Then the sidebar goes into the folder and selects the file there.
                string[] selected = null;
                StandaloneSidebar.Until(() =>
                {
                    StandaloneSidebar.OnUi(() => selected = StandaloneSidebar.Tree().getSelection().Select(r => (r.getData() as BaseViewItem)?.getName()).ToArray());
                    return StandaloneSidebar.View.getCurrentLocation()?.getFullUrl() == FakeSharePointSite.Instance.Site + "/Docs/Plans" && selected.SequenceEqual(new[] { "report.txt" });
                });
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
                // The uploaded file is deleted from the server again, as the sidebar deletes it (not asking).
                if (File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/report.txt")))
                {
                    StandaloneSidebar.View.delete(new[] { (com.daltedor.sharepoint.view.ViewItem)FakeSharePointSite.Instance.Item("/Docs/Plans/report.txt") }, false);
                    StandaloneSidebar.Until(() => !File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/report.txt")));
                }
            }
        });

        // A folder another user removed after the sidebar showed it, chosen as the place to save a mail to (the add-in's
        // UploadEMailMessage): the upload stops, and the add-in is told the location cannot be reached.
        [Fact]
        public void AFolderRemovedOnTheServerFailsTheUploadAsUnreachable()
        {
            Directory.CreateDirectory(FakeSharePointSite.Instance.Disk("/Docs/Plans/Old"));
            try
            {
                BrowsedSite.Open("/Docs/Plans/Old", true);
                string location = MSGWrapper.GetCurrentLocation(true, EmbeddedEngine.Window());
                Directory.Delete(FakeSharePointSite.Instance.Disk("/Docs/Plans/Old"));

                var e = Assert.Throws<Daltedor.Native.MessageException>(() => MSGWrapper.UploadEMailMessage(_file, "report.txt", location, true, "Default",
                    false, false, false, EmbeddedEngine.Window()));

                Assert.Equal("The email cannot be saved because the SharePoint location Team A > Documents > Plans > Old cannot be reached.", e.Message);
                Assert.False(Directory.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/Old")));
            }
            finally
            {
                SitesTests.removeAllSites();
            }
        }
    }
}
