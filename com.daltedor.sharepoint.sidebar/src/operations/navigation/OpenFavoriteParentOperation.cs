/*
 * Builds a context-menu operation that navigates to the location containing a sidebar item. The
 * target URL is computed by a static helper before the NavigateToUrl base constructor runs, so it
 * depends only on the item passed in. The constructor also keeps the item as a favorite when it is
 * one, and isEnabled checks that favorite's library id and type. The explicit interface members
 * forward the menu's name and start calls to the inherited operation methods.
 */
namespace com.daltedor.sharepoint.sidebar.operations.navigation{
	using System.Runtime.CompilerServices;
	using com.daltedor.common;
	using com.daltedor.contentlibrary;
	using com.daltedor.sharepoint.sidebar.actions;
	using com.daltedor.sharepoint.sidebar.favorites;
	using com.daltedor.sharepoint.view;
	using IKVM.Attributes;
	
	
	/// <summary>
	/// Registered as a read-only context-menu action for favorites, named OpenContainingLocation.
	/// </summary>
	[ActionInformation(new object[] {
        (byte)64, 
        "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", 
        "name", 
        new object[] {
            (byte)101, 
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
            "OpenContainingLocation"
        }, 
        "type", 
        new object[] {
            (byte)101, 
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
            "Read"
        }, 
        "item", 
        new object[] {
            (byte)101, 
            "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ItemType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
            "Favorite"
        }, 
        "marketing", 
        true
    })]
	[Implements(new string[] {
            "com.daltedor.sharepoint.sidebar.operations.OperationMenuAction$ContextMenuOperation"})]
	public class OpenFavoriteParentOperation : NavigateToUrl, OperationMenuAction.ContextMenuOperation
	{
		
		// Null when the item is not a FavoriteViewItem, which keeps isEnabled false for such
		// items.
		private com.daltedor.sharepoint.view.FavoriteViewItem _item;
		
		// The item's URL is resolved inside the base constructor call, so getItemUrl must be
		// static and cannot use instance fields.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 134, 66, 112, 108, 120
        })]
		public OpenFavoriteParentOperation(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem item) : 
				base(sidebar, com.daltedor.sharepoint.sidebar.operations.navigation.OpenFavoriteParentOperation.getItemUrl(item))
		{
			// This name is what the explicit ContextMenuOperation.getName below returns to the
			// menu.
			this.setName(SideBarMessages.OpenContainingLocation);
			this._item = item is com.daltedor.sharepoint.view.FavoriteViewItem ? 
				(com.daltedor.sharepoint.view.FavoriteViewItem)item : null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(54)]
		public virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction createAction()
		{
			// The returned menu action wraps this operation, so the menu reaches it through the
			// ContextMenuOperation members below.
			return new OperationMenuAction(this, "top");
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 133, 162, 104, 105, 103, 113, 105, 
        146, 109, 127, 9, 113
        })]
		private static string getItemUrl(com.daltedor.sharepoint.view.BaseViewItem item)
		{
			// An empty full URL yields an empty string rather than throwing later on lastIndexOf.
			string url = item.getFullUrl();
			if (JTextUtil.IsNullOrEmpty(url))
			{
				return "";
			}
			// Drops the last path segment to get the parent location, e.g. "site/Lists/Tasks/item"
			// becomes "site/Lists/Tasks".
			url = java.lang.String.instancehelper_substring(url, 0, java.lang.String.instancehelper_lastIndexOf(url, 47));
			// Favorites skip the HTTP check and go on to the list-specific trimming below.
			if (!(item is com.daltedor.sharepoint.view.FavoriteViewItem))
			{
				// For items other than favorites, only HTTP URLs are kept; anything else becomes
				// an empty string.
				return !JFileUtil.isHttpUrl(url) ? "" : url;
			}
			com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = ((com.daltedor.sharepoint.view.FavoriteViewItem)item).getFavorite();
			// For fnp favorites outside document libraries, a parent ending in "/lists" (matched
			// case-insensitively) is trimmed one more segment.
			if (favorite.getType() == com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.fnp && favorite.getListType() != com.daltedor.contentlibrary.ContentLibraryListType.DocumentLibrary && JTextUtil.endsWithIgnoreCase(url, "/lists"))
			{
				// E.g. "site/Lists/Tasks" became "site/Lists" above and now becomes "site".
				url = java.lang.String.instancehelper_substring(url, 0, java.lang.String.instancehelper_lastIndexOf(url, 47));
			}
			return url;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
        159, 128, 162, 120, 126, 62
        })]
		public virtual bool isEnabled()
		{
			// _item is null for items that are not favorites, so the favorite is null and the
			// operation is disabled.
			com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = this._item == null ? null : this._item.getFavorite();
			// Enabled only for favorites with a non-empty library id and whose type is not fnh,
			// fng or fnj.
			return favorite != null && JTextUtil.notEmpty(favorite.getLibraryId()) && favorite.getType() != com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.fnh && favorite.getType() != com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.fng && favorite.getType() != com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.fnj;
		}
		
		string OperationMenuAction.ContextMenuOperation.getName()
		{
			return this.getName();
		}
		
		// Forwards to the inherited start, so the menu runs the navigation to the URL fixed at
		// construction.
		bool OperationMenuAction.ContextMenuOperation.start()
		{
			return this.start();
		}
	}
}
