using System.Linq;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.view;
using Xunit;
using NullProgressMonitor = org.eclipse.core.runtime.NullProgressMonitor;

namespace Harmony.Tests.Engine
{
    // J5 search: a library search as the search operation builds it (SearchNavigateOperation.getQuery over the
    // site's query manager, the results item over the library) shown by the sidebar's model; the server's search
    // hits come back as the library's items.
    public class SearchTests
    {
        public SearchTests()
        {
            EmbeddedEngine.Start();
        }

        private static string Cell(string key, string value) => "<d:element><d:Key>" + key + "</d:Key><d:Value>" + value + "</d:Value></d:element>";

        // One hit, budget.xlsx, in the search service's reply (OData XML).
        private static string Hits() =>
            "<d:postquery xmlns:d=\"http://schemas.microsoft.com/ado/2007/08/dataservices\"><d:PrimaryQueryResult><d:RelevantResults><d:Table><d:Rows><d:element><d:Cells>" +
            Cell("Path", FakeSharePointSite.Instance.Site + "/Docs/budget.xlsx") + Cell("Title", "Budget") + Cell("isDocument", "true") + Cell("FileType", "xlsx") +
            Cell("Size", "1200") + Cell("LastModifiedTime", "2020-01-02T03:04:05Z") + Cell("UniqueId", "{77777777-4444-4444-4444-444444444444}") +
            "</d:Cells></d:element></d:Rows></d:Table></d:RelevantResults></d:PrimaryQueryResult></d:postquery>";

        private const string Budget = "<z:row ows_ID=\"4\" ows_FileLeafRef=\"4;#budget.xlsx\" ows_FileRef=\"4;#sites/a/Docs/budget.xlsx\" ows_FSObjType=\"4;#0\" " +
                                      "ows_Modified=\"2020-01-02 03:04:05\" ows_UniqueId=\"4;#{77777777-4444-4444-4444-444444444444}\" ows_ContentTypeId=\"0x010100AA\" />";

        private static string Server(FakeSharePointSite.Request r)
        {
            if (r.Path.EndsWith("/_api/search/postquery"))
                return Hits();
            if (r.Action == "GetListItems" && r.Body.Contains(">sites/a/Docs/budget.xlsx<"))
                return FakeSharePointSite.Soap("GetListItems", "<GetListItemsResult>" + FakeSharePointSite.Rows(Budget) + "</GetListItemsResult>");
            return BrowsedSite.Reply(r);
        }

        // Searches the library Documents for the text and returns the search request the server got.
        private static FakeSharePointSite.Request search(NavigationContent content, string text)
        {
            FakeSharePointSite.Instance.Answer(Server);
            var config = FakeSharePointSite.Instance.Config();
            content.gotoSite(config, true, new NullProgressMonitor());
            var library = (com.daltedor.contentlibrary.ContentLibrary)content.getViewItems().getItems()[0].getContentNode();

            ContentQuery query = SearchNavigateOperation.getQuery(library.getSite(), config, text, SearchNavigateOperation.createFromSearchScope(null), false);
            content.gotoSearch(new QueryLibraryItem(new QueryLibrary(library, query), config), new NullProgressMonitor());

            return FakeSharePointSite.Instance.Taken().Single(r => r.Path.EndsWith("/_api/search/postquery"));
        }

        [Fact]
        public void ALibrarySearchShowsTheServersHitsAsItsItems()
        {
            NavigationContent content = new SidebarModel(null).getNavigationContent();

            FakeSharePointSite.Request request = search(content, "budget");

            Assert.Contains("'Querytext':'budget AND \"ListId\":" + FakeSharePointSite.LibraryId + "'", request.Body);
            Assert.Equal(new[] { "budget.xlsx" }, BrowsedSite.Names(content));
        }
    }
}
