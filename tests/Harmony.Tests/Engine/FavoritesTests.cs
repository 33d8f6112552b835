using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J16 favorites: a favorite made of a sidebar location goes into the engine's favorites list, is kept in the
    // user's settings where the next session's list finds it, and leads back to the location on the site.
    public class FavoritesTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public FavoritesTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void AddedFavorite_IsKeptInTheSettingsAndLeadsBackToTheLocation()
        {
            ViewItem library = _sp.Item("/Docs");
            ProvisionedFavoriteList favorites = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            IFavorite added = favorites.addNewFavorite(Favorite.create(library));
            try
            {
                var nextSession = new ProvisionedFavoriteList(EmbeddedEngine.Settings, "FavoriteList");
                IFavorite kept = nextSession.findByLocation(_sp.Site + "/Docs");
                Assert.NotNull(kept);
                Assert.Equal("Documents", kept.getTitle());

                ViewItem location = SiteHelper.getFolder(kept, _sp.Config(), UserProfileHelper.CacheRefreshLevel.iui);
                Assert.IsType<LibraryItem>(location);
                Assert.Equal(library.getLibrary().getId(), location.getLibrary().getId());
            }
            finally
            {
                favorites.removeFavorite(added);
            }
        }
    }
}
