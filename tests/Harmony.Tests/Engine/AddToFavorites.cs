using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace Harmony.Tests.Engine
{
    // The user's way to a favourite (this branding shows no favourites star or button): in the sidebar window's menu bar,
    // View, Favorites, Add to Favorites, on the location the window shows. The Add to Favorites dialog opens on it (Follow
    // checked where its site follows such locations); the user does there what fill does, and presses OK. In the domain of
    // the window (Outlook's, or the standalone one within StandaloneSidebar.Run).
    internal static class AddToFavorites
    {
        internal static IFavorite FromTheViewMenu(SideBarViewPart view, Action<Shell> fill = null)
        {
            string location = null, add = SideBarMessages.AddToFavorites.Replace("&", "");
            Menu favorites = Menu(view, add);
            SidebarPart.OnUiThread(() => location = view.getCurrentLocation().getFullUrl());
            using (var user = new SharingFromTheMenuTests.AtTheDialog())
            {
                JUIUtil.asyncExec(user);
                JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => StandaloneSidebar.Choose(favorites, add)));
                Shell dialog = BizcardTests.Shown(() => Display.getDefault().getShells().FirstOrDefault(s => s.getData() is AddToFavoritesDialog && s.isVisible()));
                SidebarPart.OnUiThread(() =>
                {
                    fill?.Invoke(dialog);
                    dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                });
                return BizcardTests.Shown(() => ExtensionsHelper.getConfigurationProvider().getFavoriteList().findByLocation(location));
            }
        }

        // The window's View, Favorites menu (the favourites' menu: FavoritesMenuActionsProvider), shown once it offers the item.
        internal static Menu Menu(SideBarViewPart view, string item) =>
            // (the menus offer nothing while the window is busy, as with the location's loading)
            BizcardTests.Shown(() =>
            {
                Menu menu = submenu(view.getSite().getShell().getMenuBar(), org.eclipse.ui.IWorkbenchActionConstants.M_VIEW);
                menu.notifyListeners(SWT.Show, new Event());
                menu = submenu(menu, "favorites");
                menu.notifyListeners(SWT.Show, new Event());
                return menu.getItems().Any(i => i.getText().Replace("&", "") == item) ? menu : null;
            });

        private static Menu submenu(Menu menu, string id) =>
            menu.getItems().First(i => (i.getData() as org.eclipse.jface.action.MenuManager)?.getId() == id).getMenu();
    }
}
