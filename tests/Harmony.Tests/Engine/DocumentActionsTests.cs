using System.IO;
using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J15 document actions: Check Out from a document's context menu in the sidebar window (StandaloneSidebar) checks the
    // file out on the server; the server's refusal (the file is checked out to another user) is shown in an error box.
    // Delete in the window's File menu, Rename in a document's context menu, File > New > Folder and Copy Document or Cut
    // then Paste on a folder change the library on the server and in the table; Save As... saves a document where the user chose.
    // Share to Teams in a document's context menu opens the share page.
    public class DocumentActionsTests
    {
        public DocumentActionsTests()
        {
            EmbeddedEngine.Start();
        }

        // Share to Teams chosen in the context menu of a.docx (Microsoft Teams support on) hands the desktop's opener (the
        // test's own, as below) the share page at the address its setting names (ShareToTeamsOverride, here this machine),
        // for the document's address and a message naming it; the page's own flow is the browser's.
        [Fact]
        public void ShareToTeamsFromTheContextMenuOfADocumentOpensTheSharePage() => StandaloneSidebar.Run(() =>
        {
            string teams = com.daltedor.configurations.Office365Configuration.SupportMicrosoftTeams.getSettingsValue();
            string page = com.daltedor.configurations.SidebarConfiguration.ShareToTeamsOverride.getSettingsValue();
            com.daltedor.configurations.Office365Configuration.SupportMicrosoftTeams.setValue("true");
            com.daltedor.configurations.SidebarConfiguration.ShareToTeamsOverride.setValue(FakeSharePointSite.Instance.Root + "share");
            using (var opener = new RecordingOpener())
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, com.daltedor.sharepoint.sidebar.dialogs.ShareDialogMessages.ShareToTeamsOperationName);
                });
                StandaloneSidebar.Until(() => File.Exists(opener.Opened));
                Assert.Equal(FakeSharePointSite.Instance.Root + "share?href=" + System.Uri.EscapeDataString(FakeSharePointSite.Instance.Site + "/Docs/a.docx") +
                    "&msgText=Take%20a%20look%20at%20a.docx", File.ReadAllText(opener.Opened));
            }
            finally
            {
                com.daltedor.configurations.Office365Configuration.SupportMicrosoftTeams.setValue(teams);
                com.daltedor.configurations.SidebarConfiguration.ShareToTeamsOverride.setValue(page);
            }
        });

        // Check Out chosen in the context menu of a.docx in the sidebar window: the file is held for the user on the
        // server until the check-out is undone, and the listing, refreshed, offers Check In for it and no Check Out.
        [Fact]
        public void CheckOutFromTheContextMenuOfADocumentChecksItOut() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            DocumentItem doc = null;
            try
            {
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    doc = (DocumentItem)row.getData();
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.MenuCheckOut);
                });
                StandaloneSidebar.Until(() => (string)FakeSharePointSite.Instance.Kept("/Docs/a.docx").Attribute("checkout") == "corp\\ann");
                string[] offered = null;
                StandaloneSidebar.Until(() =>
                {
                    StandaloneSidebar.OnUi(() =>
                    {
                        offered = new string[0];
                        // (the listing is read again after the check-out: the row may not be back yet)
                        if (!StandaloneSidebar.Tree().getItems().Any(i => (i.getData() as BaseViewItem)?.getName() == "a.docx")) return;
                        TreeItem row = StandaloneSidebar.Select("a.docx");
                        org.eclipse.swt.graphics.Point at = StandaloneSidebar.Tree().toDisplay(row.getBounds(1).x + 2, row.getBounds(1).y + 2);
                        StandaloneSidebar.Tree().notifyListeners(SWT.MenuDetect, new Event { x = at.x, y = at.y });
                        Menu menu = StandaloneSidebar.Tree().getMenu();
                        menu.setVisible(true);
                        offered = menu.getItems().Where(i => i.isEnabled()).Select(i => i.getText().Replace("&", "")).ToArray();
                        menu.setVisible(false);
                    });
                    return offered.Contains(SideBarMessages.MenuCheckIn) && !offered.Contains(SideBarMessages.MenuCheckOut);
                });
            }
            finally
            {
                if (FakeSharePointSite.Instance.Kept("/Docs/a.docx").Attribute("checkout") != null) doc.getDocument().undoCheckOut();
            }
        });

        // A double-click on a.docx in the library opens it as the program opens a document of this site by default: it is
        // downloaded and its local copy handed to the desktop's opener (the shell's, here the test's own program first on
        // PATH, which writes down what it is handed). The copy goes again afterwards.
        [Fact]
        public void DoubleClickOnADocumentHandsItsDownloadedCopyToTheDesktopsOpener() => StandaloneSidebar.Run(() =>
        {
            string handed = null;
            using (var opener = new RecordingOpener())
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DoubleClick(StandaloneSidebar.Select("a.docx")));
                StandaloneSidebar.Until(() => File.Exists(opener.Opened));
                handed = File.ReadAllText(opener.Opened);
                Assert.Equal("a.docx", Path.GetFileName(handed));
                Assert.True(File.Exists(handed), handed);
                Assert.Equal(File.ReadAllBytes(FakeSharePointSite.Instance.Disk("/Docs/a.docx")), File.ReadAllBytes(handed));
            }
            finally
            {
                if (File.Exists(handed ?? "")) Directory.Delete(Path.GetDirectoryName(handed), true);
            }
        });

        // A large document's opening stopped while it downloads (its operation cancelled as the progress view's stop button
        // cancels it, once the server has the request): the download drops its connection, nothing is handed on, and the
        // site goes on serving: a.docx opens next.
        [Fact]
        public void ADownloadStoppedMidwayDropsOnlyItsOwnTransfer() => StandaloneSidebar.Run(() =>
        {
            string handed = null;
            new System.Net.WebClient().UploadData(FakeSharePointSite.Instance.Site + "/Docs/big.docx", "PUT", new byte[64 << 20]);
            using (var opener = new RecordingOpener())
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("big.docx"));
                FakeSharePointSite.Instance.AnswerWith(r =>
                {
                    if (r.Method == "GET" && r.Path.EndsWith("/big.docx"))
                        foreach (org.eclipse.core.runtime.jobs.Job job in org.eclipse.core.runtime.jobs.Job.getJobManager().find(null)) job.cancel();
                    return null;
                });
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DoubleClick(StandaloneSidebar.Select("big.docx")));
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Taken().Any(r => r.Path.EndsWith("/big.docx")));
                StandaloneSidebar.JobsEnded();
                Assert.False(File.Exists(opener.Opened));
                FakeSharePointSite.Instance.Answer(r => null);
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DoubleClick(StandaloneSidebar.Select("a.docx")));
                StandaloneSidebar.Until(() => File.Exists(opener.Opened));
                handed = File.ReadAllText(opener.Opened);
                Assert.Equal(File.ReadAllBytes(FakeSharePointSite.Instance.Disk("/Docs/a.docx")), File.ReadAllBytes(handed));
            }
            finally
            {
                FakeSharePointSite.Instance.Answer(r => null);
                if (File.Exists(handed ?? "")) Directory.Delete(Path.GetDirectoryName(handed), true);
                Delete("/Docs/big.docx");
            }
        });

        // A document selected in the library (opened with a double-click, so the table was built again for it) and File >
        // Delete in the window's menu: the file is gone from the server and its row from the table.
        [Fact]
        public void DeleteFromTheWindowsMenuDeletesTheSelectedDocument() => StandaloneSidebar.Run(() =>
        {
            string old = FakeSharePointSite.Instance.Disk("/Docs/old.txt");
            new System.Net.WebClient().UploadString(FakeSharePointSite.Instance.Site + "/Docs/old.txt", "PUT", "old");
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("old.txt"));
                StandaloneSidebar.OnUi(() =>
                {
                    StandaloneSidebar.Select("old.txt");
                    StandaloneSidebar.Choose(FileMenu(), "Delete");
                });
                StandaloneSidebar.Until(() => !File.Exists(old) && !StandaloneSidebar.Rows().Contains("old.txt"));
            }
            finally
            {
                Delete("/Docs/old.txt");
            }
        });

        // Rename chosen in the context menu of a document, "final" typed in the name box the menu opens (the extension is
        // kept): the file has the new name on the server and in the table. The server throttles the rename's first call
        // (429 Too Many Requests): it is made once more after the wait.
        [Fact]
        public void RenameFromTheContextMenuOfADocumentRenamesIt() => StandaloneSidebar.Run(() =>
        {
            new System.Net.WebClient().UploadString(FakeSharePointSite.Instance.Site + "/Docs/draft.txt", "PUT", "draft");
            FakeSharePointSite.Request refused = null;
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("draft.txt"));
                FakeSharePointSite.Instance.AnswerWith(r => r.Path.EndsWith("/author.dll") && System.Threading.Interlocked.CompareExchange(ref refused, r, null) == null
                    ? new SharePoint.Server.Reply("Too many requests", 429) : null);
                EnterName(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("draft.txt");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.Rename);
                }, "final");
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("final.txt") && !StandaloneSidebar.Rows().Contains("draft.txt"));
                Assert.Equal("draft", File.ReadAllText(FakeSharePointSite.Instance.Disk("/Docs/final.txt")));
                Assert.DoesNotContain(FakeSharePointSite.Instance.Data().Elements("item"), i => (string)i.Attribute("path") == "a/Docs/draft.txt");
                Assert.Contains(FakeSharePointSite.Instance.Taken(), r => r != refused && r.Path == refused.Path && r.Body == refused.Body);
            }
            finally
            {
                FakeSharePointSite.Instance.Answer(r => null);
                Delete("/Docs/draft.txt", "/Docs/final.txt");
            }
        });

        // File > New > Folder in the window's menu in the library, "Plans" (a folder there) typed in the name box: the box
        // comes again, "Minutes" typed in it: the folder is made on the server, and the table lists it, selected.
        [Fact]
        public void NewFolderFromTheWindowsFileMenuMakesTheFolder() => StandaloneSidebar.Run(() =>
        {
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => NewMenuOffers("Folder"));
                EnterName(() => StandaloneSidebar.Choose(NewMenu(), "Folder"), "Plans");
                EnterName(() => { }, "Minutes");
                StandaloneSidebar.Until(() =>
                {
                    string[] selected = null;
                    StandaloneSidebar.OnUi(() => selected = StandaloneSidebar.Tree().getSelection().Select(r => (r.getData() as BaseViewItem)?.getName()).ToArray());
                    return selected.SequenceEqual(new[] { "Minutes" });
                });
                Assert.True(Directory.Exists(FakeSharePointSite.Instance.Disk("/Docs/Minutes")));
                Assert.NotNull(FakeSharePointSite.Instance.Kept("/Docs/Minutes"));
            }
            finally
            {
                Delete("/Docs/Minutes");
            }
        });

        // Copy > Copy Document in the context menu of a.docx, then Paste in the context menu of the folder Plans: the
        // document is put into the folder with its content.
        [Fact]
        public void CopyDocumentThenPasteOnAFolderPutsTheDocumentIntoIt() => StandaloneSidebar.Run(() =>
        {
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.Copy);
                    StandaloneSidebar.Choose(StandaloneSidebar.Tree().getMenu().getItems().First(m => m.getText() == SideBarMessages.Copy).getMenu(), SideBarMessages.CopyDocument);
                    row = StandaloneSidebar.Select("Plans");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.Paste);
                });
                StandaloneSidebar.Until(() => File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/a.docx")) &&
                    File.ReadAllBytes(FakeSharePointSite.Instance.Disk("/Docs/Plans/a.docx")).SequenceEqual(File.ReadAllBytes(FakeSharePointSite.Instance.Disk("/Docs/a.docx"))));
            }
            finally
            {
                Delete("/Docs/Plans/a.docx");
            }
        });

        // Cut in the context menu of a document, then Paste in the context menu of the folder Plans: the document is moved
        // into the folder (gone from where it was).
        [Fact]
        public void CutThenPasteOnAFolderMovesTheDocumentIntoIt() => StandaloneSidebar.Run(() =>
        {
            new System.Net.WebClient().UploadString(FakeSharePointSite.Instance.Site + "/Docs/moved.txt", "PUT", "moved");
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("moved.txt"));
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("moved.txt");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.Cut);
                    row = StandaloneSidebar.Select("Plans");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.Paste);
                });
                StandaloneSidebar.Until(() => File.Exists(FakeSharePointSite.Instance.Disk("/Docs/Plans/moved.txt")));
                StandaloneSidebar.JobsEnded();
                Assert.False(File.Exists(FakeSharePointSite.Instance.Disk("/Docs/moved.txt")));
            }
            finally
            {
                Delete("/Docs/moved.txt", "/Docs/Plans/moved.txt");
            }
        });

        // Save As... in the context menu of a.docx, a name in a folder of her own typed in the file dialog it opens and Save
        // pressed: the document is downloaded to that file.
        [Fact]
        public void SaveAsFromTheContextMenuSavesTheDocumentWhereTheUserChose() => StandaloneSidebar.Run(() =>
        {
            string chosen = Path.Combine(Path.GetTempPath(), "saved-" + System.Guid.NewGuid().ToString("N"), "copy.docx");
            Directory.CreateDirectory(Path.GetDirectoryName(chosen));
            try
            {
                StandaloneSidebar.InLibrary();
                com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.MenuSaveAs);
                }));
                // (the UI thread waits in the dialog meanwhile: the wait asks nothing of it)
                System.Windows.Forms.Form picker = null;
                for (int i = 0; i < 300 && picker == null; i++, System.Threading.Thread.Sleep(100))
                    picker = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Visible && f.Text == SideBarMessages.SaveAsTitle);
                Assert.NotNull(picker);
                picker.Invoke(new System.Action(() =>
                {
                    AddIn.PreferencesTests.All(picker).OfType<System.Windows.Forms.ComboBox>().Single(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown).Text = chosen;
                    ((System.Windows.Forms.Button)picker.AcceptButton).PerformClick();
                }));
                StandaloneSidebar.Until(() => File.Exists(chosen) && File.ReadAllBytes(chosen).SequenceEqual(File.ReadAllBytes(FakeSharePointSite.Instance.Disk("/Docs/a.docx"))));
            }
            finally
            {
                StandaloneSidebar.JobsEnded();
                Directory.Delete(Path.GetDirectoryName(chosen), true);
            }
        });

        // The library's document template (Forms/template.dotx, its content type Document's) makes Document a new item:
        // File > New lists it after Folder, and "Create a new item" on the window's toolbar drops a menu of it. Document chosen
        // there hands the template's address to the program the desktop opens such a file with (its opener, here the test's
        // own first on PATH), to make the new document from; the server serves the template there.
        [Fact]
        public void CreateANewItemOnTheToolbarHandsTheLibrarysTemplateToTheDesktopsProgram() => StandaloneSidebar.Run(() =>
        {
            using (var opener = new RecordingOpener())
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => NewMenuOffers("Document"));
                var shown = new SidebarApiTests.ShownMenus();
                StandaloneSidebar.OnUi(() =>
                {
                    Assert.Equal(new[] { "Folder", "Document" }, NewMenu().getItems().Select(i => i.getText().Replace("&", "")));
                    Display.getDefault().addFilter(SWT.Show, shown);
                    StandaloneSidebar.Find<ToolBar>(StandaloneSidebar.View.getSite().getShell(), b => b.getItems().Any(createNew)).getItems().First(createNew)
                        .notifyListeners(SWT.Selection, new Event());
                    Display.getDefault().removeFilter(SWT.Show, shown);
                    StandaloneSidebar.Choose(shown.Last, "Document");
                });
                StandaloneSidebar.Until(() => File.Exists(opener.Opened));
                string template = File.ReadAllText(opener.Opened);
                Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Forms/template.dotx", template);
                Assert.Equal(File.ReadAllBytes(FakeSharePointSite.Instance.Disk("/Docs/Forms/template.dotx")), new System.Net.WebClient().DownloadData(template));
            }
        });

        private static bool createNew(ToolItem item) =>
            (item.getData() as org.eclipse.jface.action.ActionContributionItem)?.getAction() is com.daltedor.sharepoint.sidebar.@internal.actions.NewDocumentAction;

        // Bob checked a.docx out after the window listed it: the server refuses the user's Check Out from its context menu
        // (answered as the server answers while another user holds the file) and the error box says it is checked out.
        [Fact]
        public void CheckOutFromTheContextMenu_RefusedByTheServer_ShowsThatTheDocumentIsCheckedOut() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            var boxes = new MessageBoxes();
            FakeSharePointSite.Instance.Answer(r => r.Action != null && r.Action.EndsWith("/CheckOutFile")
                ? "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><CheckOutFileResponse xmlns=\"" +
                  SharePoint.Server.SoapNs + "\"><CheckOutFileResult>false</CheckOutFileResult></CheckOutFileResponse></soap:Body></soap:Envelope>"
                : null);
            try
            {
                StandaloneSidebar.OnUi(() =>
                {
                    Display.getDefault().addFilter(SWT.Show, boxes);
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.MenuCheckOut);
                });
                StandaloneSidebar.Until(() => boxes.Texts.Any(t => t.Contains("a.docx")));

                Assert.Contains(boxes.Texts, t => t.Contains("a.docx") && t.Contains("already checked out"));
            }
            finally
            {
                StandaloneSidebar.OnUi(() => Display.getDefault().removeFilter(SWT.Show, boxes));
                FakeSharePointSite.Instance.Answer(r => null);
            }
        });

        // Whether File > New offers the item, which it does once the window knows the library's content types.
        private static bool NewMenuOffers(string item)
        {
            bool offered = false;
            StandaloneSidebar.OnUi(() =>
            {
                Menu menu = NewMenu();
                menu.notifyListeners(SWT.Show, new Event());
                offered = menu.getItems().Any(i => i.getText().Replace("&", "") == item && i.isEnabled());
            });
            return offered;
        }

        // On the UI thread: File > New in the window's menu.
        private static Menu NewMenu() => FileMenu().getItems().First(i => (i.getData() as org.eclipse.jface.action.MenuManager)?.getId() ==
                                                                     org.eclipse.ui.IWorkbenchActionConstants.M_NEW).getMenu();

        // On the UI thread: the window's File menu, filled as it is when shown.
        private static Menu FileMenu()
        {
            MenuItem file = StandaloneSidebar.View.getSite().getShell().getMenuBar().getItems()
                .First(i => (i.getData() as org.eclipse.jface.action.MenuManager)?.getId() == org.eclipse.ui.IWorkbenchActionConstants.M_FILE);
            file.getMenu().setVisible(true);
            file.getMenu().notifyListeners(SWT.Show, new Event());
            return file.getMenu();
        }

        // The user's click (run on the UI thread) opens a name box: the name typed in it and OK pressed.
        private static void EnterName(System.Action click, string name)
        {
            using (var user = new SharingFromTheMenuTests.AtTheDialog())
            {
                com.daltedor.common.JUIUtil.asyncExec(user);
                com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(click));
                Text box = SharingFromTheMenuTests.Shown(() => Display.getDefault().getShells().Where(s => s.getData() is org.eclipse.jface.dialogs.InputDialog)
                    .Select(s => StandaloneSidebar.Find<Text>(s)).FirstOrDefault());
                StandaloneSidebar.OnUi(() =>
                {
                    box.setText(name);
                    box.getShell().getDefaultButton().notifyListeners(SWT.Selection, new Event());
                });
                StandaloneSidebar.Until(() =>
                {
                    bool closed = false;
                    StandaloneSidebar.OnUi(() => closed = box.isDisposed());
                    return closed;
                });
            }
        }

        // What a test made on the server deleted again as the sidebar deletes (not asking), once what the window was handed
        // has run and its jobs have ended (a test stopped while its rename or new folder was on its way would otherwise find
        // the old name or nothing to delete, and leave the new one on the server for the tests after it).
        private static void Delete(params string[] paths)
        {
            StandaloneSidebar.OnUi(() => { });
            StandaloneSidebar.JobsEnded();
            foreach (string path in paths.Where(p => FakeSharePointSite.Instance.Data().Elements("item").Any(i => (string)i.Attribute("path") == "a" + p)))
            {
                StandaloneSidebar.View.delete(new[] { (ViewItem)FakeSharePointSite.Instance.Item(path) }, false);
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Data().Elements("item").All(i => (string)i.Attribute("path") != "a" + path));
            }
        }

        // The desktop's opener, a program of the test's first on PATH, that writes down what it is handed (in Opened);
        // PATH and the program go again when disposed.
        internal sealed class RecordingOpener : System.IDisposable
        {
            private readonly string _desktop = Path.Combine(Path.GetTempPath(), "desktop-" + System.Guid.NewGuid().ToString("N"));
            private readonly string _path = System.Environment.GetEnvironmentVariable("PATH");
            internal string Opened => Path.Combine(_desktop, "opened");

            internal RecordingOpener()
            {
                Directory.CreateDirectory(_desktop);
                File.WriteAllText(Path.Combine(_desktop, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"" + Opened + "\"\n");
                System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(_desktop, "xdg-open") + "\"").WaitForExit();
                System.Environment.SetEnvironmentVariable("PATH", _desktop + ":" + _path);
            }

            public void Dispose()
            {
                System.Environment.SetEnvironmentVariable("PATH", _path);
                Directory.Delete(_desktop, true);
            }
        }

        // The texts of the message boxes shown.
        internal sealed class MessageBoxes : java.lang.Object, Listener
        {
            internal readonly System.Collections.Concurrent.ConcurrentQueue<string> Texts = new System.Collections.Concurrent.ConcurrentQueue<string>();

            public void handleEvent(Event e)
            {
                if (e.widget is Shell box && box.getData() is org.eclipse.jface.dialogs.IconAndMessageDialog)
                    StandaloneSidebar.Find<Label>(box, l => { Texts.Enqueue(l.getText()); return false; });
            }
        }
    }
}
