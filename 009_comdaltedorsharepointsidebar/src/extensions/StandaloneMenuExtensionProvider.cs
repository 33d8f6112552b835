using org.eclipse.jface.action;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// Menu extension of the standalone window: the window's menu bar registers its submenus here
	/// (new content, favorites, sort by, sites, views) and its own actions, and the sidebar fills
	/// them through the provider.
	/// </summary>
	public class StandaloneMenuExtensionProvider : MenuExtensionProvider
	{
		private IMenuManager _contentTypesMenu;
		private IMenuManager _favoritesMenu;
		private IMenuManager _sortByMenu;
		private IMenuManager _sitesMenu;
		private IMenuManager _viewsMenu;
		private IAction[] _contributedActions = new IAction[0];

		public StandaloneMenuExtensionProvider()
		{
		}

		public virtual void registerContentTypesMenu(IMenuManager menu) { _contentTypesMenu = menu; }
		public virtual void registerFavoritesMenu(IMenuManager menu) { _favoritesMenu = menu; }
		public virtual void registerSortByMenu(IMenuManager menu) { _sortByMenu = menu; }
		public virtual void registerSitesMenu(IMenuManager menu) { _sitesMenu = menu; }
		public virtual void registerViewsMenu(IMenuManager menu) { _viewsMenu = menu; }

		public virtual void setContributedActions(IAction[] actions)
		{
			_contributedActions = actions ?? new IAction[0];
		}

		public override IAction[] getContributedActions() { return _contributedActions; }
		public override IMenuManager getContentTypesMenu() { return _contentTypesMenu; }
		public override IMenuManager getFavoritesMenu() { return _favoritesMenu; }
		public override IMenuManager getSortByMenu() { return _sortByMenu; }
		public override IMenuManager getSitesMenu() { return _sitesMenu; }
		public override IMenuManager getViewsMenu() { return _viewsMenu; }

		public override bool isExtensible()
		{
			return true;
		}
	}
}
