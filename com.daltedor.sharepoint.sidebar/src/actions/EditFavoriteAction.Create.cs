using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.actions
{
    public partial class EditFavoriteAction
    {
        /// <summary>
        /// Makes sure the class is initialised before an action is built.
        /// </summary>
        public static void ClassInit()
        {
        }

        public partial class Create
        {
            /// <summary>
            /// Makes sure the class is initialised before an action is built.
            /// </summary>
            public static void ClassInit()
            {
            }

            /// <summary>
            /// Adds the given favorite through the favorites dialog; fromOffline opens it for a
            /// location suggested from the offline (synced) copy.
            /// </summary>
            public Create(SideBarViewPart sidebar, IFavorite fav, bool fromOffline)
                : base(sidebar, SideBarMessages.AddToFavorites, fromOffline ? AddToFavoritesDialog.FavoriteDialogMode.AddFromOffline : AddToFavoritesDialog.FavoriteDialogMode.Add, new FavoriteViewItem(fav))
            {
                _fav = fav;
            }
        }
    }
}
