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

        // The file is held for the user on the server until the check-out is undone.
        [Fact]
        public void CheckOut_ChecksTheFileOutOnTheServer()
        {
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");

            var op = new CheckOutOperation(null, doc.getParentItem(), new ViewItem[] { doc }, false);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.True(op.isSuccess());
            Assert.Equal("corp\\ann", (string)_sp.Kept("/Docs/a.docx").Attribute("checkout"));
            doc.getDocument().undoCheckOut();
            Assert.Null(_sp.Kept("/Docs/a.docx").Attribute("checkout"));
        }

        // The server refusing the check-out (budget.xlsx is checked out to Bob) is an error of the item, with the reason.
        [Fact]
        public void CheckOut_RefusedByTheServer_IsAnErrorSayingTheDocumentIsCheckedOut()
        {
            var doc = (DocumentItem)_sp.Item("/Docs/budget.xlsx");

            var e = Assert.Throws<ContentLibraryException>(() => doc.getDocument().checkOutFile(false));

            Assert.Equal("The item is already checked out and cannot be overwritten.", e.Message);
        }
    }
}
