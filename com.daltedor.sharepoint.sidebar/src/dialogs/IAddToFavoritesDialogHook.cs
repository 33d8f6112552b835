/*
 * Hooks handed an AddToFavoritesDialog, or through the nested ICollageInviteHook a
 * CollageInviteDialog, via onDialogOpen.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public interface IAddToFavoritesDialogHook
	{
		void onDialogOpen(global::com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog atfd);

		public interface ICollageInviteHook
		{
			void onDialogOpen(global::com.daltedor.sharepoint.sidebar.dialogs.CollageInviteDialog cid);
		}
	}
}
