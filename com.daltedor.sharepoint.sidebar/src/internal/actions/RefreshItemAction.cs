/*
 * Refreshes one sidebar item from its context menu. The item is first flagged for refresh in the
 * content provider, then, for the all-sites or all-favorites root, a forced social-server sync of
 * everything runs, and finally the viewer refreshes the item. The single item is wrapped in a
 * one-element array, so every method reads it at index 0.
 */
using System;
using ikvm.@internal;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using com.daltedor.common;
using org.eclipse.jface.action;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	[ActionInformationAttribute(new object[]
	{
		(byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "name", new object[]
		{
			(byte)101, 
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
			"RefreshItem"
		}, 
		"type", 
		new object[]
		{
			(byte)101, 
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
			"Read"
		}
	})]
	public class RefreshItemAction : DocumentsViewerAction.SingleColumnAction
	{
        #pragma warning disable 1591

		// Uses the refresh image and the MenuRefresh text, and passes the given item as the only
		// entry of the base action's item array.
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 126, 
			120
		})]
		public RefreshItemAction(SideBarViewPart sidebar, BaseViewItem item) : base(sidebar, SideBarMessages.MenuRefresh, "connect", new BaseViewItem[]
		{
			item
		})
		{
			this.setImageDescriptor(FabricImages.refresh.getDescriptor(ImgType.General));
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 118, 
			127, 0, 112, 119
		})]
		protected internal override void doRun()
		{
			// The flag is set before the viewer refresh below, so that refresh finds the item
			// already marked.
			this.getContentProvider().markForRefresh(this.getBaseViewItems()[0], true);
			// Only these two root items trigger the sync; any other item goes straight to the
			// viewer refresh.
			if (this.getBaseViewItems()[0] is AllSharePointSitesViewItem || this.getBaseViewItems()[0] is AllFavoritesRootItem)
			{
				SyncWithSocialServerOperation.SocialSyncManager.runSync(SyncWithSocialServerOperation.All, OperationBase.ExecuteMode.FORCE);
			}
			this._viewer.refresh(this.getBaseViewItems()[0], true);
		}

		[LineNumberTable(40)]
		protected internal override bool isEnabled(BaseViewItem[] items)
		{
			// The && means canRefresh is called on items[0] only after JColl.hasSingleElement has
			// returned true for the array.
			return JColl.hasSingleElement(items) && items[0].canRefresh();
		}

        #pragma warning restore 1591
	}
}
