using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.model;
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// The documents table of a sidebar window; it knows the sidebar it belongs to, and is its
	/// selection provider across the tables it builds.
	/// </summary>
	public class SidebarSharepointExplorer : com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer, ISelectionProvider, ISelectionChangedListener
	{
		private readonly SideBarViewPart _owner;

		// The menu of the column header last right-clicked.
		private readonly MenuManager _columnMenu = new MenuManager("#ColumnMenu");
		private TreeColumn _menuColumn;
		private SideBarDragSource _dragListener;

		public SidebarSharepointExplorer(Composite parent, SidebarModel model, SideBarViewPart owner)
			: base(parent, model, false)
		{
			_owner = owner;
			_columnMenu.setRemoveAllWhenShown(true);
			_columnMenu.addMenuListener(new ColumnMenuListener(this));
			createControl(this);
		}

		/// <summary>
		/// Each table the explorer builds (one per location) shows the column's menu on its header
		/// and the rows' menu elsewhere.
		/// </summary>
		protected internal override void createControl(Composite parent)
		{
			base.createControl(parent);
			getTree().addListener(SWT.MenuDetect, new HeaderMenuDetectListener(this, getTree().getMenu()));
		}

		/// <summary>
		/// Each table the explorer builds tells the explorer's selection listeners of its
		/// selection, takes drops (attachments on a list's items, uploads elsewhere) and drags out
		/// its selected items.
		/// </summary>
		protected internal override void createControlAndViewer(Composite parent)
		{
			base.createControlAndViewer(parent);
			getViewer().addSelectionChangedListener(this);
			Tree tree = getTree();
			com.daltedor.common.dnd.DropTarget target = new com.daltedor.common.dnd.DropTarget(tree, DND.DROP_MOVE | DND.DROP_COPY | DND.DROP_DEFAULT);
			target.setTransfer((Transfer[])JColl.addAll(extensions.ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().getDropFormats(), new Transfer[] { _owner.getInternalFileTransfer() }));
			com.daltedor.sharepoint.view.ViewItem location = getNavigationContent().getCurrentLocation();
			target.addDropListener(location != null && location.getLibrary() is CustomList ? (BaseDropListener)new CustomListDropListener(_owner, getModel()) : new SideBarDropListener(_owner, getModel()));
			com.daltedor.common.dnd.DragSource source = new com.daltedor.common.dnd.DragSource(tree, DND.DROP_MOVE | DND.DROP_COPY);
			source.setTransfer(new Transfer[] { com.daltedor.common.win32.FileDescriptorTransfer.getInstance(), HTMLTransfer.getInstance(), TextTransfer.getInstance(), _owner.getInternalFileTransfer() });
			_dragListener = new SideBarDragSource(_owner, source);
			source.addDragListener(_dragListener);
		}

		/// <summary>
		/// The header's menu for the column: sort, filter, save as a list view and visible
		/// columns, in their groups.
		/// </summary>
		protected internal override Menu createHeaderMenu(Tree ctrl, TreeColumn tc)
		{
			_menuColumn = tc;
			return _columnMenu.createContextMenu(ctrl);
		}

		/// <summary>
		/// After each render the window's status panel shows the location's view and items count,
		/// in place of the message a failed navigation left there.
		/// </summary>
		protected internal override void showItemsIndicator(INavigationData ctx)
		{
			_owner.getStatusPanel().showItemsIndicator(ctx, getViewer());
		}

		public virtual void selectionChanged(SelectionChangedEvent e)
		{
			fireSelectionEvent(e);
		}

		public virtual void setSelection(ISelection selection)
		{
			select(selection, false);
		}

		public virtual SideBarViewPart getOwner()
		{
			return _owner;
		}

		/// <summary>
		/// Whether the listing shows enterprise search results.
		/// </summary>
		public virtual bool containsEnterpiseSearchResults()
		{
			for (java.util.Iterator it = getNavigationContent().getViewItems().iterator(); it.hasNext();)
			{
				if (((com.daltedor.sharepoint.view.ViewItem)it.next()).isEnterpriseSearchResult())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Selects the current location's items with the given names.
		/// </summary>
		public virtual void select(string[] names)
		{
			select(names, null, null);
		}

		/// <summary>
		/// Selects the current location's items found by url, else access url, else name.
		/// </summary>
		public virtual void select(string[] names, string[] accessUrls, string[] urls)
		{
			java.util.List items = getViewItemsByNameOrAccessUrlOrUrl(names, accessUrls, urls);
			select((com.daltedor.sharepoint.view.BaseViewItem[])items.toArray(new com.daltedor.sharepoint.view.BaseViewItem[items.size()]), true);
		}

		/// <summary>
		/// Whether the row is one of the rows being dragged: a drag from the table takes the
		/// selected rows; a drop from elsewhere drags none.
		/// </summary>
		public virtual bool isDraggedItem(TreeItem item)
		{
			if (item == null || getTree() == null || _dragListener == null || !_dragListener.isDragging())
			{
				return false;
			}
			foreach (TreeItem selected in getTree().getSelection())
			{
				if (selected == item)
				{
					return true;
				}
			}
			return false;
		}

		internal class ColumnMenuListener : java.lang.Object, IMenuListener
		{
			private readonly SidebarSharepointExplorer _explorer;

			internal ColumnMenuListener(SidebarSharepointExplorer explorer)
			{
				_explorer = explorer;
			}

			public virtual void menuAboutToShow(IMenuManager manager)
			{
				foreach (ColumnMenuGroup group in ColumnMenuGroup.values())
				{
					manager.add(new Separator(group.toString()));
				}
				for (java.util.Iterator it = _explorer.createColumnMenuActions(_explorer._menuColumn).iterator(); it.hasNext();)
				{
					ContextMenuAction action = (ContextMenuAction)it.next();
					if (action != null)
					{
						manager.appendToGroup(action.getMenuGroup(), action);
					}
				}
			}
		}

		/// <summary>
		/// A right-click on the header shows the menu of the column under the pointer, anywhere
		/// else the rows' menu (the one the explorer gives its control).
		/// </summary>
		internal class HeaderMenuDetectListener : java.lang.Object, Listener
		{
			private readonly SidebarSharepointExplorer _explorer;
			private readonly Menu _rowsMenu;

			internal HeaderMenuDetectListener(SidebarSharepointExplorer explorer, Menu rowsMenu)
			{
				_explorer = explorer;
				_rowsMenu = rowsMenu;
			}

			public virtual void handleEvent(Event e)
			{
				Tree tree = _explorer.getTree();
				Point pt = tree.getDisplay().map(null, tree, new Point(e.x, e.y));
				Rectangle area = tree.getClientArea();
				Menu menu = null;
				if (pt.y >= area.y && pt.y < area.y + tree.getHeaderHeight())
				{
					int right = area.x;
					foreach (int index in tree.getColumnOrder())
					{
						TreeColumn column = tree.getColumn(index);
						right += column.getWidth();
						if (pt.x < right)
						{
							menu = _explorer.createHeaderMenu(tree, column);
							break;
						}
					}
				}
				tree.setMenu(menu ?? _rowsMenu);
			}
		}
	}
}
