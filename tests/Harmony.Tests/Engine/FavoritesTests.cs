using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J16 favorites, in the sidebar window (StandaloneSidebar): a library the user opens again and again is suggested as a
    // favorite (besides View > Favorites > Add to Favorites: the SP edition's branding shows no favorites star or button);
    // Yes opens the Add to Favorites dialog, and once that is confirmed the library is in the user's favorites list.
    // The window counts the visits of each location for its life and prompts when one reaches the threshold, which grows
    // with each prompt (3, 9, 27, 81): the library is the test's own, made on the site for it, so no other test visited it.
    public class FavoritesTests
    {
        private static Shell dialog<T>() => Display.getDefault().getShells().FirstOrDefault(s => s.getData() is T && s.isVisible());

        [Fact]
        public void ALibraryOpenedAgainAndAgainIsSuggestedAndAddedAsAFavorite() => StandaloneSidebar.Run(() =>
        {
            ProvisionedFavoriteList favorites = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            IFavorite added = null;
            string library = FakeSharePointSite.Instance.Disk("/Visited");
            StandaloneSidebar.InLibrary();
            Directory.CreateDirectory(library);
            try
            {
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    Shell suggestion = null;
                    for (int visit = 0; visit < 81 && suggestion == null; visit++)
                    {
                        StandaloneSidebar.OnUi(() => StandaloneSidebar.DoubleClick(StandaloneSidebar.Select("..")));
                        StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("Visited"));
                        JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => StandaloneSidebar.DoubleClick(StandaloneSidebar.Select("Visited"))));
                        StandaloneSidebar.Until(() =>
                        {
                            StandaloneSidebar.OnUi(() => suggestion = dialog<SuggestFavoriteDialog>());
                            return suggestion != null || StandaloneSidebar.Rows().Contains("..");
                        });
                    }
                    Assert.NotNull(suggestion);
                    StandaloneSidebar.OnUi(() => suggestion.getDefaultButton().notifyListeners(SWT.Selection, new Event()));
                    Shell add = SharingFromTheMenuTests.Shown(() => dialog<AddToFavoritesDialog>());
                    StandaloneSidebar.OnUi(() => add.getDefaultButton().notifyListeners(SWT.Selection, new Event()));
                    added = SharingFromTheMenuTests.Shown(() => favorites.findByLocation(FakeSharePointSite.Instance.Site + "/Visited"));
                }

                // The title the dialog suggests: the location's path and the view it shows.
                Assert.Equal("Team A > Visited (All Documents)", added.getTitle());
            }
            finally
            {
                if (added != null) favorites.removeFavorite(added);
                Directory.Delete(library, true);
                StandaloneSidebar.AtSite();
            }
        });

        // The favourites' menu (View > Favorites) at a library the user follows (added there, Follow checked, its site
        // added): Stop following library updates unfollows it, and the menu then offers to follow it again.
        [Fact]
        public void AFollowedLibraryIsUnfollowedFromTheFavoritesMenu() => StandaloneSidebar.Run(() =>
        {
            var config = ExtensionsHelper.getConfigurationProvider();
            var site = SitesTests.addSiteInTheWindow();
            IFavorite library = null;
            try
            {
                StandaloneSidebar.InLibrary();
                library = AddToFavorites.FromTheViewMenu(StandaloneSidebar.View);
                string unfollow = SideBarMessages.UnfollowLibraryUpdates.Replace("&", "");
                Menu menu = AddToFavorites.Menu(StandaloneSidebar.View, unfollow);
                StandaloneSidebar.OnUi(() => StandaloneSidebar.Choose(menu, unfollow));

                Assert.False(library.isFollow());
                AddToFavorites.Menu(StandaloneSidebar.View, SideBarMessages.FollowLibraryUpdates.Replace("&", ""));
            }
            finally
            {
                StandaloneSidebar.OnUi(() =>
                {
                    if (library != null) config.getFavoriteList().removeFavorite(library);
                    config.removeSiteConfiguration(site);
                });
            }
        });

        // Edit Favorite in the favourites' menu at a library the user added there: the dialog shows the favourite's name,
        // the user types another and presses OK; the menu lists the favourite under the new name, which the settings the
        // engine keeps (the profile's registry, Prefs\FavoriteList) hold.
        [Fact]
        public void AFavoriteIsRenamedWithEditFavorite() => StandaloneSidebar.Run(() =>
        {
            ProvisionedFavoriteList favorites = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            StandaloneSidebar.InLibrary();
            var library = (ProvisionedFavorite)AddToFavorites.FromTheViewMenu(StandaloneSidebar.View);
            string added = library.getTitle(), shown = null, renamed = "Plans and budgets";
            try
            {
                string edit = SideBarMessages.EditFavorite.Replace("&", "");
                Menu menu = AddToFavorites.Menu(StandaloneSidebar.View, edit);
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => StandaloneSidebar.Choose(menu, edit)));
                    Shell edited = SharingFromTheMenuTests.Shown(() => dialog<AddToFavoritesDialog>());
                    StandaloneSidebar.OnUi(() =>
                    {
                        Text name = StandaloneSidebar.Find<Text>(edited);
                        shown = name.getText();
                        name.setText(renamed);
                        edited.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    });
                }

                Assert.Equal(added, shown);
                AddToFavorites.Menu(StandaloneSidebar.View, renamed);
                Assert.Equal(renamed, Registry.GetValue(@"HKEY_CURRENT_USER\" + Profile.PrefsPath + "\\" + library.getPath() + "\\Title", "", null));
            }
            finally
            {
                StandaloneSidebar.OnUi(() => { if (favorites.findByLocation(library.getFullUrl()) != null) favorites.removeFavorite(library); });
            }
        });

        // Delete Favorite in the favourites' menu at a library the user added there, confirmed with Yes: the favourite
        // is gone from the menu (which offers to add the library again, and lists no favourite: the user has no other) and
        // from the settings the engine keeps (the profile's registry, Prefs\FavoriteList), where one shared to the user's
        // links (Share Locations, on for a new user) stays hidden, for the sync to take its link off.
        [Fact]
        public void AFavoriteIsDeletedFromTheFavoritesMenu() => StandaloneSidebar.Run(() =>
        {
            ProvisionedFavoriteList favorites = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            StandaloneSidebar.InLibrary();
            var library = (ProvisionedFavorite)AddToFavorites.FromTheViewMenu(StandaloneSidebar.View);
            string key = Profile.PrefsPath + "\\" + library.getPath();
            Func<bool> kept = () => { using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key)) return k != null; };
            try
            {
                Assert.True(kept());
                string delete = SideBarMessages.DeleteFavorite.Replace("&", "");
                Menu menu = AddToFavorites.Menu(StandaloneSidebar.View, delete);
                StandaloneSidebar.OnUi(() =>
                {
                    Assert.Contains(menu.getItems(), i => i.getText().Replace("&", "") == library.getTitle());
                    StandaloneSidebar.Choose(menu, delete);
                });

                string add = SideBarMessages.AddToFavorites.Replace("&", "");
                menu = AddToFavorites.Menu(StandaloneSidebar.View, add);
                StandaloneSidebar.OnUi(() => Assert.Equal(new[] { add }, menu.getItems().Select(i => i.getText().Replace("&", ""))));
                Assert.Null(favorites.findByLocation(library.getFullUrl()));
                Assert.True(!kept() || library.isHidden());
            }
            finally
            {
                StandaloneSidebar.OnUi(() => { if (favorites.findByLocation(library.getFullUrl()) != null) favorites.removeFavorite(library); });
            }
        });

        // A favourite the user adds is also an Internet shortcut in the workspace's favourites folder, with its kind's
        // icon, which the window's start put in the workspace.
        [Fact]
        public void AnAddedFavoriteIsAnInternetShortcutWithItsIcon() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            IFavorite library = AddToFavorites.FromTheViewMenu(StandaloneSidebar.View);
            try
            {
                string icon = File.ReadAllLines(BizcardTests.Shown(() => library.getInternetLink())).Single(l => l.StartsWith("IconFile=")).Substring(9);
                Assert.True(File.Exists(icon), icon);
            }
            finally
            {
                StandaloneSidebar.OnUi(() => ExtensionsHelper.getConfigurationProvider().getFavoriteList().removeFavorite(library));
            }
        });
    }
}
