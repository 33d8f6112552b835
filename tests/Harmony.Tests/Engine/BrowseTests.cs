using System.Linq;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using NullProgressMonitor = org.eclipse.core.runtime.NullProgressMonitor;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J4 browsing: the sidebar window (StandaloneSidebar) opens the sample site's library on a double-click and sorts by a
    // column from the header's menu; the sidebar's model (SidebarModel and its NavigationContent, what the navigate
    // operations drive) refreshes another window at the same place and tells a failed navigation apart.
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

        private sealed class Refreshes : SidebarModelChangedListener.Adapter
        {
            internal readonly System.Threading.ManualResetEventSlim Seen = new System.Threading.ManualResetEventSlim();
            public override void navigationContextChanged(INavigationData data, NavigationContent.NavigationContextChangeReason reason)
            {
                if (reason == NavigationContent.NavigationContextChangeReason.RefreshNavigationLocation) Seen.Set();
            }
        }

        // Two sidebar windows at the same library: when the user opens it again in one, the other refreshes from it.
        [Fact]
        public void AUserNavigationRefreshesTheOtherWindowAtTheSamePlace()
        {
            var one = new SidebarModel(null);
            var other = new SidebarModel(null);
            SidebarModel.setModelKey(new org.eclipse.swt.@internal.LONG(9001), one);
            SidebarModel.setModelKey(new org.eclipse.swt.@internal.LONG(9002), other);
            try
            {
                foreach (SidebarModel model in new[] { other, one })
                {
                    model.getNavigationContent().gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
                    model.getNavigationContent().gotoItem(BrowsedSite.Documents(model.getNavigationContent()), new NullProgressMonitor());
                }
                var refreshes = new Refreshes();
                other.addListener(refreshes);
                one.getNavigationContent().gotoItem(one.getCurrentLocation(), new NullProgressMonitor());

                Assert.True(refreshes.Seen.Wait(10000));
                Assert.Contains("Plans", BrowsedSite.Names(other.getNavigationContent()));
            }
            finally
            {
                SidebarModel.removeModel(9001);
                SidebarModel.removeModel(9002);
            }
        }

        // A library over SharePoint's list view threshold: the server's fault reaches the sidebar as a failed
        // navigation that is still recognised as the threshold case (the sidebar then shows its own message).
        [Fact]
        public void AListViewThresholdFaultFailsTheNavigationAsAThresholdError()
        {
            var model = new SidebarModel(null);
            NavigationContent content = model.getNavigationContent();
            content.gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
            FakeSharePointSite.Instance.Answer(r => (r.Action ?? "").EndsWith("GetListItemChangesSinceToken") ? BrowsedSite.ThresholdFault : null);
            try
            {
                var e = Assert.Throws<NavigationFailedException>(() => content.gotoItem(BrowsedSite.Documents(content), new NullProgressMonitor()));

                Assert.True(NavigationContent.isThresholdException(e));
            }
            finally
            {
                FakeSharePointSite.Instance.Answer(r => null);
            }
        }
    }

    // The sample site as the sidebar browses it: the library "Documents" holds the folder Plans, a.docx and budget.xlsx.
    internal static class BrowsedSite
    {
        internal static readonly string ThresholdFault =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
            "<faultcode>soap:Server</faultcode><faultstring>Exception of type 'Microsoft.SharePoint.SoapServer.SoapServerException' was thrown.</faultstring>" +
            "<detail><errorstring xmlns=\"" + SharePoint.Server.SoapNs + "\">The attempted operation is prohibited because it exceeds the list view threshold.</errorstring>" +
            "<errorcode xmlns=\"" + SharePoint.Server.SoapNs + "\">0x80070024</errorcode></detail></soap:Fault></soap:Body></soap:Envelope>";

        internal static string[] Names(NavigationContent content) => content.getViewItems().getItems().Select(i => i.getName()).ToArray();

        internal static ViewItem Documents(NavigationContent content) => content.getViewItems().getItems().First(i => i.getName() == "Documents");

        // The folder Plans as browsing the site and its library shows it.
        internal static ViewItem Plans()
        {
            NavigationContent content = new SidebarModel(null).getNavigationContent();
            content.gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
            content.gotoItem(Documents(content), new NullProgressMonitor());
            return content.getViewItems().getItems().First(i => i.getName() == "Plans");
        }
    }
}
