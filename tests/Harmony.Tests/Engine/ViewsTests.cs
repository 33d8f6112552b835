using System.Linq;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J20 views: the library's views come from the site; in the sidebar window, View > Save as List View adds one and
    // View > Views > Delete Current View removes the personal view shown on the server (through the client object model).
    // The views the tests add are removed again.
    public class ViewsTests
    {
        public ViewsTests()
        {
            EmbeddedEngine.Start();
        }

        // View > Views > Delete Current View in the sidebar window, at the library showing a personal view the user chose
        // from the same submenu, once the user says Yes: the view is removed on the server and the window shows the
        // library's default view again. The user saved the view for the test with View > Save as List View, which adds it
        // to the library on the server as a personal view (the sample's "Mine" stays).
        [Fact]
        public void DeleteCurrentViewFromTheViewsMenuRemovesThePersonalViewOnTheServer() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            LibraryViewFactory factory = StandaloneSidebar.View.getNavigationContent().getCurrentDocumentLibrary().getViewFactory();
            org.eclipse.swt.widgets.Listener user = new AnswersYes();
            try
            {
                saveAsListView("Old view");
                // (chosen as soon as offered: a job of the window may fill the submenu again in between)
                bool chosen = false;
                StandaloneSidebar.Until(() =>
                {
                    StandaloneSidebar.OnUi(() => { if (!chosen && (chosen = offered("Old view"))) StandaloneSidebar.Choose(viewsMenu(), "Old view"); });
                    return chosen;
                });
                StandaloneSidebar.Until(() => offered(com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCurrent));
                StandaloneSidebar.OnUi(() =>
                {
                    org.eclipse.swt.widgets.Display.getCurrent().addFilter(org.eclipse.swt.SWT.Show, user);
                    StandaloneSidebar.Choose(viewsMenu(), com.daltedor.sharepoint.sidebar.operations.Messages.DeleteViewCurrent);
                });
                StandaloneSidebar.Until(() => !FakeSharePointSite.Instance.Data().Elements("view").Any(v => (string)v.Attribute("name") == "Old view") &&
                    StandaloneSidebar.View.getNavigationContent().getBaseView()?.getDisplayName() == "All Documents");
            }
            finally
            {
                StandaloneSidebar.OnUi(() => org.eclipse.swt.widgets.Display.getCurrent().removeFilter(org.eclipse.swt.SWT.Show, user));
                SitesTests.settle();
                if (FakeSharePointSite.Instance.Data().Elements("view").Any(v => (string)v.Attribute("name") == "Old view"))
                {
                    StandaloneSidebar.View.getUserOperations().changeView(factory.getViews().First(v => v.getDisplayName() == "All Documents"));
                    SitesTests.settle();
                    factory.deleteServerView(factory.getViews().Single(v => v.getDisplayName() == "Old view"));
                }
            }
        });

        // The View menu of the sidebar window opened again and again: its items read the same each time and none shows a
        // literal '&' (Up, whose letters the menu's other items had taken, gained an '&' at each opening, then read '&&Up').
        [Fact]
        public void TheViewMenuReadsTheSameEachTimeItOpens() => StandaloneSidebar.Run(() =>
        {
            string[][] read = new string[3][];
            StandaloneSidebar.OnUi(() =>
            {
                org.eclipse.swt.widgets.Menu menu = viewMenu().getMenu();
                for (int i = 0; i < read.Length; i++)
                {
                    menu.notifyListeners(org.eclipse.swt.SWT.Show, new org.eclipse.swt.widgets.Event());
                    read[i] = menu.getItems().Select(m => m.getText()).ToArray();
                }
            });
            Assert.Equal(read[0], read[2]);
            Assert.DoesNotContain(read[2], t => t.Contains("&&"));
        });

        // Whether View > Views offers the item, enabled (the submenu offers nothing while the window is busy).
        private static bool offered(string text)
        {
            bool enabled = false;
            StandaloneSidebar.OnUi(() =>
            {
                org.eclipse.swt.widgets.Menu views = viewsMenu();
                views.notifyListeners(org.eclipse.swt.SWT.Show, new org.eclipse.swt.widgets.Event());
                enabled = views.getItems().Any(i => i.getText().Replace("&", "") == text && i.isEnabled());
            });
            return enabled;
        }

        // Says Yes to the question box that shows (its default button).
        private sealed class AnswersYes : java.lang.Object, org.eclipse.swt.widgets.Listener
        {
            public void handleEvent(org.eclipse.swt.widgets.Event e)
            {
                if (e.widget is org.eclipse.swt.widgets.Shell box && box.getData() is org.eclipse.jface.dialogs.IconAndMessageDialog)
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => box.getDefaultButton().notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event())));
            }
        }

        // View > Save as List View at the library, the view named in the dialog and OK pressed, until the library has the
        // personal view on the server.
        private static void saveAsListView(string view)
        {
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
                    name.setText(view);
                    name.notifyListeners(org.eclipse.swt.SWT.KeyUp, new org.eclipse.swt.widgets.Event());
                    dialog.getDefaultButton().notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event());
                }));
                StandaloneSidebar.Choose(viewMenu().getMenu(), com.daltedor.sharepoint.sidebar.SideBarMessages.MenuSaveAsListView);
            });
            StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Data().Elements("view").Any(v => (string)v.Attribute("library") == "a/Docs" &&
                (string)v.Attribute("name") == view && (string)v.Attribute("personal") == "true"));
        }

        // On the UI thread: the window's View menu.
        private static org.eclipse.swt.widgets.MenuItem viewMenu() => StandaloneSidebar.View.getSite().getShell().getMenuBar().getItems()
            .First(i => (i.getData() as org.eclipse.jface.action.MenuManager)?.getId() == org.eclipse.ui.IWorkbenchActionConstants.M_VIEW);

        // On the UI thread: the View menu's Views submenu, as opening the View menu gives it.
        private static org.eclipse.swt.widgets.Menu viewsMenu()
        {
            org.eclipse.swt.widgets.Menu view = viewMenu().getMenu();
            view.notifyListeners(org.eclipse.swt.SWT.Show, new org.eclipse.swt.widgets.Event());
            return view.getItems().First(i => (i.getData() as org.eclipse.jface.action.MenuManager)?.getId() == "views").getMenu();
        }
    }
}
