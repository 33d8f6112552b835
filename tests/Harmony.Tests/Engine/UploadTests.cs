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
    // J6 upload: a file dropped on a folder of the sidebar window (StandaloneSidebar) is put into the folder on the
    // SharePoint stand-in; the sidebar's files uploader (what the upload operations run, with the upload handlers of the
    // plug-ins in the running engine) fails the upload the server refuses.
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

        // A file dragged from outside and dropped on the folder Plans of the sidebar window: it is written into the folder,
        // then the sidebar checks it out to set its title and checks it in again.
        [Fact]
        public void AFileDroppedOnAFolderIsPutIntoIt() => StandaloneSidebar.Run(() =>
        {
            string file = Path.Combine(Path.GetTempPath(), "drop-" + Guid.NewGuid().ToString("N"), "report.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "quarterly figures");
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DropFiles(StandaloneSidebar.Row("Plans"), file));
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Data().Elements("item").Any(i => (string)i.Attribute("path") == "a/Docs/Plans/report.txt" &&
                    i.Attribute("checkout") == null && i.Elements("field").Any(f => (string)f.Attribute("name") == "Title" && f.Value == "report")));
                Assert.Equal("quarterly figures", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/report.txt")));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        });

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
