/*
 * Opens a Navigate2LocationDialog so the user can pick a SharePoint location, then opens the
 * picked item. When the sidebar is browsing, the dialog starts at the current location. When a
 * query is active, it starts at the parent of the single item selected in the explorer. The static
 * isEnabled check needs a non-empty list from SiteHelper.getSitesConfigurationList. It also needs
 * at most one item during a query and a current location that is not offline. It rejects a
 * non-empty selection whose items are all of type count when no social server configuration
 * exists.
 */
using org.eclipse.jface.action;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.contentlibrary.search;
using org.eclipse.jface.window;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	public class Navigate2LocationAction : Action
	{
		private SideBarViewPart _sidebar;

		public static bool isEnabled(SideBarViewPart sidebar, BaseViewItem[] baseViewItems)
		{
			Navigate2LocationAction.ItemTypePredicate predicate = new Navigate2LocationAction.ItemTypePredicate();
			// A non-empty selection made only of count-type items cannot be navigated without a
			// social server configuration.
			if (global::com.daltedor.common.collections.JColl.hasElements((object[])baseViewItems) && global::com.daltedor.common.collections.JColl.areAll((object[])baseViewItems, (com.daltedor.common.collections.Predicate)predicate) && global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration() == null)
			{
				return false;
			}
			// Without any sites configuration there is nowhere to navigate, so the action is
			// disabled.
			global::java.util.List sitesConfigurationList = global::com.daltedor.sharepoint.sidebar.SiteHelper.getSitesConfigurationList(83);
			if (sitesConfigurationList.isEmpty())
			{
				return false;
			}
			// During a query, the starting point comes from a single selected item, so any other
			// selection size disables the action.
			if (sidebar.getNavigationContent().isQueryCurrent() && baseViewItems.Length != 1)
			{
				return false;
			}
			if (sidebar.getCurrentLocation() != null && sidebar.getCurrentLocation().isOfflineItem())
			{
				return false;
			}
			return true;
		}

		public Navigate2LocationAction(SideBarViewPart sidebar)
		{
			this._sidebar = sidebar;
		}

		public override void run()
		{
			Navigate2LocationDialog navigate2LocationDialog = null;
			string selectedUrl = null;
			string location = null;
			string searchSelectionUrl = null;
			ViewItem currentLocationItem = null;
			// Browsing mode: the dialog starts at the current location's full URL, and its site
			// URL serves as the dialog's site. Both stay null when there is no current location.
			if (this._sidebar != null && this._sidebar.getNavigationContent() != null && this._sidebar.getNavigationContent().isQueryCurrent() == false)
			{
				currentLocationItem = this._sidebar.getCurrentLocation();
				if (currentLocationItem != null)
				{
					selectedUrl = currentLocationItem.getFullUrl();
					location = currentLocationItem.getSiteUrl();
					searchSelectionUrl = selectedUrl;
				}
			}
			else
			{
				// Query mode: the selected URL, the site URL and the search selection URL are all
				// the item's parent URL from getParentUrl.
				currentLocationItem = this.getSearchSelectedItem();
				selectedUrl = Navigate2LocationAction.getParentUrl(this._sidebar, currentLocationItem);
				searchSelectionUrl = (location = selectedUrl);
			}
			string selectedUrl2 = selectedUrl;
			string siteUrl = location;
			global::org.eclipse.swt.widgets.Shell dialogsShell = this._sidebar.getDialogsShell();
			global::org.eclipse.swt.widgets.Composite toolbarPanel = this._sidebar.getToolbarPanel();
			// The provider receives the search selection URL and the starting item, so the
			// dialog's tree can reveal where the user starts.
			global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.SelectBrowseLocationProvider provider = new global::com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider.SelectBrowseLocationProvider(this._sidebar, searchSelectionUrl, currentLocationItem);
			navigate2LocationDialog = new Navigate2LocationDialog(selectedUrl2, siteUrl, dialogsShell, toolbarPanel, provider);
			if (((SharePointPathDialog)navigate2LocationDialog).open() == Window.OK)
			{
				BaseViewItem selectedItem = navigate2LocationDialog.getSelectedItem();
				// The picked item is opened unless a current-location favorite exists and the
				// current location already equals the pick. For example, when no favorite exists,
				// picking the current location opens it again.
				if (selectedItem != null && (this._sidebar.getCurrentLocationFavorite() == null || false == ((global::java.lang.Object)this._sidebar.getCurrentLocation()).equals((object)selectedItem)))
				{
					TrackableAction trackableAction = new OpenItemAction(this._sidebar, selectedItem);
					trackableAction.run();
				}
			}
		}

		private ViewItem getSearchSelectedItem()
		{
			if (this._sidebar.getSharepointExplorer().getSelectedItems() != null && this._sidebar.getSharepointExplorer().getSelectedItems().Length == 1)
			{
				return this._sidebar.getSharepointExplorer().getSelectedItems()[0];
			}
			return null;
		}

		/// <summary>
		/// Custom list items go through a favorite built from the item's configuration and parent
		/// URL, and that favorite's full URL is returned. A search node flagged
		/// "searchnode.IsContainer" is itself the container, so its own full URL is returned.
		/// Anything else returns its parent URL.
		/// </summary>
		public static string getParentUrl(SideBarViewPart sidebar, ViewItem item)
		{
			if (((global::java.lang.Object)item is CustomListItemViewItem))
			{
				global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite = global::com.daltedor.sharepoint.sidebar.SiteHelper.createFavoriteFromUrl(sidebar.getOrCreateConfigurationFromContentNode(item.getContentNode()), item.getParentUrl(), null, null);
				return favorite.getFullUrl();
			}
			if (((global::java.lang.Object)item.getContentNode() is SearchNode) && ((global::com.daltedor.utils.IPropertiesBase)item.getContentNode()).isTrue("searchnode.IsContainer"))
			{
				return item.getFullUrl();
			}
			return item.getParentUrl();
		}

		public override void setEnabled(bool enabled)
		{
			int flag;
			if (enabled)
			{
				flag = 1;
			}
			else
			{
				flag = 0;
			}
			base.setEnabled(flag != 0);
		}

		/// <summary>
		/// Predicate over BaseViewItem used by isEnabled, true only for items whose type is
		/// ViewItemType.count.
		/// </summary>
		internal class ItemTypePredicate : global::java.lang.Object, global::com.daltedor.common.collections.Predicate
		{
			internal ItemTypePredicate()
			{
			}

			public virtual bool evaluate(object obj)
			{
				return this.evaluate((BaseViewItem)obj);
			}

			public virtual bool evaluate(BaseViewItem item)
			{
				if (item.getType() == global::com.daltedor.sharepoint.view.ViewItemType.count)
				{
					return true;
				}
				return false;
			}
		}
	}
}
