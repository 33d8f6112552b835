using System;
using System.Linq;
using Harmony.Tests.Engine;
using Harmony.Tests.Programs;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// A failed server call as the user meets it: in the sidebar of Outlook's main window, at the library Documents, the
    /// user double-clicks the folder Plans while the server refuses its listing with an HTTP status. The navigation fails
    /// and the window names the site it could not reach, with the status read out: a status it knows by name, a server
    /// error, any other status. (A refusal the server explains, a SOAP fault, shows the server's message: BrowseTests.)
    /// </summary>
    public class ContentLibraryErrorTests : IDisposable
    {
        public ContentLibraryErrorTests() => EmbeddedEngine.Start();

        public void Dispose()
        {
            FakeSharePointSite.Instance.Answer(r => null);
            SitesTests.removeAllSites();
        }

        [Theory]
        [InlineData(404, "The item was not found (404 Not Found).")]
        [InlineData(502, "The server returned error 502.")]
        [InlineData(410, "The server returned HTTP error 410.")]
        public void AFolderWhoseListingTheServerRefusesFailsWithTheSiteAndTheStatusShown(int status, string details)
        {
            BrowsedSite.Open("/Docs", true);
            Func<org.eclipse.swt.widgets.TreeItem> plans = () => EmbeddedEngine.View().getSharepointExplorer().getTree().getItems()
                .FirstOrDefault(i => (i.getData() as com.daltedor.sharepoint.view.BaseViewItem)?.getName() == "Plans");
            Wait.Until(() => OnUi(() => plans() != null));
            FakeSharePointSite.Instance.AnswerWith(r => r.Action != null ? new SharePoint.Server.Reply("Refused", status) : null);
            SidebarPart.OnUiThread(() =>
            {
                var row = plans();
                row.getParent().setSelection(row);
                row.getParent().notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event { item = row });
                StandaloneSidebar.DoubleClick(row);
            });

            string message = "Failed to connect to Team A (" + FakeSharePointSite.Instance.Site + ").\nMore details: " + details;
            Wait.Until(() => OnUi(() => StandaloneSidebar.Find<org.eclipse.swt.custom.StyledText>(EmbeddedEngine.View().getSite().getShell(),
                t => t.isVisible() && t.getText() == message) != null));
            Assert.True(EmbeddedEngine.View().getNavigationContent().isNavigationFailed());
        }

        private static bool OnUi(Func<bool> check)
        {
            bool result = false;
            SidebarPart.OnUiThread(() => result = check());
            return result;
        }
    }
}
