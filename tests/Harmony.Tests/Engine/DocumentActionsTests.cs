using System.IO;
using System.Linq;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J15 document actions: Check Out from a document's context menu in the sidebar window (StandaloneSidebar) checks the
    // file out on the server; the server's refusal (the file is checked out to another user) is an error of the item.
    public class DocumentActionsTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public DocumentActionsTests()
        {
            EmbeddedEngine.Start();
        }

        // Check Out chosen in the context menu of a.docx in the sidebar window: the file is held for the user on the
        // server until the check-out is undone.
        [Fact]
        public void CheckOutFromTheContextMenuOfADocumentChecksItOut() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            DocumentItem doc = null;
            try
            {
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    doc = (DocumentItem)row.getData();
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.MenuCheckOut);
                });
                StandaloneSidebar.Until(() => (string)FakeSharePointSite.Instance.Kept("/Docs/a.docx").Attribute("checkout") == "corp\\ann");
            }
            finally
            {
                if (FakeSharePointSite.Instance.Kept("/Docs/a.docx").Attribute("checkout") != null) doc.getDocument().undoCheckOut();
            }
        });

        // A document selected in the library (opened with a double-click, so the table was built again for it) and File >
        // Delete in the window's menu: the file is gone from the server and its row from the table.
        [Fact]
        public void DeleteFromTheWindowsMenuDeletesTheSelectedDocument() => StandaloneSidebar.Run(() =>
        {
            new System.Net.WebClient().UploadString(FakeSharePointSite.Instance.Site + "/Docs/old.txt", "PUT", "old");
            StandaloneSidebar.InLibrary();
            StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("old.txt"));
            StandaloneSidebar.OnUi(() =>
            {
                StandaloneSidebar.Select("old.txt");
                MenuItem file = StandaloneSidebar.View.getSite().getShell().getMenuBar().getItems()
                    .First(i => (i.getData() as org.eclipse.jface.action.MenuManager)?.getId() == org.eclipse.ui.IWorkbenchActionConstants.M_FILE);
                StandaloneSidebar.Choose(file.getMenu(), "Delete");
            });
            StandaloneSidebar.Until(() => !File.Exists(FakeSharePointSite.Instance.Disk("/Docs/old.txt")) && !StandaloneSidebar.Rows().Contains("old.txt"));
        });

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
