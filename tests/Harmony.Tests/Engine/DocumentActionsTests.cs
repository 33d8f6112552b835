using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J15 document actions: the sidebar's check-out operation, run on a document the sidebar made from its address,
    // asks the site's Lists service to check the file out. The embedded engine has no Outlook window, so no sidebar
    // view: the operations run without one, as their null checks allow, and their UI steps have nothing to show.
    public class DocumentActionsTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public DocumentActionsTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void CheckOut_ChecksTheFileOutOnTheServer()
        {
            _sp.Answer(r => null);
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => r.Action == "CheckOutFile" ? FakeSharePointSite.Soap("CheckOutFile", "<CheckOutFileResult>true</CheckOutFileResult>") : null);

            var op = new CheckOutOperation(null, doc.getParentItem(), new ViewItem[] { doc }, false);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.True(op.isSuccess());
            FakeSharePointSite.Request request = Assert.Single(_sp.Taken(), r => r.Action == "CheckOutFile");
            Assert.Equal("/sites/a/_vti_bin/lists.asmx", request.Path);
            Assert.Contains("<pageUrl>" + _sp.Site + "/Docs/a.docx</pageUrl><checkoutToLocal>false</checkoutToLocal>", request.Body);
        }

        // The server refusing the check-out (someone else holds the file) is an error of the item, with the reason.
        [Fact]
        public void CheckOut_RefusedByTheServer_IsAnErrorSayingTheDocumentIsCheckedOut()
        {
            _sp.Answer(r => null);
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => r.Action == "CheckOutFile" ? FakeSharePointSite.Soap("CheckOutFile", "<CheckOutFileResult>false</CheckOutFileResult>") : null);

            var e = Assert.Throws<ContentLibraryException>(() => doc.getDocument().checkOutFile(false));

            Assert.Equal("The item is already checked out and cannot be overwritten.", e.Message);
        }
    }
}
