/*
 * Builds the sidebar's context-menu actions for each kind of selection. A single BaseViewItem gets
 * open, open-in-app and offline-location actions, and a single ViewItem gets paste, Outlook, sync,
 * share and related-items actions. A multiple selection gets copy-link and copy-address actions.
 * Each list passes through JColl.capture and is cast back to ContextMenuAction[] before it is
 * returned.
 */
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
namespace com.daltedor.sharepoint.sidebar.actions
{
	public class CommonSidebarContextMenuHandler : ActionsManager.TableMenuHandler
	{
		public CommonSidebarContextMenuHandler()
		{
		}

		protected internal override ContextMenuAction[] handleSingleSelection(SideBarViewPart sidebar, BaseViewItem singleItem, BaseViewItem singleItem2)
		{
			// Only OpenItemAction receives the first item; the other two actions receive the
			// second item.
			return (ContextMenuAction[])JColl.capture(new ContextMenuAction[]
			{
				new OpenItemAction(sidebar, singleItem),
				new OpenInAppAction(sidebar, singleItem2),
				new OpenOfflineLocationAction(sidebar, singleItem2).createAction()
			});
		}

		protected internal override ContextMenuAction[] handleSingleSelection(SideBarViewPart sidebar, ViewItem singleViewItem, ViewItem singleViewItem2)
		{
			// Paste, Outlook and offline sync use the second item, while share and related items
			// use the first.
			return (ContextMenuAction[])JColl.capture(new ContextMenuAction[]
			{
				new PasteDocumentsAction(sidebar, singleViewItem2),
				new ConnectToOutlookAction(sidebar, singleViewItem2),
				new OfflineSyncOperation(sidebar, singleViewItem2).createAction(),
				new ShareToTeamsOperation(sidebar, singleViewItem).createAction(),
				new ShowRelatedItemsOperation(sidebar, singleViewItem).createAction()
			});
		}

		protected internal override ContextMenuAction[] handleMultiSelection(SideBarViewPart sidebar, BaseViewItem[] currentItems, BaseViewItem[] currentExpandedItems2)
		{
			// Built as BaseCopyAction[], then cast to ContextMenuAction[]; both actions receive
			// only the expanded items, and currentItems is unused.
			return (ContextMenuAction[])JColl.capture(new BaseCopyAction[]
			{
				new CopyLinkAction(sidebar, currentExpandedItems2),
				new CopyAddressAction(sidebar, true, currentExpandedItems2)
			});
		}
	}
}
