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
    // site's query manager, the results item over the library) shown by the sidebar's model; the stand-in matches the
    // words against its items' names and fields, and its hits come back as the library's items.
    public class SearchTests
    {
        public SearchTests()
        {
            EmbeddedEngine.Start();
        }

        // Searches the library Documents for the text and returns the search request the server got.
        private static FakeSharePointSite.Request search(NavigationContent content, string text)
        {
            FakeSharePointSite.Instance.Answer(r => null);
            var config = FakeSharePointSite.Instance.Config();
            content.gotoSite(config, true, new NullProgressMonitor());
            var library = (com.daltedor.contentlibrary.ContentLibrary)BrowsedSite.Documents(content).getContentNode();

            ContentQuery query = SearchNavigateOperation.getQuery(library.getSite(), config, text, SearchNavigateOperation.createFromSearchScope(null), false);
            content.gotoSearch(new QueryLibraryItem(new QueryLibrary(library, query), config), new NullProgressMonitor());

            return FakeSharePointSite.Instance.Taken().Single(r => r.Path.EndsWith("/_api/search/postquery") && r.Body.Contains(text));
        }

        [Fact]
        public void ALibrarySearchShowsTheServersHitsAsItsItems()
        {
            NavigationContent content = new SidebarModel(null).getNavigationContent();

            FakeSharePointSite.Request request = search(content, "budget");

            string library = FakeSharePointSite.Instance.Item("/Docs").getLibrary().getId();
            Assert.Contains("'Querytext':'budget AND \"ListId\":" + library + "'", request.Body);
            Assert.Equal(new[] { "budget.xlsx" }, BrowsedSite.Names(content));
        }
    }
}
