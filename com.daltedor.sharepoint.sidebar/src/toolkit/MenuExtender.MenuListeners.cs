namespace com.daltedor.sharepoint.sidebar.toolkit
{
	using IMenuManager = org.eclipse.jface.action.IMenuManager;
	using MenuExtensionProvider = com.daltedor.sharepoint.sidebar.extensions.MenuExtensionProvider;

	public partial class MenuExtender
	{
		/// <summary>
		/// The standalone window has no host menu bar to extend; its own submenus are filled by the
		/// sidebar's menu listeners each time they open.
		/// </summary>
		private void updateStandaloneMenu(MenuExtensionProvider menuProvider)
		{
			extendStandaloneMenu(menuProvider.getContentTypesMenu(), new SideBarViewPart.ContentTypesMenuListener(_sidebar));
			extendStandaloneMenu(menuProvider.getFavoritesMenu(), new SideBarViewPart.FavoritesMenuListener(_sidebar));
			extendStandaloneMenu(menuProvider.getSortByMenu(), new com.daltedor.sharepoint.sidebar.actions.SortByMenuListener(_sidebar));
			extendStandaloneMenu(menuProvider.getSitesMenu(), new SideBarViewPart.SitesMenuListener(_sidebar));
			extendStandaloneMenu(menuProvider.getViewsMenu(), new SideBarViewPart.ViewsMenuListener(_sidebar));
		}

		private void extendStandaloneMenu(IMenuManager menu, org.eclipse.jface.action.IMenuListener listener)
		{
			if (menu != null)
			{
				ExtendMenu(menu, listener);
			}
		}

		internal partial class FileMenuListener
		{
			public virtual void menuAboutToShow(IMenuManager menuMgr)
			{
				IMenuManager sidebarMgr = _owner.findSubMenuManager(menuMgr, "com_daltedor_sharepoint_filemenu");
				if (sidebarMgr == null)
				{
					return;
				}
				_owner.checkMnemonics(sidebarMgr);
			}
		}

		internal partial class ViewMenuListener
		{
			public virtual void menuAboutToShow(IMenuManager menuMgr)
			{
				if (!_owner.checkStatus())
				{
					return;
				}
				_owner.updateSidebarPanelsMenu(menuMgr);
				_owner.checkMnemonics(_owner.findSubMenuManager(menuMgr, "com_daltedor_sharepoint_viewmenu"));
			}
		}
	}
}
