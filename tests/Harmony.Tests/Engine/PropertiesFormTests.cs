using System.Linq;
using System.Runtime.Serialization;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.view;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using NullProgressMonitor = org.eclipse.core.runtime.NullProgressMonitor;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J13 item properties: the form a document's properties open in (PropertiesTabContainer.createTabs, as the
    // sidebar's openPropertiesForm calls it) lays out what its model asks for: the header's version and size in one
    // right-aligned row, the footer's created/modified lines in rows of three cells (date, then who).
    public class PropertiesFormTests
    {
        private sealed class Context : java.lang.Object, UIOperationContext
        {
            private readonly Shell _shell;
            internal Context(Shell shell) { _shell = shell; }
            public SideBarViewPart getViewPart() => (SideBarViewPart)FormatterServices.GetUninitializedObject(typeof(SideBarViewPart));
            public Shell getShell() => _shell;
        }

        private static Composite panelWith(Composite parent, string label)
        {
            foreach (Control c in parent.getChildren())
            {
                if (c is Label && ((Label)c).getText() == label) return parent;
                Composite found = c is Composite ? panelWith((Composite)c, label) : null;
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void TheDocumentFormLaysOutItsPanelsAsTheModelAsks()
        {
            EmbeddedEngine.Start();
            NavigationContent content = new SidebarModel(null).getNavigationContent();
            content.gotoSite(FakeSharePointSite.Instance.Config(), true, new NullProgressMonitor());
            content.gotoItem(BrowsedSite.Documents(content), new NullProgressMonitor());
            ViewItem doc = content.getViewItems().getItems().First(i => i.getName() == "a.docx");
            int headerColumns = 0, headerCells = 0, footerColumns = 0, headerAlign = 0;
            SidebarPart.OnUiThread(() =>
            {
                var shell = new Shell();
                new PropertiesTabContainer(shell, SWT.NONE, new Context(shell)).createTabs(PropertiesTabContainer.PropertiesMode.PropertiesDocView, new[] { doc }, new ViewItem[0]);
                Composite header = panelWith(shell, "Version"), footer = panelWith(shell, "Modified");
                headerColumns = ((GridLayout)header.getLayout()).numColumns;
                headerCells = header.getChildren().Length;
                headerAlign = ((GridData)header.getLayoutData()).horizontalAlignment;
                footerColumns = ((GridLayout)footer.getLayout()).numColumns;
                shell.dispose();
            });
            Assert.Equal(headerCells, headerColumns);
            Assert.Equal(SWT.END, headerAlign);
            Assert.Equal(3, footerColumns);
        }
    }
}
