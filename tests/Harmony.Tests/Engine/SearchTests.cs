using System.Linq;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J5 search: Enter in the sidebar window's search box at a library searches the library through the chosen scope
    // (the contributed ScopeCaller), at a site the whole site; the stand-in matches the words against its items' names and
    // fields, and its hits come back as the library's or the site's items.
    public class SearchTests
    {
        // The user, at the library, clicks the search button beside the sidebar window's crumbs, types in the search box it
        // shows and focuses and presses Enter.
        [Fact]
        public void EnterInTheSearchBoxShowsTheLibrarysHits() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            string library = StandaloneSidebar.View.getCurrentLocation().getLibrary().getId();
            Search("budget", "budget.xlsx");
            FakeSharePointSite.Request request = FakeSharePointSite.Instance.Taken().Single(r => r.Path.EndsWith("/_api/search/postquery") && r.Body.Contains("budget"));
            Assert.Contains("'Querytext':'budget AND \"ListId\":" + library + "'", request.Body);
        });

        // The same at the site: the query keeps to the site's address and leaves out the kinds of lists and items that are
        // not documents ("Path":"<site>", -"ContentClass"=...); the site's document and folder that hold the word show.
        [Fact]
        public void EnterInTheSearchBoxAtTheSiteShowsTheSitesHits() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.AtSite();
            Search("plan", "Plans", "a.docx");
        });

        // Ctrl+F in the table, the words typed in the search box it focuses, Enter: the table shows the hits.
        private static void Search(string words, params string[] hits)
        {
            FakeSharePointSite.Instance.Answer(r => null);
            SitesTests.settle();
            org.eclipse.swt.custom.StyledText box = null; // (the button is enabled once the library's search scopes are set)
            StandaloneSidebar.Until(() =>
            {
                StandaloneSidebar.OnUi(() =>
                {
                    foreach (int type in new[] { org.eclipse.swt.SWT.MouseDown, org.eclipse.swt.SWT.MouseUp })
                        StandaloneSidebar.View.getNavigationControl().getSearchButton().notifyListeners(type, new org.eclipse.swt.widgets.Event { button = 1, x = 2, y = 2 });
                    box = StandaloneSidebar.Tree().getDisplay().getFocusControl() as org.eclipse.swt.custom.StyledText;
                });
                return box != null;
            });
            StandaloneSidebar.OnUi(() =>
            {
                box.setText(words);
                box.notifyListeners(org.eclipse.swt.SWT.KeyUp, new org.eclipse.swt.widgets.Event { keyCode = org.eclipse.swt.SWT.CR, character = '\r' });
            });
            StandaloneSidebar.Until(() => StandaloneSidebar.Rows().OrderBy(n => n, System.StringComparer.Ordinal).SequenceEqual(hits));
        }
    }
}
