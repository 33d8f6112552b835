using System;
using System.IO;
using System.Linq;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J6 upload: the sidebar's files uploader (what the upload operations run, with the upload handlers of the
    // plug-ins in the running engine) puts a local file into a browsed folder of the SharePoint stand-in. The view part
    // is made the way the workbench makes it, without opening its window (an embedded window needs Outlook's).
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

        private FilesUploader upload(ViewItem folder)
        {
            // A file chosen for upload, as the sidebar describes it when no plug-in supplies its own data.
            var files = new java.util.ArrayList();
            files.add(new UploadFileData(DnDFileProvider.createFromFile(_file, "report.txt", ""), OverwriteAction.Choose, UploadMethod.SideBarUpload));
            var uploader = new FilesUploader(new SideBarViewPart().getUIOperationCtx(), folder, 1);
            Assert.False(uploader.upload(files, new org.eclipse.core.runtime.NullProgressMonitor()));
            return uploader;
        }

        // The file is written into the folder, then the sidebar checks it out to set its title and checks it in again.
        [Fact]
        public void AFileIsPutIntoTheFolderAndComesBackAsItsDocument()
        {
            ViewItem plans = BrowsedSite.Plans();

            FilesUploader uploader = upload(plans);

            Assert.Equal("quarterly figures", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/report.txt")));
            Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans/report.txt", uploader.getUploadedItems().Single().getUrl());
            var kept = FakeSharePointSite.Instance.Kept("/Docs/Plans/report.txt");
            Assert.Equal("report", kept.Elements("field").Single(f => (string)f.Attribute("name") == "Title").Value);
            Assert.Null(kept.Attribute("checkout"));
        }

        // A folder another user removed after the sidebar showed it: the server refuses the file and the upload fails.
        [Fact]
        public void AFileTheServerRefusesFailsTheUpload()
        {
            Directory.CreateDirectory(FakeSharePointSite.Instance.Disk("/Docs/Plans/Old"));
            NavigationContent content = new SidebarModel(null).getNavigationContent();
            content.gotoSite(FakeSharePointSite.Instance.Config(), true, new org.eclipse.core.runtime.NullProgressMonitor());
            content.gotoItem(BrowsedSite.Documents(content), new org.eclipse.core.runtime.NullProgressMonitor());
            content.gotoItem(content.getViewItems().getItems().First(i => i.getName() == "Plans"), new org.eclipse.core.runtime.NullProgressMonitor());
            ViewItem old = content.getViewItems().getItems().First(i => i.getName() == "Old");
            Directory.Delete(FakeSharePointSite.Instance.Disk("/Docs/Plans/Old"));

            Assert.Throws<UploadOperationFailedException>(() => upload(old));
        }
    }
}
