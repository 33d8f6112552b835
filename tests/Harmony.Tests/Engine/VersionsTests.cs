using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J14 version history: Version History from a document's context menu in the sidebar window (StandaloneSidebar)
    // opens a dialog that reads the document's versions from the site's Versions service and shows a card for each,
    // newest first, with its comment and its author as the site's user list names them. Restore in an earlier version's
    // card menu, once confirmed, makes that version the document's content again, as a new version.
    public class VersionsTests
    {
        public VersionsTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void VersionHistoryFromTheMenuOfADocumentShowsTheServersVersions() => StandaloneSidebar.Run(() =>
        {
            var user = new SharingFromTheMenuTests.AtTheDialog(); // the dialog waits for the versions
            try
            {
                VersionInfoCard[] cards = openVersionHistory(user);

                Assert.Contains(FakeSharePointSite.Instance.Taken(), r => (r.Action ?? "").EndsWith("GetVersions") && r.Body.Contains("<fileName>Docs/a.docx</fileName>"));
                StandaloneSidebar.OnUi(() =>
                {
                    Assert.Equal(new[] { "2.0", "1.0" }, cards.OrderBy(c => c.toDisplay(0, 0).y).Select(c => c.getVersionInfo().getVersion()));
                    VersionInfoCard first = cards.Single(c => c.getVersionInfo().getVersion() == "1.0");
                    Assert.Contains("Draft", all<Text>(first).Select(t => t.getText()));
                    Assert.Contains("Ann Lee", all<Label>(first).Select(l => l.getText()));
                });
            }
            finally
            {
                user.Dispose();
            }
        });

        // Restore in the more-actions menu of version 1.0's card, answered Yes: the server's a.docx has that version's
        // content again, as its new version 3.0, which the dialog then lists first, and no box says it failed.
        [Fact]
        public void RestoreFromTheMenuOfAnEarlierVersionGivesTheDocumentThatVersionsContent() => StandaloneSidebar.Run(() =>
        {
            FakeSharePointSite site = FakeSharePointSite.Instance;
            XElement found = site.Data();
            string file = site.Disk("/Docs/a.docx");
            byte[] content = File.ReadAllBytes(file), draft = Convert.FromBase64String(site.Kept("/Docs/a.docx").Element("version").Value);
            DateTime written = File.GetLastWriteTimeUtc(file);
            var user = new SharingFromTheMenuTests.AtTheDialog();
            var boxes = new DocumentActionsTests.MessageBoxes();
            StandaloneSidebar.OnUi(() => Display.getDefault().addFilter(SWT.Show, boxes));
            try
            {
                chooseForTheEarlierVersion(user, com.daltedor.sharepoint.sidebar.properties.Messages.VersionInfoActionsProvider_RestoreDocument);

                VersionInfoCard[] cards = versionCards(3);
                Assert.Equal("3.0", (string)site.Kept("/Docs/a.docx").Attribute("version"));
                Assert.Equal(draft, File.ReadAllBytes(file));
                StandaloneSidebar.OnUi(() => Assert.Equal("3.0", cards.OrderBy(c => c.toDisplay(0, 0).y).First().getVersionInfo().getVersion()));
                StandaloneSidebar.JobsEnded();
                StandaloneSidebar.OnUi(() => { });
                Assert.DoesNotContain(boxes.Texts, t => t.Contains(SideBarMessages.FailedToResporeDocumentVersion));
            }
            finally
            {
                StandaloneSidebar.OnUi(() => Display.getDefault().removeFilter(SWT.Show, boxes));
                user.Dispose();
                // (waited for without failing: a wait that failed here would leave the server's versions changed)
                StandaloneSidebar.JobsEnded();
                File.WriteAllBytes(file, content);
                File.SetLastWriteTimeUtc(file, written);
                site.Restore(found);
            }
        });

        // Delete in the more-actions menu of version 1.0's card, answered Yes: the server keeps version 2.0 of a.docx
        // alone, and the dialog lists it alone.
        [Fact]
        public void DeleteFromTheMenuOfAnEarlierVersionRemovesItFromTheServer() => StandaloneSidebar.Run(() =>
        {
            XElement found = FakeSharePointSite.Instance.Data();
            var user = new SharingFromTheMenuTests.AtTheDialog();
            try
            {
                chooseForTheEarlierVersion(user, com.daltedor.sharepoint.sidebar.properties.Messages.VersionInfoActionsProvider_DeleteDocument);

                VersionInfoCard[] cards = versionCards(1);
                Assert.Empty(FakeSharePointSite.Instance.Kept("/Docs/a.docx").Elements("version"));
                StandaloneSidebar.OnUi(() => Assert.Equal("2.0", cards[0].getVersionInfo().getVersion()));
            }
            finally
            {
                user.Dispose();
                // (waited for without failing: a wait that failed here would leave the server's versions changed)
                StandaloneSidebar.JobsEnded();
                FakeSharePointSite.Instance.Restore(found);
            }
        });

        // The user at the dialog: the action chosen in the more-actions menu of version 1.0's card, and the question it
        // asks answered Yes.
        private static void chooseForTheEarlierVersion(SharingFromTheMenuTests.AtTheDialog user, string action)
        {
            VersionInfoCard first = openVersionHistory(user).Single(c => c.getVersionInfo().getVersion() == "1.0");
            var shown = new MenuShown();
            StandaloneSidebar.OnUi(() =>
            {
                var more = StandaloneSidebar.Find<com.daltedor.sharepoint.sidebar.controls.ClickableLabel>(first,
                    l => l.getToolTipText() == com.daltedor.sharepoint.sidebar.controls.Messages.ProfileActionsControl_MoreActions);
                more.getDisplay().addFilter(SWT.Show, shown);
                more.notifyListeners(SWT.MouseDown, new Event { button = 1 });
                more.notifyListeners(SWT.MouseUp, new Event { button = 1 });
                more.getDisplay().removeFilter(SWT.Show, shown);
            });
            com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => shown.Menu.getItems()
                .First(i => i.getText() == action).notifyListeners(SWT.Selection, new Event())));
            Button yes = SharingFromTheMenuTests.Shown(() => Display.getDefault().getShells().Where(s => s.getData() is IconAndMessageDialog)
                .SelectMany(PeopleTabTests.Descendants).OfType<Button>().FirstOrDefault(b => b.getText() == IDialogConstants.YES_LABEL));
            StandaloneSidebar.OnUi(() => yes.notifyListeners(SWT.Selection, new Event()));
        }

        // In the sidebar window, kept busy by the user at the dialog: Version History chosen in the context menu of a.docx,
        // and the cards of its two versions once the dialog it opens shows them.
        private static VersionInfoCard[] openVersionHistory(SharingFromTheMenuTests.AtTheDialog user)
        {
            StandaloneSidebar.InLibrary();
            com.daltedor.common.JUIUtil.asyncExec(user);
            com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
            {
                TreeItem row = StandaloneSidebar.Select("a.docx");
                StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.MenuVersionHistory);
            }));
            return versionCards(2);
        }

        // The version history dialog's cards once it shows that many.
        private static VersionInfoCard[] versionCards(int count)
        {
            VersionInfoCard[] cards = null;
            StandaloneSidebar.Until(() =>
            {
                StandaloneSidebar.OnUi(() =>
                {
                    Shell dialog = Display.getCurrent().getShells().FirstOrDefault(s => !s.isDisposed() && s.getText() == SideBarMessages.VersionHistory);
                    cards = dialog == null ? new VersionInfoCard[0] : all<VersionInfoCard>(dialog).ToArray();
                });
                return cards.Length == count;
            });
            return cards;
        }

        private sealed class MenuShown : java.lang.Object, Listener
        {
            internal Menu Menu;
            public void handleEvent(Event e) => Menu = (Menu)e.widget;
        }

        // On the UI thread: the controls of the type below the composite.
        private static System.Collections.Generic.IEnumerable<T> all<T>(Composite parent) where T : Control =>
            parent.getChildren().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(c is Composite composite ? all<T>(composite) : new T[0]));
    }
}
