using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J20 views: the library's views come from the site, and the delete-view operation removes a personal view on the
    // server (through the client object model) and checks, by reading the views again, that it is gone.
    public class ViewsTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;
        private const string AllId = "{33333333-3333-3333-3333-333333333333}";
        private const string MineId = "{66666666-6666-6666-6666-666666666666}";

        public ViewsTests()
        {
            EmbeddedEngine.Start();
        }

        private static string View(string id, string name, bool personal) =>
            "{\"HtmlSchemaXml\":" + FakeSharePointSite.JsonString("<View Name=\"" + id + "\" Type=\"HTML\" DisplayName=\"" + name + "\" Url=\"/sites/a/Docs/Forms/" + name + ".aspx\"" +
                (personal ? " Personal=\"TRUE\"" : " DefaultView=\"TRUE\"") + " BaseViewID=\"1\"><Query /><ViewFields><FieldRef Name=\"FileLeafRef\" /></ViewFields><RowLimit Paged=\"TRUE\">30</RowLimit></View>") + "}";

        // The library's views as the site lists them: "Mine" until the client object model's reply says it was deleted.
        private LibraryViewFactory views(string deleteReply)
        {
            bool deleted = false;
            _sp.Answer(r =>
            {
                if (r.Path.EndsWith("/views"))
                    return deleted ? FakeSharePointSite.JsonResults(View(AllId, "All Documents", false))
                                   : FakeSharePointSite.JsonResults(View(AllId, "All Documents", false), View(MineId, "Mine", true));
                if (!r.Path.EndsWith("/_vti_bin/client.svc/ProcessQuery")) return null;
                deleted = !deleteReply.Contains("ErrorMessage");
                return deleteReply;
            });
            com.daltedor.contentlibrary.ContentLibrary library = _sp.Item("/Docs").getLibrary();
            // Refreshing the library drops the views its view factory read before (the sidebar's Refresh).
            LibraryViewFactory factory = library.getViewFactory();
            library.refresh();
            return factory;
        }

        // The view was deleted after the user's confirmation; headless no sidebar shows the library's default view next.
        private sealed class DeleteView : DeleteViewOperation
        {
            internal DeleteView(LibraryViewFactory views, LibraryView view) : base(null, views, view, false) { }
            protected override OperationBase onGetNextOperation() => null;
        }

        [Fact]
        public void DeleteView_RemovesThePersonalViewOnTheServer()
        {
            LibraryViewFactory factory = views("[{\"SchemaVersion\":\"15.0.0.0\",\"LibraryVersion\":\"16.0.0.0\",\"ErrorInfo\":null}]");
            Assert.Equal(new[] { "All Documents", "Mine" }, factory.getViews().Select(v => v.getDisplayName()).OrderBy(n => n));
            LibraryView mine = factory.getViews().Single(v => v.getDisplayName() == "Mine");

            var op = new DeleteView(factory, mine);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.True(op.isSuccess());
            FakeSharePointSite.Request delete = Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/ProcessQuery"));
            Assert.Contains("<Method Name=\"DeleteObject\"", delete.Body);
            Assert.Contains(":list:11111111-1111-1111-1111-111111111111:view:66666666-6666-6666-6666-666666666666\"", delete.Body);
            Assert.Equal(new[] { "All Documents" }, factory.getViews().Select(v => v.getDisplayName()));
        }

        // The server refusing the delete is an error with the server's message, and the views stay as they were.
        [Fact]
        public void DeleteView_RefusedByTheServer_IsAnErrorWithTheServersMessage()
        {
            LibraryViewFactory factory = views("[{\"SchemaVersion\":\"15.0.0.0\",\"ErrorInfo\":{\"ErrorMessage\":\"Access denied.\",\"ErrorCode\":-2147024891}}]");
            LibraryView mine = factory.getViews().Single(v => v.getDisplayName() == "Mine");

            var e = Assert.Throws<ApplicationException>(() => factory.deleteServerView(mine));

            Assert.Equal("Access denied.", e.Message);
            Assert.Equal(2, factory.getViews().Length);
        }
    }
}
