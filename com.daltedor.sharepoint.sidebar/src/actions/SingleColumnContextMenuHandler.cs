/*
 * Builds the context-menu actions for the sidebar explorer's single-column tree view, which holds
 * sites, favorites and teams. The handler is enabled exactly when the content provider is a
 * BaseSingleColumnTreeProvider, the opposite of GridContextMenuHandler. A single base item gets
 * the recent-locations item-count actions followed by fourteen site and favorite actions. A single
 * view item gets only a navigate-and-select action. A multiple selection gets six bulk actions.
 * Each action receives the item or items and decides for itself whether it applies.
 */
using System.Runtime.CompilerServices;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.view;

using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.actions
{
	public class SingleColumnContextMenuHandler : ActionsManager.TableMenuHandler
	{
        [LineNumberTable(28)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleColumnContextMenuHandler()
        {
        }

        [LineNumberTable(32)]
        protected internal override bool isEnabled(SidebarSharepointExplorer exp)
        {
            return exp.getViewer().getContentProvider() is com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.BaseSingleColumnTreeProvider;
        }

		[LineNumberTable(new byte[]
		{
			159, 133, 130, 113, 107, 107, 107, 144, 121, 107,
			107, 121, 108, 108, 108, 108, 140, 233, 47
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ContextMenuAction[] handleSingleSelection(SideBarViewPart sidebar, BaseViewItem singleItem, BaseViewItem singleItem2)
		{
			// The item-count actions come from RecentLocationsViewItem and are passed to
			// JColl.addAll ahead of the fixed fourteen.
			ContextMenuAction[] array = RecentLocationsViewItem.provideSetItemsCount(sidebar, singleItem);
			ContextMenuAction[] array2 = new ContextMenuAction[14];
			array2[0] = new SortSitesAscendingAction(sidebar, singleItem);
			array2[1] = new SortSitesDescendingAction(sidebar, singleItem);
			array2[2] = new RefreshItemAction(sidebar, singleItem);
			array2[3] = new OpenFavoriteParentOperation(sidebar, singleItem).createAction();
			// AddNewSite and EditSite take arrays, so the single item is wrapped in a one-element
			// array; the other actions take the item directly.
			array2[4] = new com.daltedor.sharepoint.sidebar.@internal.actions.SiteItemsActions.AddNewSite(sidebar, new BaseViewItem[1]
			{
				singleItem
			});
			array2[5] = new AddSiteCollectionsAction(sidebar, singleItem);
			// This is the Teams variant of the add-site-collections action, placed directly after
			// the plain one.
			array2[6] = new AddSiteCollectionsAction.Teams(sidebar, singleItem);
			array2[7] = new com.daltedor.sharepoint.sidebar.@internal.actions.SiteItemsActions.EditSite(sidebar, new BaseViewItem[1]
			{
				singleItem
			});
			array2[8] = new NewFavoriteFolderAction(sidebar, singleItem);
			array2[9] = new EditFavoriteAction(sidebar, singleItem);
			array2[10] = new EditFavoriteFolderAction(sidebar, singleItem);
			array2[11] = new FavoriteRunOutlookDropFolderNow(sidebar, singleItem);
			array2[12] = new OrganizeFavoritesFolderAction(sidebar, singleItem);
			array2[13] = new OpenInSharePointTeamChannelAction(sidebar, singleItem);
			return (ContextMenuAction[])JColl.addAll(array, array2);
		}

		[LineNumberTable(new byte[] { 159, 126, 66, 9 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ContextMenuAction[] handleSingleSelection(SideBarViewPart sidebar, ViewItem singleViewItem, ViewItem singleViewItem2)
		{
			ContextMenuAction[] array = new ContextMenuAction[1];
			// The item is converted with asArray because NavigateAndSelectOperation takes an
			// array; the second item parameter is unused.
			array[0] = new com.daltedor.sharepoint.sidebar.operations.navigation.NavigateAndSelectOperation(sidebar, singleViewItem.asArray()).createAction();
			return (ContextMenuAction[])JColl.capture(array);
		}

		[LineNumberTable(new byte[] { 159, 125, 66, 105, 107, 107, 107, 107, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ContextMenuAction[] handleMultiSelection(SideBarViewPart sidebar, BaseViewItem[] currentItems, BaseViewItem[] currentItems2)
		{
			// The array is built as SidebarItemsAction[6] and held as ContextMenuAction[] through
			// array covariance. The RemoveFavoriteTeamsAction in it stays disabled unless every
			// selected item is a team that is not hidden.
			ContextMenuAction[] array = new com.daltedor.sharepoint.sidebar.@internal.actions.SidebarItemsAction[6]
			{
				new com.daltedor.sharepoint.sidebar.@internal.actions.SiteItemsActions.DeleteSites(sidebar, currentItems),
				new CollapseAction(sidebar, currentItems),
				new ExpandAction(sidebar, currentItems),
				new MoveFavoriteAction(sidebar, currentItems),
				new RemoveFavoriteTeamsAction(sidebar, currentItems),
				new DeleteFavoritesAction(sidebar, currentItems)
			};
			return (ContextMenuAction[])JColl.capture(array);
		}
	}
}
