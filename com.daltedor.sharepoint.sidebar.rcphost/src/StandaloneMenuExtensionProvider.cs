using org.eclipse.jface.action;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.rcphost
{
	/// <summary>
	/// Menu extension of the standalone window: the window's action bar advisor hands over its New,
	/// Favorites, Sort By, Sites and Views submenus and its own toolbar actions, and the sidebar
	/// fills and shows them. It has no main menu, which tells the sidebar it runs standalone.
	/// </summary>
	public class StandaloneMenuExtensionProvider : MenuExtensionProvider
	{
		private IMenuManager _contentTypesMenu;

		private IMenuManager _favoritesMenu;

		private IMenuManager _sortByMenu;

		private IMenuManager _sitesMenu;

		private IMenuManager _viewsMenu;

		private IAction[] _contributedActions;

		public virtual void registerContentTypesMenu(IMenuManager menu)
		{
			_contentTypesMenu = menu;
		}

		public virtual void registerFavoritesMenu(IMenuManager menu)
		{
			_favoritesMenu = menu;
		}

		public virtual void registerSortByMenu(IMenuManager menu)
		{
			_sortByMenu = menu;
		}

		public virtual void registerSitesMenu(IMenuManager menu)
		{
			_sitesMenu = menu;
		}

		public virtual void registerViewsMenu(IMenuManager menu)
		{
			_viewsMenu = menu;
		}

		public virtual void setContributedActions(IAction[] actions)
		{
			_contributedActions = actions;
		}

		public override bool isExtensible()
		{
			return true;
		}

		public override IAction[] getContributedActions()
		{
			return _contributedActions;
		}

		public override IMenuManager getContentTypesMenu()
		{
			return _contentTypesMenu;
		}

		public override IMenuManager getFavoritesMenu()
		{
			return _favoritesMenu;
		}

		public override IMenuManager getSortByMenu()
		{
			return _sortByMenu;
		}

		public override IMenuManager getSitesMenu()
		{
			return _sitesMenu;
		}

		public override IMenuManager getViewsMenu()
		{
			return _viewsMenu;
		}
	}
}
