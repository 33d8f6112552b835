using System;
using System.IO;
using System.Linq;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J6 upload: the sidebar's files uploader (what the upload operations run, with the upload handlers of the
    // plug-ins in the running engine) puts a local file into a browsed folder of the fake server. The view part is
    // made the way the workbench makes it, without opening its window (an embedded window needs Outlook's).
    public class UploadTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"), "report.txt");

        private const string Uploaded = "<z:row ows_ID=\"3\" ows_FileLeafRef=\"3;#report.txt\" ows_FileRef=\"3;#sites/a/Docs/Plans/report.txt\" ows_FSObjType=\"3;#0\" " +
                                        "ows_Modified=\"2020-01-02 03:04:05\" ows_UniqueId=\"3;#{55555555-4444-4444-4444-444444444444}\" ows_ContentTypeId=\"0x010100AA\" />";

        public UploadTests()
        {
            EmbeddedEngine.Start();
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, "quarterly figures");
        }

        public void Dispose() => Directory.Delete(Path.GetDirectoryName(_file), true);

        // The server taking the file: it is written with PUT, then found by its address or id, checked out for its
        // properties and updated.
        private static string Server(FakeSharePointSite.Request r, bool acceptPut)
        {
            if (r.Method == "PUT") return acceptPut ? "" : null;
            if (r.Action == "GetListItems" && (r.Body.Contains(">sites/a/Docs/Plans/report.txt<") || r.Body.Contains("<Value Type=\"Integer\">3</Value>")))
                return FakeSharePointSite.Soap("GetListItems", "<GetListItemsResult>" +
                    (FakeSharePointSite.Instance.Taken().Any(p => p.Method == "PUT") ? FakeSharePointSite.Rows(Uploaded) : FakeSharePointSite.Rows()) + "</GetListItemsResult>");
            if (r.Action == "CheckOutFile") return FakeSharePointSite.Soap("CheckOutFile", "<CheckOutFileResult>true</CheckOutFileResult>");
            if (r.Action == "UpdateListItems")
                return FakeSharePointSite.Soap("UpdateListItems", "<UpdateListItemsResult><Results><Result ID=\"1,Update\"><ErrorCode>0x00000000</ErrorCode></Result></Results></UpdateListItemsResult>");
            return BrowsedSite.Reply(r);
        }

        private FilesUploader upload(ViewItem folder)
        {
            // A file chosen for upload, as the sidebar describes it when no plug-in supplies its own data.
            var files = new java.util.ArrayList();
            files.add(new UploadFileData(DnDFileProvider.createFromFile(_file, "report.txt", ""), OverwriteAction.Choose, UploadMethod.SideBarUpload));
            var uploader = new FilesUploader(new SideBarViewPart().getUIOperationCtx(), folder, 1);
            Assert.False(uploader.upload(files, new org.eclipse.core.runtime.NullProgressMonitor()));
            return uploader;
        }

        [Fact]
        public void AFileIsPutIntoTheFolderAndComesBackAsItsDocument()
        {
            ViewItem plans = BrowsedSite.Plans();
            FakeSharePointSite.Instance.Answer(r => Server(r, true));

            FilesUploader uploader = upload(plans);

            FakeSharePointSite.Request put = FakeSharePointSite.Instance.Taken().Single(r => r.Method == "PUT");
            Assert.Equal("/sites/a/Docs/Plans/report.txt", put.Path);
            Assert.Equal("quarterly figures", put.Body);
            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans/report.txt", uploader.getUploadedItems().Single().getUrl());
        }

        [Fact]
        public void AFileTheServerRefusesFailsTheUpload()
        {
            ViewItem plans = BrowsedSite.Plans();
            FakeSharePointSite.Instance.Answer(r => Server(r, false));

            Assert.Throws<UploadOperationFailedException>(() => upload(plans));
        }
    }
}
