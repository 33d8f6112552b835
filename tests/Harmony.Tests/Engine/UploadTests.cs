using System;
using System.IO;
using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J6 upload: a file dropped on a folder of the sidebar window (StandaloneSidebar) is put into the folder on the
    // SharePoint stand-in; a message saved from the ribbon into a folder gone from the server fails.
    public class UploadTests
    {
        public UploadTests()
        {
            EmbeddedEngine.Start();
        }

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

        // A folder Minutes 2026 with two files dragged from the desktop and dropped on Plans: the folder is made in Plans
        // and the files are put into it, and only there.
        [Fact]
        public void AFolderDroppedOnAFolderIsPutIntoItOnce() => StandaloneSidebar.Run(() =>
        {
            string folder = Path.Combine(Path.GetTempPath(), "drop-" + Guid.NewGuid().ToString("N"), "Minutes 2026");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "jan.txt"), "january");
            File.WriteAllText(Path.Combine(folder, "feb.txt"), "february");
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DropFiles(StandaloneSidebar.Select("Plans"), folder));
                StandaloneSidebar.Until(() => new[] { "jan", "feb" }.All(name => FakeSharePointSite.Instance.Data().Elements("item").Any(i =>
                    (string)i.Attribute("path") == "a/Docs/Plans/Minutes 2026/" + name + ".txt" && i.Attribute("checkout") == null && i.Elements("field").Any(f => (string)f.Attribute("name") == "Title"))));
                StandaloneSidebar.JobsEnded();
                Assert.Equal(new[] { "feb.txt", "jan.txt" }, Directory.GetFiles(FakeSharePointSite.Instance.Disk("/Docs/Plans/Minutes 2026")).Select(Path.GetFileName).OrderBy(n => n));
                Assert.False(File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/jan.txt")) || File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/feb.txt")));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(folder), true);
                foreach (string path in new[] { "/Docs/Plans/Minutes 2026", "/Docs/Plans/jan.txt", "/Docs/Plans/feb.txt" })
                {
                    string disk = FakeSharePointSite.Instance.Disk(path);
                    if (!File.Exists(disk) && !Directory.Exists(disk)) continue;
                    StandaloneSidebar.View.delete(new[] { (com.daltedor.sharepoint.view.ViewItem)FakeSharePointSite.Instance.Item(path) }, false);
                    StandaloneSidebar.Until(() => !File.Exists(disk) && !Directory.Exists(disk));
                }
            }
        });

        // A file dropped on Plans, which holds a file of that name: in the box that asks, the user ticks "Add as a new
        // version" and presses OK; the file on the server gets the dropped content as its next version.
        [Fact]
        public void AFileDroppedOnAFolderWithOneOfItsName_AddedAsANewVersion() => StandaloneSidebar.Run(() =>
        {
            new System.Net.WebClient().UploadString(FakeSharePointSite.Instance.Site + "/Docs/Plans/notes.txt", "PUT", "first");
            string file = Path.Combine(Path.GetTempPath(), "drop-" + Guid.NewGuid().ToString("N"), "notes.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "second");
            var user = new SharingFromTheMenuTests.AtTheDialog();
            try
            {
                StandaloneSidebar.InLibrary();
                com.daltedor.common.JUIUtil.asyncExec(user);
                com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => StandaloneSidebar.DropFiles(StandaloneSidebar.Select("Plans"), file)));
                org.eclipse.swt.widgets.Shell box = SharingFromTheMenuTests.Shown(() => org.eclipse.swt.widgets.Display.getDefault().getShells()
                    .FirstOrDefault(s => s.getData() is com.daltedor.common.ImprovedMessageDialog));
                StandaloneSidebar.OnUi(() =>
                {
                    var newVersion = StandaloneSidebar.Find<org.eclipse.swt.widgets.Button>(box, b => (b.getStyle() & org.eclipse.swt.SWT.CHECK) != 0);
                    newVersion.setSelection(true);
                    newVersion.notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event());
                    box.getDefaultButton().notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event());
                });
                StandaloneSidebar.Until(() => File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/Plans/notes.txt")) == "second");
                Assert.Equal("2.0", (string)FakeSharePointSite.Instance.Kept("/Docs/Plans/notes.txt").Attribute("version"));
            }
            finally
            {
                user.Dispose();
                Directory.Delete(Path.GetDirectoryName(file), true);
                StandaloneSidebar.JobsEnded();
                StandaloneSidebar.View.delete(new[] { (com.daltedor.sharepoint.view.ViewItem)FakeSharePointSite.Instance.Item("/Docs/Plans/notes.txt") }, false);
                StandaloneSidebar.Until(() => !File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/notes.txt")));
            }
        });

        // A folder another user removed after the sidebar of Outlook's main window showed it, picked from the Save Message
        // menu's recent locations for the selected message: the save stops and the user is told in the Save Attachments box
        // (which she closes). Its text, the engine's reason (the location cannot be reached), is drawn by the box and not
        // read here.
        [Fact]
        public void AFolderRemovedOnTheServerFailsTheSaveAndTheUserIsTold()
        {
            string old = FakeSharePointSite.Instance.Disk("/Docs/Plans/Old");
            Directory.CreateDirectory(old);
            try
            {
                using (new AddIn.SpinModuleTests.SavedFromTheMenu("Old plans", "/Docs/Plans/Old", () => Directory.Delete(old)))
                {
                    var box = AddIn.Outlook.Run(() => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.Modal));
                    Assert.Equal("Save Attachments", AddIn.Outlook.Run(() => box.Text));
                    AddIn.Outlook.Run(() => box.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick());
                }
            }
            finally
            {
                // The server forgets the folder too (its item kept its id): there again, deleted as the sidebar deletes it.
                Directory.CreateDirectory(old);
                EmbeddedEngine.View().delete(new[] { FakeSharePointSite.Instance.Item("/Docs/Plans/Old") }, false);
                Harmony.Tests.Programs.Wait.Until(() => !Directory.Exists(old));
            }
        }
    }
}
