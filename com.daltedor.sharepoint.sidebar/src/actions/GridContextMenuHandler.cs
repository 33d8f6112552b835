/*
 * Builds the context-menu actions for the sidebar explorer's grid view. The handler is enabled
 * only when the viewer's content provider is not a BaseSingleColumnTreeProvider, which is the
 * exact opposite of SingleColumnContextMenuHandler, so for any explorer only one of the two
 * reports itself enabled. Each override returns the actions for one selection shape. No selection
 * gives a single new-item action. A single item gives seven item actions. Several view items give
 * compliance-label actions followed by thirteen bulk document actions. Several base items give
 * collapse-all and expand-all.
 */
using System.Runtime.CompilerServices;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.view;

using IKVM.Attributes;

using java.util;

namespace com.daltedor.sharepoint.sidebar.actions
{
	public class GridContextMenuHandler : ActionsManager.TableMenuHandler
	{
		/// <summary>
		/// Builds the label actions for a selection: empty when labelling is not enabled for these
		/// items, otherwise one entry built from the empty label followed by one per compliance label
		/// of the site.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 114, 66, 105, 136, 103, 111, 105, 126, 113, 54, 172 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ContextMenuAction[] provideSetLabelActions(SideBarViewPart sidebar, ViewItem[] items)
		{
			// When labelling is not enabled for the selection, an empty array is returned, so
			// handleMultiSelection adds no label entries to its fixed list.
			if (!com.daltedor.sharepoint.sidebar.@internal.actions.SetLabelOperation.isEnabled(items))
			{
				return new ContextMenuAction[0];
			}
			ArrayList arrayList = new ArrayList();
			// Only the first item's site is read, so the labels offered for the whole selection
			// are those of that one site.
			ILabel[] complianceLabels = items[0].getSite().GetComplianceLabels();
			// A site with no compliance labels gives no label actions at all, not even the empty-label
			// entry.
			if (JColl.hasElements(complianceLabels))
			{
				List list = arrayList;
				// The entry for SetLabelOperation.EmptyRetentionLabel is added before the site's
				// labels; a site with three labels therefore yields four actions, the empty one
				// first.
				list.add(new com.daltedor.sharepoint.sidebar.@internal.actions.SetLabelOperation(sidebar, com.daltedor.sharepoint.sidebar.@internal.actions.SetLabelOperation.EmptyRetentionLabel, items).createAction());
				ILabel[] array = complianceLabels;
				foreach (ILabel label in array)
				{
					arrayList.add(new com.daltedor.sharepoint.sidebar.@internal.actions.SetLabelOperation(sidebar, label, items).createAction());
				}
			}
			// Passing a zero-length typed array makes toArray return a ContextMenuAction[] sized
			// to the list, so an empty list gives an empty array.
			return (ContextMenuAction[])arrayList.toArray(new ContextMenuAction[0]);
		}

		[LineNumberTable(44)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GridContextMenuHandler()
		{
		}

		[LineNumberTable(48)]
		protected internal override bool isEnabled(SidebarSharepointExplorer exp)
		{
			// This is the same type test as in SingleColumnContextMenuHandler.isEnabled, negated,
			// so the two handlers split every explorer between them.
			return !((object)exp.getViewer().getContentProvider() is com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.BaseSingleColumnTreeProvider);
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 98, 115, 105, 112, 139, 155, 107, 112,
			139
		})]
		protected internal override ContextMenuAction[] handleSingleSelection(SideBarViewPart sidebar, ViewItem singleViewItem, ViewItem singleViewItem2)
		{
			// For anything that is not a DocumentItem this stays null, and that null is what
			// NewVersion and VersionHistoryAction receive.
			DocumentItem documentItem = (!(singleViewItem is DocumentItem)) ? null : ((DocumentItem)singleViewItem);
			// Seven actions are built for every single selection in a fixed order, whatever the
			// item type; each action is given the item and decides its own applicability.
			ContextMenuAction[] array = new ContextMenuAction[7];
			array[0] = new RenameOperation(sidebar, singleViewItem).createAction();
			array[1] = new com.daltedor.sharepoint.sidebar.@internal.actions.EditAction(sidebar, singleViewItem);
			// The new version is tied to the sidebar's current location, not to a location read
			// from the item itself.
			array[2] = new com.daltedor.sharepoint.sidebar.operations.DocumentUploadOperation.NewVersion(sidebar, sidebar.getCurrentLocation(), documentItem).createAction();
			array[3] = new com.daltedor.sharepoint.sidebar.@internal.actions.CustomLinkViewPropertiesAction(sidebar, singleViewItem);
			array[4] = new com.daltedor.sharepoint.sidebar.operations.ApproveRejectOperation(sidebar, singleViewItem).createAction();
			array[5] = new com.daltedor.sharepoint.sidebar.@internal.actions.VersionHistoryAction(sidebar, documentItem);
			array[6] = new com.daltedor.sharepoint.sidebar.@internal.actions.K2StartWorkflowAction(sidebar, singleViewItem);
			return (ContextMenuAction[])JColl.capture(array);
		}

