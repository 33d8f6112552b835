/*
 * Opens the containing location of view items: it navigates to their parent and then reselects
 * them in the explorer. run first replaces each item with its underlying item where one exists. If
 * no navigation target is set, it derives one from the first item's parent node, and then the base
 * navigation runs. onUISuccess reselects the resolved items once navigation has succeeded.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	[ActionInformation("name", ActionInformation.ActionNames.__Enum.OpenContainingLocation, "type", ActionInformation.ActionType.__Enum.Read, "marketing", true)]
	public class NavigateAndSelectOperation : NavigateOperation, OperationMenuAction.ContextMenuOperation
	{
		private ViewItem[] _toSelect;

		/// <summary>
		/// items must hold at least one element, because items[0] supplies the configuration for
		/// the name; the navigation target is left to setParentItem during run.
		/// </summary>
		public NavigateAndSelectOperation(SideBarViewPart sidebar, ViewItem[] items) : base(sidebar, BaseNavigateOperation.getDefaultName(items[0].getConfiguration()))
		{
			this._toSelect = items;
		}

		public virtual ContextMenuAction createAction()
		{
			return new OperationMenuAction(this, "top", SideBarMessages.OpenContainingLocation).trackItem(this._toSelect);
		}

		/// <summary>
		/// Goes through the protected constructor with the parent view item built from items[0],
		/// then keeps items as the selection.
		/// </summary>
		public NavigateAndSelectOperation(SideBarViewPart sidebar, ContentNode parent, ViewItem[] items) : this(sidebar, NavigateAndSelectOperation.getViewItem(sidebar, parent, items))
		{
			this._toSelect = items;
		}

		private static ViewItem getViewItem(SideBarViewPart sidebar, ContentNode parent, ViewItem[] items)
		{
			// The parent is validated before items; both failures throw before any navigation.
			NavigationContent.testNavigationArgument(parent);
			if (JColl.isNullOrEmpty(items))
			{
				throw new IllegalArgumentException("Item argument is null or empty");
			}
			return items[0].createViewItem(parent);
		}

		protected internal NavigateAndSelectOperation(SideBarViewPart sidebar, ViewItem parent) : base(sidebar, parent)
		{
		}

		public virtual bool isEnabled()
		{
			// Search results, items without a parent and items carrying the
			// searchnode.NoContainingParent flag have no containing location to open.
			ViewItem viewItem = (ViewItem)JColl.getSingleElement(this._toSelect);
			if (viewItem != null && !(viewItem.getContentNode() is SearchNode) && viewItem.getParentItem() != null && JTextUtil.isFalse(viewItem, "searchnode.NoContainingParent"))
			{
				return true;
			}
			return false;
		}

		protected internal virtual void resolveItems()
		{
			// By default this is the same array, so resolved items are written into the array
			// given to the constructor.
			this._toSelect = this.getItems();
			for (int i = 0; i < this._toSelect.Length; i++)
			{
				ViewItem underlyingItem = this._toSelect[i].getUnderlyingItem(base.getMonitor());
				if (underlyingItem != null)
				{
					// An item without an underlying item is kept unchanged.
					this._toSelect[i] = underlyingItem;
				}
			}
		}

		protected internal virtual void setParentItem()
		{
			ViewItem item = base.getItem();
			// Only fills the target when none was given, using the first item's parent node.
			if (item == null && JColl.hasElements(this._toSelect))
			{
				base.setItem(NavigateAndSelectOperation.getViewItem(base._sidebar, this._toSelect[0].getParentNode(), this._toSelect));
			}
		}

		protected internal virtual ViewItem[] getItems()
		{
			return this._toSelect;
		}

		protected internal override void run()
		{
			base.getMonitor().beginTask(Messages.NavigateAndSelectResolvingItems, 1);
			this.resolveItems();
			this.setParentItem();
			base.run();
		}

		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			// Uses the resolved items, so the selection matches what the navigation displayed.
			base._sidebar.getSharepointExplorer().reselect(this._toSelect);
		}

		string OperationMenuAction.ContextMenuOperation.getName() => this.getName();

		bool OperationMenuAction.ContextMenuOperation.start() => this.start();
	}
}
