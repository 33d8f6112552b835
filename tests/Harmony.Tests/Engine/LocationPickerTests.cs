using System.Linq;
using com.daltedor.sharepoint.sidebar;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J9 pick a location: F4 pressed on the documents table of the sidebar in Outlook's main window (the embedded window
    // has no key bindings: the table runs the action whose accelerator the key is, ActionsManager.runAccelerator; the
    // standalone window binds F4 nowhere) opens the Go to Location dialog; its tree, greyed while it opens its way to the
    // sidebar's location, is then usable with that location selected; the folder the user selects in it and takes with
    // Enter is opened in the sidebar.
    public class LocationPickerTests
    {
        public LocationPickerTests()
        {
            EmbeddedEngine.Start();
        }

        // On the UI thread: the item of the path, each level above it opened as a click on its expander opens it (null
        // while a level is still loading).
        internal static TreeItem expand(Tree tree, TreeItem[] items, params string[] path)
        {
            TreeItem found = items.FirstOrDefault(i => i.getText() == path[0]);
            if (found == null || path.Length == 1) return found;
            if (!found.getExpanded())
            {
                tree.notifyListeners(SWT.Expand, new Event { item = found });
                found.setExpanded(true);
            }
            return expand(tree, found.getItems(), path.Skip(1).ToArray());
        }

        [Fact]
        public void GoToLocationOpensAtTheSidebarsLocationAndTheFolderTakenThereIsOpened()
        {
            var user = new SharingFromTheMenuTests.AtTheDialog(); // this dialog loads its tree in jobs of its own
            try
            {
                BrowsedSite.Open("/Docs", true); // the site is one of the user's sites (the dialog's tree lists those)
                Tree table = null, tree = null;
                TreeItem row = null, here = null, plans = null;
                for (int i = 0; i < 300 && row == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    SidebarPart.OnUiThread(() =>
                    {
                        table = EmbeddedEngine.View().getSharepointExplorer().getTree();
                        row = table.getItems().FirstOrDefault(r => (r.getData() as com.daltedor.sharepoint.view.BaseViewItem)?.getName() == "Plans");
                    });
                }
                Assert.NotNull(row);
                SidebarPart.OnUiThread(() =>
                {
                    table.setSelection(row);
                    table.notifyListeners(SWT.Selection, new Event { item = row });
                });
                com.daltedor.common.JUIUtil.asyncExec(user);
                com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => table.notifyListeners(SWT.KeyDown, new Event { keyCode = SWT.F4 })));
                for (int i = 0; i < 300 && here == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    SidebarPart.OnUiThread(() =>
                    {
                        Shell dialog = Display.getCurrent().getShells().FirstOrDefault(s => !s.isDisposed() && s.getText() == SideBarMessages.Navigate2LocationTitle);
                        tree = dialog == null ? null : StandaloneSidebar.Find<Tree>(dialog);
                        here = tree != null && tree.isEnabled() ? tree.getSelection().SingleOrDefault() : null;
                    });
                }
                Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs", (here?.getData() as com.daltedor.sharepoint.view.BaseViewItem)?.getFullUrl());
                for (int i = 0; i < 300 && plans == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    SidebarPart.OnUiThread(() => plans = expand(tree, new[] { here }, "Documents", "Plans"));
                }
                Assert.NotNull(plans);
                SidebarPart.OnUiThread(() =>
                {
                    tree.setSelection(plans);
                    tree.notifyListeners(SWT.Selection, new Event { item = plans });
                    tree.notifyListeners(SWT.KeyDown, new Event { keyCode = SWT.CR, character = '\r' });
                });
                for (int i = 0; i < 300 && EmbeddedEngine.View().getCurrentLocation()?.getFullUrl() != FakeSharePointSite.Instance.Site + "/Docs/Plans"; i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal(FakeSharePointSite.Instance.Site + "/Docs/Plans", EmbeddedEngine.View().getCurrentLocation().getFullUrl());
            }
            finally
            {
                SidebarPart.OnUiThread(() => Display.getCurrent().getShells().FirstOrDefault(s => !s.isDisposed() && s.getText() == SideBarMessages.Navigate2LocationTitle)?.close());
                user.Dispose();
                // The folder taken under the dialog's entry for the location's site (a temporary configuration named by
                // its URL) stays the sidebar's location: the user leaves it for the home, so a later link to it opens it anew.
                SitesTests.goHome();
                SitesTests.removeAllSites();
            }
        }
    }
}
