using System;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.extensions;
using Daltedor.Harmony.SpinMoudle;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J4 browsing: the sidebar window (StandaloneSidebar) opens the sample site's library on a double-click, sorts by a
    // column and filters one (J20) from the header's menu and goes back with Alt+Left; the sidebar window of Outlook's
    // main window shows a change on the server at the user's refresh, fails a navigation the server refuses and goes where
    // a crumb of its bar leads.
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
            // The Type column shows an icon for budget.xlsx, not the one it shows for a.docx.
            StandaloneSidebar.OnUi(() =>
            {
                int type = Array.FindIndex(StandaloneSidebar.Tree().getColumns(), c => (c.getData() as TableVisibleColumn)?.getName(true) == "Type");
                var docx = StandaloneSidebar.Row("a.docx").getImage(type);
                Assert.NotEqual(docx, StandaloneSidebar.Row("budget.xlsx").getImage(type) ?? docx);
            });
        });

        // Sort Descending from the Name column's header menu: the documents come in the reverse order, below the folder.
        [Fact]
        public void SortDescendingFromTheNameColumnsMenuSortsTheRows() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            StandaloneSidebar.OnUi(() => StandaloneSidebar.ChooseFromMenu(StandaloneSidebar.Row("a.docx").getBounds(
                Array.FindIndex(StandaloneSidebar.Tree().getColumns(), c => c.getText() == "Name")).x + 2, 2, SideBarMessages.SortDescending));
            StandaloneSidebar.Until(() => StandaloneSidebar.Rows().SequenceEqual(new[] { "..", "Plans", "budget.xlsx", "a.docx" }));
        });

        // Filter... from the Type column's header menu, Excel checked in the dialog and OK pressed: the table shows only the
        // workbook (and the row up). The filter is cleared again.
        [Fact]
        public void FilterFromTheTypeColumnsMenuShowsOnlyTheCheckedType() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            try
            {
                StandaloneSidebar.OnUi(() =>
                {
                    // What the user does in the dialog while it is open: checks Excel and presses OK.
                    org.eclipse.swt.widgets.Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        org.eclipse.swt.widgets.Shell dialog = org.eclipse.swt.widgets.Display.getCurrent().getActiveShell();
                        var values = StandaloneSidebar.Find<org.eclipse.swt.widgets.Table>(dialog);
                        var row = values.getItems().First(i => i.getText() == "Excel");
                        row.setChecked(true);
                        values.notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event { item = row, detail = org.eclipse.swt.SWT.CHECK });
                        dialog.getDefaultButton().notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event());
                    }));
                    StandaloneSidebar.ChooseFromMenu(StandaloneSidebar.Row("a.docx").getBounds(
                        Array.FindIndex(StandaloneSidebar.Tree().getColumns(), c => c.getText() == "Type")).x + 2, 2, SideBarMessages.ApplyColumnFilter);
                });
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().SequenceEqual(new[] { "..", "budget.xlsx" }));
            }
            finally
            {
                StandaloneSidebar.OnUi(() => StandaloneSidebar.View.getSharepointExplorer().clearFilters());
            }
        });

        // Alt+Left pressed on the documents table, a key as SWT delivers it (through the display's filters): the window
        // goes back to the site the library was opened from.
        [Fact]
        public void AltLeftOnTheTableGoesBackToTheSite() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            StandaloneSidebar.OnUi(() => StandaloneSidebar.Tree().notifyListeners(org.eclipse.swt.SWT.KeyDown,
                new org.eclipse.swt.widgets.Event { keyCode = org.eclipse.swt.SWT.ARROW_LEFT, stateMask = org.eclipse.swt.SWT.ALT }));
            StandaloneSidebar.Until(() => StandaloneSidebar.Rows().OrderBy(n => n).SequenceEqual(new[] { "Documents", "Shared Documents" }));
        });

        // The back button of the navigation panel dragged (pressed, then moved with the button down, as SWT reports a
        // drag): the popup of the places visited shows, and the place before the library, chosen there, takes the window
        // back to the site.
        [Fact]
        public void DraggingTheBackButtonShowsTheHistoryToGoBackTo() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            com.daltedor.sharepoint.sidebar.controls.ClickableLabel back = null;
            StandaloneSidebar.Until(() =>
            {
                StandaloneSidebar.OnUi(() => back = StandaloneSidebar.Find<com.daltedor.sharepoint.sidebar.controls.ClickableLabel>(StandaloneSidebar.View.getNavigationPanel(),
                    l => l.getToolTipText() == com.daltedor.sharepoint.sidebar.controls.Messages.NavigationPanel_BackTooltip && l.isEnabled()));
                return back != null;
            });
            StandaloneSidebar.OnUi(() =>
            {
                var shown = new Shown();
                back.getDisplay().addFilter(org.eclipse.swt.SWT.Show, shown);
                back.notifyListeners(org.eclipse.swt.SWT.MouseDown, new org.eclipse.swt.widgets.Event { button = 1 });
                back.notifyListeners(org.eclipse.swt.SWT.DragDetect, new org.eclipse.swt.widgets.Event { button = 1 });
                back.getDisplay().removeFilter(org.eclipse.swt.SWT.Show, shown);
                var menu = shown.Menu;
                Assert.NotNull(menu);
                var items = menu.getItems();
                org.eclipse.swt.widgets.MenuItem site = items[Array.FindIndex(items, i => i.getSelection()) + 1];
                site.notifyListeners(org.eclipse.swt.SWT.Selection, new org.eclipse.swt.widgets.Event());
                menu.setVisible(false);
            });
            StandaloneSidebar.Until(() => StandaloneSidebar.Rows().OrderBy(n => n).SequenceEqual(new[] { "Documents", "Shared Documents" }));
        });

        // The menu the display's filter hears shown.
        private sealed class Shown : java.lang.Object, org.eclipse.swt.widgets.Listener
        {
            internal org.eclipse.swt.widgets.Menu Menu;
            public void handleEvent(org.eclipse.swt.widgets.Event e) => Menu = e.widget as org.eclipse.swt.widgets.Menu ?? Menu;
        }

        // A library over SharePoint's list view threshold, opened in the sidebar window of Outlook's main window as the
        // add-in opens a link there: the server refuses to list it (a SOAP fault, which the stand-in never gives), the
        // navigation fails and the window shows the server's message. The fault marks that library to be read as a stream
        // (on SharePoint 2019 and later), remembered per library in the settings; those values are removed again.
        [Fact]
        public void AListViewThresholdFaultFailsTheNavigationWithTheServersMessage()
        {
            const string message = "The attempted operation is prohibited because it exceeds the list view threshold.";
            var stream = NavigationConfiguration.GetChangesUsingStream;
            // Libraries an earlier test's fault marked start unmarked here, and get their values back afterwards.
            var before = stream.getValueNames().ToDictionary(library => library, library => stream.getProperty(library));
            foreach (string library in before.Keys) stream.setValueFor(library, false);
            FakeSharePointSite.Instance.Answer(r => (r.Action ?? "").EndsWith("GetListItemChangesSinceToken") ? ThresholdFault(message) : null);
            try
            {
                BrowsedSite.Open("/Docs", false);
                bool shown = false;
                for (int i = 0; i < 300 && !shown; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    com.daltedor.common.JUIUtil.syncExec(new StandaloneSidebar.Runner(() => shown = StandaloneSidebar.Find<org.eclipse.swt.custom.StyledText>(
                        EmbeddedEngine.View().getSite().getShell(), t => t.isVisible() && t.getText() == message) != null));
                }
                Assert.True(shown);
                Assert.True(EmbeddedEngine.View().getNavigationContent().isNavigationFailed());
                Assert.Single(stream.getValueNames(), library => stream.isTrueFor(library));
            }
            finally
            {
                FakeSharePointSite.Instance.Answer(r => null);
                SitesTests.removeAllSites();
                foreach (string library in stream.getValueNames())
                {
                    stream.setValueFor(library, before.TryGetValue(library, out string value) && value.IsTrue());
                    stream.setProperty(library, value);
                }
            }
        }

        // A document added to the library by another client (the server's change number moves on) while the sidebar of
        // Outlook's main window shows the library: the user's refresh (the navigation panel's button) asks for the changes
        // since the listing's change token, is told the token is no longer valid, reads the library again and lists it.
        [Fact]
        public void TheUsersRefreshListsADocumentAddedOnTheServer()
        {
            FakeSharePointSite sp = FakeSharePointSite.Instance;
            System.Xml.Linq.XElement found = sp.Data();
            string added = sp.Disk("/Docs/added.txt");
            try
            {
                BrowsedSite.Open("/Docs", true);
                Harmony.Tests.Programs.Wait.Until(() => EmbeddedEngine.Rows().Contains("a.docx"));
                System.IO.File.WriteAllText(added, "added");
                sp.Restore(sp.Data());
                bool pressed = false;
                for (int i = 0; i < 300 && !pressed; i++, System.Threading.Thread.Sleep(100))
                    SidebarPart.OnUiThread(() => pressed = PeopleTabTests.Refresh(EmbeddedEngine.View()));
                Assert.True(pressed, "The refresh could not be pressed.");
                Harmony.Tests.Programs.Wait.Until(() => EmbeddedEngine.Rows().Contains("added.txt"));
            }
            finally
            {
                System.IO.File.Delete(added);
                sp.Restore(found);
                SitesTests.removeAllSites();
            }
        }

        // The sidebar of Outlook's main window in the library's folder Plans: a click on the library's crumb in its bar
        // takes it to the library.
        [Fact]
        public void ClickingTheLibrarysCrumbGoesToTheLibrary()
        {
            try
            {
                BrowsedSite.Open("/Docs/Plans", true);
                com.daltedor.sharepoint.sidebar.controls.ClickableLabel crumb = null;
                // (enabled: the link's navigation has ended, it keeps the sidebar disabled until then)
                Harmony.Tests.Programs.Wait.Until(() =>
                {
                    SidebarPart.OnUiThread(() => crumb = StandaloneSidebar.Find<com.daltedor.sharepoint.sidebar.controls.ClickableLabel>(
                        EmbeddedEngine.View().getNavigationControl().getBreadcrumbs().getControl(), l => l.isVisible() && l.isEnabled() && l.getText() == "Documents"));
                    return crumb != null;
                });
                SidebarPart.OnUiThread(() =>
                {
                    foreach (int type in new[] { org.eclipse.swt.SWT.MouseDown, org.eclipse.swt.SWT.MouseUp })
                        crumb.notifyListeners(type, new org.eclipse.swt.widgets.Event { button = 1, x = 2, y = 2 });
                });
                Harmony.Tests.Programs.Wait.Until(() => EmbeddedEngine.View().getCurrentLocation()?.getFullUrl() == FakeSharePointSite.Instance.Site + "/Docs");
            }
            finally
            {
                SitesTests.removeAllSites();
            }
        }

        private static string ThresholdFault(string message) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
            "<faultcode>soap:Server</faultcode><faultstring>Exception of type 'Microsoft.SharePoint.SoapServer.SoapServerException' was thrown.</faultstring>" +
            "<detail><errorstring xmlns=\"" + SharePoint.Server.SoapNs + "\">" + message + "</errorstring>" +
            "<errorcode xmlns=\"" + SharePoint.Server.SoapNs + "\">0x80070024</errorcode></detail></soap:Fault></soap:Body></soap:Envelope>";
    }

    // The sample site as the sidebar browses it: the library "Documents" holds the folder Plans, a.docx and budget.xlsx.
    internal static class BrowsedSite
    {
        internal static ViewItem Open(string path, bool wait)
        {
            IntPtr window = EmbeddedEngine.Window();
            SitesTests.addSite();
            // A sidebar an earlier test left there goes home first, so that the wait below is for this link's navigation.
            if (wait && EmbeddedEngine.View().getCurrentLocation()?.getFullUrl() == FakeSharePointSite.Instance.Site + path)
                SitesTests.goHome();
            MSGWrapper.NavigateToURL(FakeSharePointSite.Instance.Site + path, window, UsageInfo.BaseNavigation);
            for (int i = 0; wait && i < 300 && EmbeddedEngine.View().getCurrentLocation()?.getFullUrl() != FakeSharePointSite.Instance.Site + path; i++)
                System.Threading.Thread.Sleep(100);
            return EmbeddedEngine.View().getCurrentLocation();
        }
    }
}
