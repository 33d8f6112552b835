using System.Linq;
using com.daltedor.sharepoint.sidebar;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J9 pick a location: Go to Location in the sidebar window (StandaloneSidebar; F4, the handler the sidebar gives the
    // window's action bars) opens the location dialog at the folder shown; the folder the user selects in its tree and
    // takes with Enter is opened in the sidebar.
    public class LocationPickerTests
    {
        public LocationPickerTests()
        {
            EmbeddedEngine.Start();
        }

        // Go to Location (F4) as the sidebar hands it to the window.
        private static org.eclipse.jface.action.IAction handler() =>
            StandaloneSidebar.View.getViewSite().getActionBars().getGlobalActionHandler(ActionsManager.NAVIGATION2LOCATION_ID);

        // On the UI thread: the item of the path, each level above it opened as a click on its expander opens it (null
        // while a level is still loading).
        private static TreeItem expand(Tree tree, TreeItem[] items, params string[] path)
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
        public void TheFolderTakenInGoToLocationsTreeIsOpenedInTheSidebar() => StandaloneSidebar.Run(() =>
        {
            // The site is one of the user's sites (the dialog's tree lists those).
            com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration site = FakeSharePointSite.Instance.Config();
            com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(site);
            var user = new SharingFromTheMenuTests.AtTheDialog(); // this dialog loads its tree in jobs of its own
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => handler().isEnabled());
                com.daltedor.common.JUIUtil.asyncExec(user);
                com.daltedor.common.JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => handler().run()));
                Tree tree = null;
                TreeItem plans = null;
                StandaloneSidebar.Until(() =>
                {
                    StandaloneSidebar.OnUi(() =>
                    {
                        Shell dialog = Display.getCurrent().getShells().FirstOrDefault(s => !s.isDisposed() && s.getText() == SideBarMessages.Navigate2LocationTitle);
                        tree = dialog == null ? null : StandaloneSidebar.Find<Tree>(dialog);
                        plans = tree == null ? null : expand(tree, tree.getItems(), "Team A", "Documents", "Plans");
                    });
                    return plans != null;
                });
                StandaloneSidebar.OnUi(() =>
                {
                    tree.setSelection(plans);
                    tree.notifyListeners(SWT.Selection, new Event { item = plans });
                    tree.notifyListeners(SWT.KeyDown, new Event { keyCode = SWT.CR, character = '\r' });
                });
                StandaloneSidebar.Until(() => StandaloneSidebar.View.getCurrentLocation()?.getFullUrl() == FakeSharePointSite.Instance.Site + "/Docs/Plans");
            }
            finally
            {
                user.Dispose();
                com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().removeSiteConfiguration(site);
            }
        });
    }
}
