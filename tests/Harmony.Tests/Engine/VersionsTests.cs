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
            var user = new SharingFromTheMenuTests.AtTheDialog(); // the dialog waits for the versions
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

        // On the UI thread: the controls of the type below the composite.
        private static System.Collections.Generic.IEnumerable<T> all<T>(Composite parent) where T : Control =>
            parent.getChildren().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(c is Composite composite ? all<T>(composite) : new T[0]));
    }
}
