/*
 * Sidebar action that sets a descending order for the sites or teams list and refreshes the
 * viewer. The constructor reads the stored order for the selected item's type to choose its icon,
 * isEnabled limits it to one sites or teams item, and doRun writes order -1 to the explorer before
 * refreshing that item.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.configurations;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[]
	{
		(byte) 64,
		"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;",
		"name",
		new object[]
		{
			(byte) 101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"SortDescending"
		},
		"type",
		new object[]
		{
			(byte) 101,
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;",
			"Update"
		}
	})] public class SortSitesDescendingAction : DocumentsViewerAction.SingleColumnAction
	{
		[HideFromJava]
		static SortSitesDescendingAction()
		{
			DocumentsViewerAction.SingleColumnAction.fsx();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			126,
			137,
			99,
			110,
			110,
			110,
			108,
			101,
			152
		})]
		
		public SortSitesDescendingAction(SideBarViewPart sidebar, BaseViewItem item) : base(sidebar, SideBarMessages.SortDescending, "top", new BaseViewItem[]
		{
			item
		})
		{
			// The `is` test is false for null, so a null item skips the icon logic.
			if (item is BaseViewItem)
			{
				// Item types other than sites and teams keep 0, so the default icon stays.
				int sortOrder = 0;
				if (item.getType() == ViewItemType.SharePointSites)
				{
					sortOrder = ((BaseConfigurationElement) ViewConfiguration.SharePointSitesViewOrder).getInt();
				}
				else if (item.getType() == ViewItemType.Office365Teams)
				{
					sortOrder = ((BaseConfigurationElement) ViewConfiguration.TeamsViewOrder).getInt();
				}
				// doRun writes -1, so after a descending sort the stored order is negative and the
				// action shows the ascending image instead.
				if (sortOrder < 0)
				{
					setImageDescriptor(com.daltedor.common.FabricImages.ASCEND.getDescriptor(com.daltedor.common.ImgType.General));
				}
			}
		}

		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			134,
			127,
			0,
			131
		})]
		protected internal override bool isEnabled(BaseViewItem[] items)
		{
			// Example: a single SharePointSites item gives true, and two items give false whatever
			// their types.
			return items.Length == 1 && (items[0].getType() == ViewItemType.SharePointSites || items[0].getType() == ViewItemType.Office365Teams);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			144,
			70,
			191,
			15,
			114,
			131,
			210,
			119
		}), ThrowsAttribute(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void doRun()
		{
			if (this.currentItems[0] is BaseViewItem)
			{
				ViewItemType itemType = ((BaseViewItem) this.currentItems[0]).getType();
				if (itemType == ViewItemType.SharePointSites)
				{
					// -1 is the negative value that the constructor later reads back from the
					// configuration to swap the icon.
					this.sidebarPart.getSharepointExplorer().setSitesOrder(-1);
				}
				else if (itemType == ViewItemType.Office365Teams)
				{
					this.sidebarPart.getSharepointExplorer().setTeamsOrder(-1);
				}
			}
			((ColumnViewer) this._viewer).refresh(this.currentItems[0], true);
		}
	}
}
