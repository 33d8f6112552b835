/*
 * Provides two sidebar pieces: a breadcrumb action that either refreshes the sidebar's items or
 * navigates to its ViewItem, and a locked cool bar that hosts a ToolBarManager's tool bar inside
 * one drop-down cool item. The action reaches the sidebar through the crumbs model's owner and
 * starts the chosen operation when run. The cool bar's popup reads the tool bar's items, counts
 * how many are fully shown and turns items into menu entries. Call update after contributions
 * change so the tool bar and its cool item are resized to match.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.operations.navigation;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using java.util;
using List = java.util.List;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
    [ActionInformation(name = ActionInformation.ActionNames.__Enum.Navigate, type = ActionInformation.ActionType.__Enum.Read, attribute = ActionInformation.ActionAttribute.__Enum.Breadcrumbs, marketing = true)]
    public partial class ViewItemAction:TrackableAction
    {
		private bool _preferRefresh;

		private ViewItem _vi;

		internal SideBarBreadcrumbs.ViewItemsCrumbsModel _model;

		/// <summary>
		/// Casts the untyped model, so an argument that is not a ViewItemsCrumbsModel throws before
		/// the typed constructor runs.
		/// </summary>
		public ViewItemAction(object model, ViewItem viewItem, bool preferRefresh, string text)
			: this((SideBarBreadcrumbs.ViewItemsCrumbsModel)model, viewItem, preferRefresh, text)
		{
		}

		/// <summary>
		/// A null text falls back to the item's name, so viewItem must be non-null in that case.
		/// </summary>
		public ViewItemAction(SideBarBreadcrumbs.ViewItemsCrumbsModel model, ViewItem viewItem, bool preferRefresh, string text)
			: base(text ?? viewItem.getName())
		{
			_model = model;
			_vi = viewItem;
			_preferRefresh = preferRefresh;
		}

		public virtual ViewItem getViewItem()
		{
			return this._vi;
		}

		public virtual bool isOffice365Group()
		{
			return Office365GroupsHelper.isOffice365Group(this._vi);
		}

		protected internal override void trackedRun()
		{
			// preferRefresh chooses a full items refresh of the sidebar instead of navigating to
			// _vi. Both paths reach the sidebar through the model's owner.
			if (this._preferRefresh)
			{
				new RefreshOperation(SideBarBreadcrumbs.accessSidebar(SideBarBreadcrumbs.ViewItemsCrumbsModel.accessOwner(this._model)), RefreshLevel.ItemsFullRefresh).start();
			}
			else
			{
				new NavigateOperation(SideBarBreadcrumbs.accessSidebar(SideBarBreadcrumbs.ViewItemsCrumbsModel.accessOwner(this._model)), this._vi).start();
			}
		}

		public override string getToolTipText()
		{
			// A tooltip that was set explicitly wins; otherwise one is built from the item, with
			// query items offering to search their query text again.
			if (JTextUtil.IsNullOrEmpty(base.getToolTipText()))
			{
				ViewItem value = this._vi;
				if (value is IQueryItem)
				{
					return JTextUtil.format(SideBarMessages.SearchAgainFor, new object[]
				{
					((IQueryItem)(object)value).getQueryText()
				});
				}
				// When BrandingProvider.eva.isFalse returns false, the bare name is used. Only
				// when it returns true is the name wrapped in the NavigateToLocation message.
				return (!BrandingProvider.eva.isFalse(new object[0])) ? this._vi.getName() : JTextUtil.format(SideBarMessages.NavigateToLocation, new object[]
			{
				this._vi.getName()
			});
			}
			return base.getToolTipText();
		}

		public override ImageDescriptor getImageDescriptor()
		{
			// Team locations are checked before group locations, so a library matching both gets
			// the team icon. Non-library items and other libraries use their general image.
			if (this._vi is LibraryItem)
			{
				if (Office365GroupsHelper.isOffice365TeamLocation(this._vi))
				{
					return FabricImages.__nb8c144abcbf48c8ba0cae0f5.getDescriptor();
				}
				if (Office365GroupsHelper.isOffice365GroupLocation(this._vi))
				{
					return FabricImages.__n283651fee8bd9cf43cbbb587.getDescriptor();
				}
			}
			return ImageDescriptor.createFromImage(this._vi.getImage(ImgType.General));
		}
    }

    public class SidebarCoolBar:DisposableBase, org.eclipse.ui.services.IDisposable
    {
		private ToolBar _toolBar;

		private ToolBarManager _manager;

		private CoolBar _coolBar;

		private CoolItem _coolDropDown;

		void org.eclipse.ui.services.IDisposable.dispose() => dispose();

		public SidebarCoolBar(Composite parent)
			: this(parent, false)
		{
		}

		public SidebarCoolBar(Composite parent, bool useToolTipText)
		{
			this._coolBar = new CoolBar(parent, SWT.FLAT);
			this._coolBar.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, true));
			this._coolDropDown = new CoolItem(this._coolBar, SWT.DROP_DOWN);
			// Locking keeps the user from moving the single cool item.
			this._coolBar.setLocked(true);
			this._manager = new ToolBarManager(8388672);
			this._toolBar = this._manager.createControl(this._coolBar);
			// The tool bar becomes the cool item's control, and selecting the drop-down arrow
			// notifies the popup registered below.
			this._coolDropDown.setControl(this._toolBar);
			this._toolBar.getAccessible().addAccessibleControlListener(new ToolBarAccessibleAdapter(this));
			CoolBarActionsPopup popup = new CoolBarActionsPopup(this, this._coolBar, useToolTipText);
			this._coolDropDown.addSelectionListener(popup);
			JUIUtil.ensureDisposed(this._coolDropDown, popup);
		}

		public virtual void setLayoutData(GridData layoutData)
		{
			this._coolBar.setLayoutData(layoutData);
		}

		public virtual CoolBar getCoolBar()
		{
			return this._coolBar;
		}

		public virtual ToolBar getToolBar()
		{
			return this._toolBar;
		}

		public virtual IToolBarManager getToolBarManager()
		{
			return this._manager;
		}

		protected internal override void disposeInternal()
		{
			// The null check and the cleared field let a second call pass without disposing the
			// manager twice.
			if (this._manager != null)
			{
				this._manager.dispose();
			}
			this._manager = null;
		}

		public virtual void update()
		{
			// Order matters: the manager rebuilds its items first, then the tool bar is sized to
			// its preferred size, and the cool item is sized from that result.
			this._manager.update(true);
			this._coolBar.update();
			Point point = this._toolBar.computeSize(SWT.DEFAULT, SWT.DEFAULT);
			this._toolBar.setSize(point);
			Point point2 = this._coolDropDown.computeSize(point.x, point.y);
			this._coolDropDown.setSize(point2);
		}

		internal class ToolBarAccessibleAdapter:AccessibleControlAdapter
		{
			internal SidebarCoolBar _owner;

			internal ToolBarAccessibleAdapter(SidebarCoolBar owner)
			{
				this._owner = owner;
			}
		}

		internal class CoolBarActionsPopup : ActionsPopup
		{
			internal SidebarCoolBar _owner;

			private bool _useToolTipText;

			internal CoolBarActionsPopup(SidebarCoolBar owner, Control control, bool useToolTipText)
				: base(control)
			{
				this._owner = owner;
				this._useToolTipText = useToolTipText;
			}

			protected internal override int getVisibleItemsCount()
			{
				// Both rectangles are moved into display coordinates because they belong to
				// different parents. Counting stops at the first item not wholly inside the cool
				// item. For example, with the cool item 100 wide at x 0 and tool items 40 wide at
				// 0, 40 and 80, the third spans 80–120. Its intersection is only 80–100, so 2 is
				// returned.
				Rectangle bounds = this._owner._coolDropDown.getBounds();
				Point point = this._owner._coolBar.toDisplay(new Point(bounds.x, bounds.y));
				bounds.x = point.x;
				bounds.y = point.y;
				ToolItem[] items = this._owner._toolBar.getItems();
				int num = 0;
				for (; num < items.Length; num++)
				{
					Rectangle rectangle = items[num].getBounds();
					point = this._owner._toolBar.toDisplay(new Point(rectangle.x, rectangle.y));
					rectangle.x = point.x;
					rectangle.y = point.y;
					Rectangle rectangle2 = bounds.intersection(rectangle);
					if (!rectangle2.equals(rectangle))
					{
						break;
					}
				}
				return num;
			}

			protected internal override void addAction(MenuManager menuManager, object obj)
			{
				// Each tool item carries its contribution as data. A Separator is added as is;
				// anything else must be an ActionContributionItem, or the cast throws.
				object data = ((ToolItem)obj).getData();
				if (data is Separator)
				{
					((ContributionManager)menuManager).@add((IContributionItem)(Separator)data);
				}
				else
				{
					ActionContributionItem actionContributionItem = (ActionContributionItem)data;
					IAction action = actionContributionItem.getAction();
					if (this._useToolTipText)
					{
						// This overwrites the action's own text, so the change stays on the action
						// after the menu closes.
						action.setText(action.getToolTipText());
					}
					((ContributionManager)menuManager).@add(action);
				}
			}

			protected internal override List getItems()
			{
				// Arrays.asList gives a fixed-size list over the current tool items array.
				return Arrays.asList((object[])this._owner._toolBar.getItems());
			}
		}
    }
}
