using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The user's ways to a favourite (this branding shows no favourites star or button). In the sidebar window (the
    // standalone one within StandaloneSidebar.Run): its menu bar, View, Favorites, Add to Favorites, on the location the
    // window shows. In Outlook, whose user never sees the engine window's menu bar (the window is made a WS_CHILD of
    // Outlook's panel, with no trim): the suggestion the sidebar makes once a library location is opened often enough. The
    // Add to Favorites dialog opens on the location (Follow checked where its site follows such locations); the user does
    // there what fill does, and presses OK.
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

        // In Outlook's domain: the user opens the location of the site (path) again and again, each time from the sidebar's
        // home (BrowsedSite.Open), until the sidebar suggests adding it (SuggestionManager: once its visits reach a count,
        // 3, 9, 27 or 81 as earlier suggestions of the engine's life raised it); Yes there opens the Add to Favorites
        // dialog. A fourth suggestion turns suggesting off; if one of an earlier test did, it is on again for this one.
        internal static IFavorite FromTheSuggestion(string path, Action<Shell> fill = null)
        {
            string location = FakeSharePointSite.Instance.Site + path;
            bool off = NavigationConfiguration.HideSuggestedFavorites.isTrue();
            if (off) NavigationConfiguration.HideSuggestedFavorites.setValue(false);
            try
            {
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    Shell suggestion = null;
                    for (int visit = 0; visit < 81 && suggestion == null; visit++)
                    {
                        BrowsedSite.Open(path, true);
                        // (the navigation's job, which asks on the UI thread, ends once the suggestion is answered)
                        for (int i = 0; i < 300 && suggestion == null && org.eclipse.core.runtime.jobs.Job.getJobManager().find(null).Length > 0; i++, System.Threading.Thread.Sleep(100))
                            SidebarPart.OnUiThread(() => suggestion = shown<SuggestFavoriteDialog>());
                    }
                    Assert.NotNull(suggestion);
                    SidebarPart.OnUiThread(() => suggestion.getDefaultButton().notifyListeners(SWT.Selection, new Event())); // Yes
                    Shell dialog = BizcardTests.Shown(() => shown<AddToFavoritesDialog>());
                    SidebarPart.OnUiThread(() =>
                    {
                        fill?.Invoke(dialog);
                        dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    });
                    return BizcardTests.Shown(() => ExtensionsHelper.getConfigurationProvider().getFavoriteList().findByLocation(location));
                }
            }
            finally
            {
                if (NavigationConfiguration.HideSuggestedFavorites.isTrue() != off) NavigationConfiguration.HideSuggestedFavorites.setValue(off);
            }
        }

        private static Shell shown<T>() => Display.getDefault().getShells().FirstOrDefault(s => s.getData() is T && s.isVisible());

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