		[LineNumberTable(new byte[] { 159, 124, 98, 9 })]
		protected internal override ContextMenuAction[] handleNoSelection(SideBarViewPart sidebar, ViewItem curLoc)
		{
			// The new-item action comes from the ResourceProvider instance for this sidebar, not
			// from the location passed in, which is unused here.
			return (ContextMenuAction[])JColl.capture(new ContextMenuAction[1]
			{
				com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance(sidebar).createNewItemAction(sidebar)
			});
		}

		[LineNumberTable(new byte[] { 159, 123, 130, 105, 107 })]
		protected internal override ContextMenuAction[] handleMultiSelection(SideBarViewPart sidebar, BaseViewItem[] currentItems, BaseViewItem[] currentExpandedItems2)
		{
			// For selections of base items, only collapse-all and expand-all are offered; the
			// second array parameter is not read.
			return (ContextMenuAction[])JColl.capture(new com.daltedor.sharepoint.sidebar.@internal.actions.ExpandCollapseAllAction[2]
			{
				new CollapseAllAction(sidebar, currentItems),
				new ExpandAllAction(sidebar, currentItems)
			});
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 98, 168, 146, 107, 107, 107, 139, 107,
			107, 139, 123, 115, 114, 145, 145, 238, 45
		})]
		protected internal override ContextMenuAction[] handleMultiSelection(SideBarViewPart sidebar, ViewItem[] currentViewItems)
		{
			// The current location is read once and shared by the check-in, check-out and
			// discard-checkout operations below.
			ViewItem currentLocation = sidebar.getCurrentLocation();
			ContextMenuAction[] array = provideSetLabelActions(sidebar, currentViewItems);
			// The label actions are passed to JColl.addAll ahead of the thirteen fixed actions;
			// when labelling is disabled they contribute nothing.
			return (ContextMenuAction[])JColl.addAll(array, new ContextMenuAction[13]
			{
				new CutDocumentsAction(sidebar, currentViewItems),
				new com.daltedor.sharepoint.sidebar.@internal.actions.CopyDocumentsAction(sidebar, currentViewItems),
				new com.daltedor.sharepoint.sidebar.@internal.actions.CopyLinkWithDocumentIdAction(sidebar, currentViewItems),
				new com.daltedor.sharepoint.sidebar.@internal.actions.DeleteAction(sidebar, currentViewItems),
				new com.daltedor.sharepoint.sidebar.operations.OpenItemFullPropertiesOperation.ViewPropertiesAction(sidebar, currentViewItems),
				new EditPropertiesAction.ForDocsAndFolders(sidebar, currentViewItems),
				new EditPropertiesAction.ForCustomItem(sidebar, currentViewItems),
				new com.daltedor.sharepoint.sidebar.operations.CheckInOperation(sidebar, currentLocation, currentViewItems, com.daltedor.sharepoint.sidebar.operations.CheckInOperation.CheckinDialogBehavior.gnv).createAction(),
				new com.daltedor.sharepoint.sidebar.operations.CheckOutOperation(sidebar, currentLocation, currentViewItems, true).createAction(),
				new com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation(sidebar, currentLocation, currentViewItems).createAction(),
				new com.daltedor.sharepoint.sidebar.operations.PublishToMajorOperation(sidebar, currentViewItems).createAction(),
				new com.daltedor.sharepoint.sidebar.operations.DeclareVirtualRecordOperation(sidebar, currentViewItems).createAction(),
				new com.daltedor.sharepoint.sidebar.operations.AttachDocumentOperation(sidebar, currentViewItems).createAction()
			});
		}
	}
}
