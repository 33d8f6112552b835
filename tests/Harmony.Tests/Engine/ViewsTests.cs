using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J20 views: the library's views come from the site; the window's Save as List View adds one, and the delete-view
    // operation removes a personal view on the server (through the client object model) and checks, by reading the
    // views again, that it is gone. The views the tests add are removed again.
    public class ViewsTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public ViewsTests()
        {
            EmbeddedEngine.Start();
        }

        // The library's views as the site lists them, read again (the sidebar's Refresh drops the ones read before).
        private LibraryViewFactory views()
        {
            com.daltedor.contentlibrary.ContentLibrary library = _sp.Item("/Docs").getLibrary();
            LibraryViewFactory factory = library.getViewFactory();
            library.refresh();
            return factory;
        }

        // A personal view made for the test (the sample's "Mine" stays) is deleted; it is removed afterwards if it stayed.
        [Fact]
        public void DeleteView_RemovesThePersonalViewOnTheServer()
        {
            LibraryViewFactory factory = views();
            string[] before = factory.getViews().Select(v => v.getDisplayName()).ToArray();
            factory.createServerView(factory.getViews().First(v => v.getDisplayName() == "All Documents"), "Old view", true);
            try
            {
                factory = views();
                LibraryView old = factory.getViews().Single(v => v.getDisplayName() == "Old view");
                _sp.Answer(r => null);

                var op = new DeleteViewOperation(EmbeddedEngine.View(), factory, old, false);
                Assert.True(op.start(OperationBase.ExecuteMode.Sync));
                // The sidebar then shows the library's default view.
                SitesTests.settle();

                Assert.True(op.isSuccess());
                FakeSharePointSite.Request delete = Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/ProcessQuery"));
                Assert.Contains("<Method Name=\"DeleteObject\"", delete.Body);
                Assert.Equal(before, factory.getViews().Select(v => v.getDisplayName()));
                Assert.DoesNotContain(_sp.Data().Elements("view"), v => (string)v.Attribute("name") == "Old view");
            }
            finally
            {
                removeView("Old view");
            }
        }

        // The view of the name removed from the server if it is there.
        private void removeView(string name)
        {
            if (!_sp.Data().Elements("view").Any(v => (string)v.Attribute("name") == name)) return;
            LibraryViewFactory factory = views();
            factory.deleteServerView(factory.getViews().Single(v => v.getDisplayName() == name));
        }

        // View > Save as List View in the sidebar window (StandaloneSidebar), at the library: the view the user names in
        // the dialog is added to the library on the server as a personal view.
        [Fact]
        public void SaveAsListViewFromTheWindowsViewMenuAddsTheView() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            // The item is enabled once the view's handler for it knows the library's views.
            StandaloneSidebar.Until(() =>
            {
                bool enabled = false;
                StandaloneSidebar.OnUi(() =>
                {
                    org.eclipse.swt.widgets.Menu menu = viewMenu().getMenu();
                    menu.notifyListeners(org.eclipse.swt.SWT.Show, new org.eclipse.swt.widgets.Event());
                    enabled = menu.getItems().First(i => i.getText().Replace("&", "") == com.daltedor.sharepoint.sidebar.SideBarMessages.MenuSaveAsListView).isEnabled();
                });
                return enabled;
            });
            StandaloneSidebar.OnUi(() =>
            {
                // What the user does in the dialog while it is open: names the view and presses OK.
                org.eclipse.swt.widgets.Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                {
                    org.eclipse.swt.widgets.Shell dialog = org.eclipse.swt.widgets.Display.getCurrent().getActiveShell();
                    var name = StandaloneSidebar.Find<org.eclipse.swt.widgets.Text>(dialog);
                    name.setText("Plans view");
                    name.notifyListeners(org.eclipse.swt.SWT.KeyUp, new org.eclipse.swt.widgets.Event());
                    dialog.getDefaultButton().notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event());
                }));
                StandaloneSidebar.Choose(viewMenu().getMenu(), com.daltedor.sharepoint.sidebar.SideBarMessages.MenuSaveAsListView);
            });
            try
            {
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Data().Elements("view").Any(v => (string)v.Attribute("library") == "a/Docs" &&
                    (string)v.Attribute("name") == "Plans view" && (string)v.Attribute("personal") == "true"));
            }
            finally
            {
                // The window shows the library's default view again, and the view is removed.
                LibraryViewFactory factory = StandaloneSidebar.View.getNavigationContent().getCurrentDocumentLibrary().getViewFactory();
                StandaloneSidebar.View.getUserOperations().changeView(factory.getViews().First(v => v.getDisplayName() == "All Documents"));
                if (FakeSharePointSite.Instance.Data().Elements("view").Any(v => (string)v.Attribute("name") == "Plans view"))
                    factory.deleteServerView(factory.getViews().Single(v => v.getDisplayName() == "Plans view"));
            }
        });

        // On the UI thread: the window's View menu.
        private static org.eclipse.swt.widgets.MenuItem viewMenu() => StandaloneSidebar.View.getSite().getShell().getMenuBar().getItems()
            .First(i => (i.getData() as org.eclipse.jface.action.MenuManager)?.getId() == org.eclipse.ui.IWorkbenchActionConstants.M_VIEW);

        // The server refusing the delete (a list's default view stays) is an error with the server's message, and the
        // views stay as they were.
        [Fact]
        public void DeleteView_RefusedByTheServer_IsAnErrorWithTheServersMessage()
        {
            LibraryViewFactory factory = views();
            int count = factory.getViews().Length;
            LibraryView all = factory.getViews().Single(v => v.getDisplayName() == "All Documents");

            var e = Assert.Throws<ApplicationException>(() => factory.deleteServerView(all));

            Assert.Equal("The default view of a list cannot be deleted.", e.Message);
            Assert.Equal(count, factory.getViews().Length);
        }
    }
}
