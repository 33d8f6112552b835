using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J14 version history: Version History from a document's context menu in the sidebar window (StandaloneSidebar)
    // opens a dialog that reads the document's versions from the site's Versions service and shows a card for each,
    // newest first, with its comment and its author as the site's user list names them.
    public class VersionsTests
    {
        public VersionsTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void VersionHistoryFromTheMenuOfADocumentShowsTheServersVersions() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            FakeSharePointSite.Instance.Answer(r => null);
            Shell dialog = null;
            VersionInfoCard[] cards = null;
            var user = new AtTheDialog();
            try
            {
                com.daltedor.common.JUIUtil.asyncExec(user);
                com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.MenuVersionHistory);
                }));
                StandaloneSidebar.Until(() =>
                {
                    StandaloneSidebar.OnUi(() =>
                    {
                        dialog = Display.getCurrent().getShells().FirstOrDefault(s => !s.isDisposed() && s.getText() == SideBarMessages.VersionHistory);
                        cards = dialog == null ? new VersionInfoCard[0] : all<VersionInfoCard>(dialog).ToArray();
                    });
                    return cards.Length == 2;
                });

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

        // The user at the dialog the menu opens, until the test is done: the Eclipse stand-in's dialogs return once
        // nothing is pending on the UI thread, and this one waits for the versions.
        private sealed class AtTheDialog : java.lang.Object, java.lang.Runnable, System.IDisposable
        {
            private volatile bool _done;

            public void run()
            {
                if (_done) return;
                System.Threading.Thread.Sleep(10);
                com.daltedor.common.JUIUtil.asyncExec(this);
            }

            public void Dispose() => _done = true;
        }

        // On the UI thread: the controls of the type below the composite.
        private static System.Collections.Generic.IEnumerable<T> all<T>(Composite parent) where T : Control =>
            parent.getChildren().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(c is Composite composite ? all<T>(composite) : new T[0]));
    }
}
