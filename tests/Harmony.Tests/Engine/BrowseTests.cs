using System.Linq;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using NullProgressMonitor = org.eclipse.core.runtime.NullProgressMonitor;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J4 browsing: the sidebar's model (SidebarModel and its NavigationContent, what the navigate operations and the
    // DocumentsTab drive) opening a site and a library of the fake server, in the running embedded engine. The view
    // part itself is not opened: an embedded sidebar window needs Outlook's window and a Win32 CBT hook.
    public class BrowseTests
    {
        public BrowseTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void TheSiteShowsItsLibraryAndTheLibraryItsFolderAndDocument()
        {
            FakeSharePointSite.Instance.Answer(BrowsedSite.Reply);
            var model = new SidebarModel(null);
            NavigationContent content = model.getNavigationContent();

            content.gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
            Assert.Equal(new[] { "Documents" }, BrowsedSite.Names(content));

            content.gotoItem(content.getViewItems().getItems()[0], new NullProgressMonitor());
            Assert.Equal(new[] { "Plans", "a.docx" }, BrowsedSite.Names(content));
            Assert.IsType<FolderItem>(content.getViewItems().getItems()[0]);
            Assert.Equal("Documents", content.getCurrentLocation().getName());
            Assert.NotNull(content.getBackLink());
        }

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
            FakeSharePointSite.Instance.Answer(BrowsedSite.Reply);
            var one = new SidebarModel(null);
            var other = new SidebarModel(null);
            SidebarModel.setModelKey(new org.eclipse.swt.@internal.LONG(9001), one);
            SidebarModel.setModelKey(new org.eclipse.swt.@internal.LONG(9002), other);
            try
            {
                foreach (SidebarModel model in new[] { other, one })
                {
                    model.getNavigationContent().gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
                    model.getNavigationContent().gotoItem(model.getNavigationContent().getViewItems().getItems()[0], new NullProgressMonitor());
                }
                var refreshes = new Refreshes();
                other.addListener(refreshes);
                one.getNavigationContent().gotoItem(one.getCurrentLocation(), new NullProgressMonitor());

                Assert.True(refreshes.Seen.Wait(10000));
                Assert.Equal(new[] { "Plans", "a.docx" }, BrowsedSite.Names(other.getNavigationContent()));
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
            FakeSharePointSite.Instance.Answer(r => r.Action == "GetListItemChangesSinceToken" ? null : BrowsedSite.Reply(r));
            var model = new SidebarModel(null);
            NavigationContent content = model.getNavigationContent();
            content.gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
            FakeSharePointSite.Instance.Answer(r => r.Action == "GetListItemChangesSinceToken" ? BrowsedSite.ThresholdFault : BrowsedSite.Reply(r));

            var e = Assert.Throws<NavigationFailedException>(() => content.gotoItem(content.getViewItems().getItems()[0], new NullProgressMonitor()));

            Assert.True(NavigationContent.isThresholdException(e));
        }
    }

    // The library of FakeSharePointSite as the sidebar lists it: its default view "All Documents" and its root
    // holding the folder Plans and the document a.docx.
    internal static class BrowsedSite
    {
        private const string View = "<View Name=\"{33333333-3333-3333-3333-333333333333}\" DefaultView=\"TRUE\" Type=\"HTML\" DisplayName=\"All Documents\" " +
                                    "Url=\"/sites/a/Docs/Forms/AllItems.aspx\" BaseViewID=\"1\"><Query><OrderBy><FieldRef Name=\"FileLeafRef\" /></OrderBy></Query>" +
                                    "<ViewFields><FieldRef Name=\"FileLeafRef\" /><FieldRef Name=\"Modified\" /></ViewFields><RowLimit Paged=\"TRUE\">30</RowLimit></View>";

        private const string Folder = "<z:row ows_ID=\"2\" ows_FileLeafRef=\"2;#Plans\" ows_FileRef=\"2;#sites/a/Docs/Plans\" ows_FSObjType=\"2;#1\" " +
                                      "ows_Modified=\"2020-01-02 03:04:05\" ows_UniqueId=\"2;#{66666666-4444-4444-4444-444444444444}\" ows_ContentTypeId=\"0x0120AA\" />";

        private const string Document = "<z:row ows_ID=\"1\" ows_FileLeafRef=\"1;#a.docx\" ows_FileRef=\"1;#sites/a/Docs/a.docx\" ows_FSObjType=\"1;#0\" " +
                                        "ows_Modified=\"2020-01-02 03:04:05\" ows_UniqueId=\"1;#{44444444-4444-4444-4444-444444444444}\" ows_ContentTypeId=\"0x010100AA\" />";

        internal static readonly string ThresholdFault =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
            "<faultcode>soap:Server</faultcode><faultstring>Exception of type 'Microsoft.SharePoint.SoapServer.SoapServerException' was thrown.</faultstring>" +
            "<detail><errorstring xmlns=\"" + FakeSharePointSite.SoapNs + "\">The attempted operation is prohibited because it exceeds the list view threshold.</errorstring>" +
            "<errorcode xmlns=\"" + FakeSharePointSite.SoapNs + "\">0x80070024</errorcode></detail></soap:Fault></soap:Body></soap:Envelope>";

        internal static string Reply(FakeSharePointSite.Request r)
        {
            if (r.Path.EndsWith("/views"))
                return FakeSharePointSite.JsonResults("{\"HtmlSchemaXml\":" + FakeSharePointSite.JsonString(View) + "}");
            if (r.Action == "GetListItemChangesSinceToken")
                return FakeSharePointSite.Soap("GetListItemChangesSinceToken", "<GetListItemChangesSinceTokenResult>" +
                    FakeSharePointSite.Rows(Folder, Document).Replace("<rs:data", "<Changes LastChangeToken=\"1;3;" + FakeSharePointSite.LibraryId + ";637000000000000000;100\" /><rs:data") +
                    "</GetListItemChangesSinceTokenResult>");
            // An address in the library looked up as its item (FileRef query): only Plans is there.
            if (r.Action == "GetListItems" && r.Body.Contains("<FieldRef Name=\"FileRef\" />"))
                return FakeSharePointSite.Soap("GetListItems", "<GetListItemsResult>" +
                    (r.Body.Contains("<Value Type=\"Text\">sites/a/Docs/Plans</Value>") ? FakeSharePointSite.Rows(Folder) : FakeSharePointSite.Rows()) + "</GetListItemsResult>");
            return null;
        }

        internal static string[] Names(NavigationContent content) => content.getViewItems().getItems().Select(i => i.getName()).ToArray();

        // The folder Plans as browsing the site and its library shows it.
        internal static ViewItem Plans()
        {
            FakeSharePointSite.Instance.Answer(Reply);
            NavigationContent content = new SidebarModel(null).getNavigationContent();
            content.gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
            content.gotoItem(content.getViewItems().getItems()[0], new NullProgressMonitor());
            return content.getViewItems().getItems().First(i => i.getName() == "Plans");
        }
    }
}
