using System;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.extensions;
using Daltedor.Harmony.SpinMoudle;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J4 browsing: the sidebar window (StandaloneSidebar) opens the sample site's library on a double-click and sorts by a
    // column from the header's menu.
    public class BrowseTests
    {
        public BrowseTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void DoubleClickingTheSitesLibraryListsItsFoldersAndDocuments() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            Assert.Equal(new[] { "..", "Plans", "a.docx", "budget.xlsx" }, StandaloneSidebar.Rows().OrderBy(n => n, System.StringComparer.Ordinal));
            StandaloneSidebar.OnUi(() => Assert.IsType<FolderItem>(StandaloneSidebar.Row("Plans").getData()));
            Assert.Equal("Documents", StandaloneSidebar.View.getCurrentLocation().getName());
        });

        // Sort Descending from the Name column's header menu: the documents come in the reverse order, below the folder.
        [Fact]
        public void SortDescendingFromTheNameColumnsMenuSortsTheRows() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            StandaloneSidebar.OnUi(() => StandaloneSidebar.ChooseFromMenu(5, 2, SideBarMessages.SortDescending));
            StandaloneSidebar.Until(() => StandaloneSidebar.Rows().SequenceEqual(new[] { "..", "Plans", "budget.xlsx", "a.docx" }));
        });
    }

    // The sample site as the sidebar browses it: the library "Documents" holds the folder Plans, a.docx and budget.xlsx.
    internal static class BrowsedSite
    {
        internal static ViewItem Documents(NavigationContent content) => content.getViewItems().getItems().First(i => i.getName() == "Documents");

        // The folder Plans, opened in the sidebar window of Outlook's main window the way the add-in opens a link there
        // (NAVIGATETOURL), the site added as the sidebar's site for that and removed again.
        internal static ViewItem Plans()
        {
            ViewItem plans = Open("/Docs/Plans", true);
            SitesTests.removeAllSites();
            return plans;
        }

        internal static ViewItem Open(string path, bool wait)
        {
            IntPtr window = EmbeddedEngine.Window();
            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(FakeSharePointSite.Instance.Config());
            MSGWrapper.NavigateToURL(FakeSharePointSite.Instance.Site + path, window, UsageInfo.BaseNavigation);
            for (int i = 0; wait && i < 300 && EmbeddedEngine.View().getCurrentLocation()?.getFullUrl() != FakeSharePointSite.Instance.Site + path; i++)
                System.Threading.Thread.Sleep(100);
            return EmbeddedEngine.View().getCurrentLocation();
        }
    }
}
