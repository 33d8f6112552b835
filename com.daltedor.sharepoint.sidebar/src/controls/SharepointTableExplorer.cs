/*
 * Wraps an SWT tree, driven by a JFace documents viewer, as a table explorer over a sidebar model.
 * It reports and sets the selection, manages column filters and the sort column, and builds the
 * viewer with its label provider, sorter and event handler. Selections are passed around as tree
 * paths paired with the model's current navigation content, and items are mapped to paths through
 * the items provider. Filter edits are gathered into one list and applied during a single redraw.
 * Sort state is kept both on each column's data object and on the tree's sort column and header
 * image.
 */
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using java.lang;
using java.util;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{

	using JUIUtil = com.daltedor.common.JUIUtil;
	using FabricImages = com.daltedor.common.FabricImages;
	using JColl = com.daltedor.common.collections.JColl;
	using ExtensionPointInstantiator = com.daltedor.common.ExtensionPointInstantiator;
	using JTextUtil = com.daltedor.common.JTextUtil;

	public partial class SharepointTableExplorer : SharepointExplorer, SidebarModelChangedListener
	{
		public override ViewItem[] getSelectedItems()
		{
			// Converts the set from getSelectedItemsAsSet into a typed array, so an empty
			// selection gives a zero-length array.
			return (ViewItem[]) getSelectedItemsAsSet().toArray(new ViewItem[0]);
		}

		public virtual BaseViewItem[] getSelectedBaseItems(bool expandGroupds)
		{
			// When expanding, a non-empty ViewItem selection wins; otherwise the raw viewer
			// selection is filtered through PredInstOfBaseViewItem.
			if (expandGroupds)
			{
				ViewItem[] viewItems = getSelectedItems();
				if (JColl.hasElements(viewItems))
				{
					return viewItems;
				}
			}
			return (BaseViewItem[]) JColl.collect(_sidebarDocumentsViewer == null ? null : ((IStructuredSelection) _sidebarDocumentsViewer.getSelection()).toArray(), new BaseViewItem.PredInstOfBaseViewItem()).toArray(new BaseViewItem[0]);
		}

		public virtual DocumentsViewer getViewer()
		{
			return _sidebarDocumentsViewer;
		}

		public override BaseViewItem[] getSelectedBaseItems()
		{
			return getSelectedBaseItems(true);
		}

		public virtual void select(BaseViewItem[] items, bool setFocus)
		{
			// Items with no tree path are dropped before the paths are paired with the current
			// navigation content.
			TableExplorerSelection selection = new TableExplorerSelection(getViewItemPaths(items), getNavigationContent());
			select(selection, setFocus);
		}

		public SharepointTableExplorer(Composite parent, SidebarModel model, bool initCtrl) : base(parent)
		{
			// The flags start cleared and the status message empty before this explorer registers
			// as a model listener.
			_hierarchicalView = false;
			_awarenessState = false;
			_statusMsg = "";
			_model = model;
			_model.addListener(this);
			this.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));
			// A single column with zero margins lets the tree fill the explorer edge to edge.
			GridLayout gridLayoutC = new GridLayout(1, true);
			gridLayoutC.marginWidth = 0;
			gridLayoutC.marginHeight = 0;
			gridLayoutC.marginTop = 0;
			gridLayoutC.marginBottom = 0;
			setLayout(gridLayoutC);
			// When initCtrl is false the controls are not built here, so the caller must call
			// createControl before using methods that touch the tree.
			if (initCtrl)
			{
				createControl(this);
			}
		}

		public virtual bool focusControl(bool force)
		{
			return JUIUtil.forceFocus(getControl(), force);
		}

		protected internal override Control getControl()
		{
			return getTree();
		}

		protected internal virtual SidebarModel getModel()
		{
			return _model;
		}

		protected internal virtual TableVisibleColumn getColumn(TreeColumn tCol)
		{
			// Each tree column carries its TableVisibleColumn as widget data, and a null column
			// gives null.
			return tCol == null ? null : (TableVisibleColumn) tCol.getData();
		}

		public Tree getTree()
		{
			return _documentsCtrl;
		}

		protected internal virtual void changeViewerFilter(ViewerFilter addFilter, ViewerFilter removeFilter, TreeColumn tc)
		{
			java.util.List filters = JColl.collect(getViewer().getFilters());

			// All three arguments null, as clearFilters passes, removes every filter.
			if (addFilter == null && removeFilter == null && tc == null)
			{
				filters.clear();
			}

			if (removeFilter != null)
			{
				filters.remove(removeFilter);
			}

			if (addFilter != null)
			{
				filters.add(addFilter);
			}

			// With no filters left, the root container found under the empty key has its visible
			// size reset.
			if (JColl.isNullOrEmpty(filters))
			{
				ContainerViewItem root = (ContainerViewItem) getViewer().getItemByKey(new string[0]);
				if (root != null)
				{
					root.resetVisibleSize();
				}
			}

			// The edited list is applied inside one tree redraw. A non-null tc with both filters
			// null leaves the list unchanged but still reapplies it.
			JUIUtil.singleRedraw(getTree(), new ApplyFiltersOnRedraw(this, filters));
		}

		private FieldDefinition getFieldDefinition(TreeColumn tc)
		{
			TableVisibleColumn tableColumn = getColumn(tc);
			return tableColumn == null ? null : tableColumn.getFieldDefinition();
		}

		private ViewerFilter getViewerFilterForColumn(TreeColumn column)
		{
			TableVisibleColumn fldColumn = getColumn(column);
			if (fldColumn != null)
			{
				ViewerFilter[] filters = getViewer().getFilters();
				foreach (ViewerFilter filter in filters)
				{
					// A filter belongs to the column when it is a ColumnViewerFilter whose column
					// equals the column's TableVisibleColumn; the first match is returned.
					if (filter is ColumnViewerFilter && ((ColumnViewerFilter)filter).getColumn() != null && ((ColumnViewerFilter)filter).getColumn().equals(fldColumn))
					{
						return filter;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Get the filter-able columns
		/// </summary>
		/// <returns> list of filter-able columns for this viewer </returns>
		protected internal virtual java.util.List getFilterableColumns()
		{
			return JColl.collect(_documentsCtrl.getColumns(), new FilterableColumnPredicate(this));
		}

		/// <summary>
		/// Get the columns on which the filter is working currently.
		/// </summary>
		/// <returns> the columns on which the filter is working currently. </returns>
		protected internal virtual java.util.List getFilteredColumns()
		{
			// Keeps the filterable columns that FilteredColumnPredicate accepts.
			return JColl.collect(getFilterableColumns(), new FilteredColumnPredicate(this));
		}

		/// <summary>
		/// Check if the given column is the sorted by column.
		/// </summary>
		/// <param name="tc"> the column to check. </param>
		/// <returns> <code>true</code> if the column is the sorted by column. </returns>
		protected internal virtual bool isSortColumn(TreeColumn tc)
		{
			// Compares by reference, so a null argument matches when no column is sorted.
			return _documentsCtrl.getSortColumn() == tc;
		}

		private static int getOppositeSortDirection(int existingSortDirection)
		{
			// Any value other than SWT.UP, including 0 for unsorted, maps to SWT.UP.
			return existingSortDirection == SWT.UP ? SWT.DOWN : SWT.UP;
		}


		protected internal virtual NavigationContent getNavigationContent()
		{
			return getModel().getNavigationContent();
		}

		/// <summary>
		/// Sorts items in this table explorer
		/// </summary>
		/// <param name="col"> column header to sort by </param>
		public virtual void sortColumn(TreeColumn col, int direction)
		{
			// Sorting is skipped unless the column is sortable and the navigation content reports
			// IsSortableLocation as true.
			if (col != null && isSortableColumn(col) && _model.getNavigationContent().isTrue("IsSortableLocation"))
			{
				TableVisibleColumn visibleColumn = getColumn(col);
				// The direction is stored on the column model and listeners are notified before
				// the header is updated. The header update happens only if the column is still not
				// disposed.
				visibleColumn.setSortDirection(direction);
				fireColumnSelected(visibleColumn);

				if (JUIUtil.notDisposed(col))
				{
					setSortColumn(col, direction);
				}
			}
		}

		protected internal virtual bool isFilteredColumn(TreeColumn tc)
		{
			return getViewerFilterForColumn(tc) != null;
		}

		/// <summary>
		/// Check if the sort function is available on this column.
		/// </summary>
		/// <param name="tc"> the column to check </param>
		protected internal virtual bool isSortableColumn(TreeColumn tc)
		{
			FieldDefinition fieldDefinition = getFieldDefinition(tc);
			// A column with no field definition counts as sortable.
			return fieldDefinition == null || fieldDefinition.isSortable();
		}

		/// <summary>
		/// Sets the tree sort direction and sort column display
		/// </summary>
		private void setSortColumn(TreeColumn sortColumn, int direction)
		{
			if (_documentsCtrl == null || _documentsCtrl.isDisposed())
			{
				return;
			}

			TreeColumn oldSortCol = _documentsCtrl.getSortColumn();

			// The direction is reset to 0 and not set again here, so the tree draws no native
			// arrow. The direction shows only as the SORT_UP or SORT_DOWN image.
			_documentsCtrl.setSortDirection(0);
			_documentsCtrl.setSortColumn(null);

			if (sortColumn != null)
			{
				// Any direction other than SWT.UP shows the down image.
				sortColumn.setImage((direction == SWT.UP) ? FabricImages.SORT_UP.getImage() : FabricImages.SORT_DOWN.getImage());
			}

			// The previous sort column gets back the filter image if it is filtered, otherwise the
			// image stored under ImageKey, and its model direction is reset to 0.
			if (oldSortCol != null && oldSortCol != sortColumn)
			{
				Image defaultColumnImage = isFilteredColumn(oldSortCol) ? FabricImages.FILTER_COL.getImage() : (Image) oldSortCol.getData(ImageKey);
				oldSortCol.setImage(defaultColumnImage);

				getColumn(oldSortCol).setSortDirection(0);

			}

			// Passing null leaves the tree with no sort column.
			_documentsCtrl.setSortColumn(sortColumn);
		}


		protected internal virtual TreeColumn getColumn(string fieldName)
		{
			TreeColumn[] columns = _documentsCtrl.getColumns();
			for (int i = 0; i < columns.Length; i++)
			{
				TableVisibleColumn col = (TableVisibleColumn) columns[i].getData();
				if (col == null)
				{
					continue;
				}
				// Field names match ignoring case, but display names must match exactly. Columns
				// without data are skipped, and the first match wins.
				if (java.lang.String.instancehelper_equalsIgnoreCase(fieldName, col.getFieldName()) || java.lang.String.instancehelper_equals(fieldName, col.getName()))
				{
					return columns[i];
				}
			}

			return null;
		}

		public virtual java.util.List getViewItemPaths(BaseViewItem[] viewItems)
		{
			// Items for which the provider has no path are left out, so the list can be shorter
			// than the input.
			java.util.List paths = new ArrayList(viewItems.Length);
			foreach (BaseViewItem viewItem in viewItems)
			{
				TreePath path = _itemsProvider.getPath(viewItem);
				if (path != null)
				{
					paths.add(path);
				}
			}

			return paths;
		}

		public virtual void select(ISelection selectionP, bool setFocus)
		{
			ISelection selection;
			// Selections that are already IDocumentsSelection are passed through. Any other
			// selection is cast to ITreeSelection and wrapped with the current navigation content.
			if (selectionP is IDocumentsSelection)
			{
				selection = (ITreeSelection) selectionP;
			}
			else
			{
				selection = new TableExplorerSelection((ITreeSelection) selectionP, getNavigationContent());
			}

			// The true argument asks the viewer to reveal the new selection.
			_sidebarDocumentsViewer.setSelection(selection, true);

			showFocus(setFocus);
		}

		private void showFocus(bool setFocus)
		{
			// Scrolls the selection into view before optionally taking keyboard focus.
			showSelection();
			if (setFocus)
			{
				_documentsCtrl.setFocus();
			}
		}

		public virtual void showSelection()
		{
			_documentsCtrl.showSelection();
		}

		public virtual void clearFilters()
		{
			changeViewerFilter(null, null, null);
		}

		public virtual void addFilter(ViewerFilter filter, TreeColumn tc)
		{
			changeViewerFilter(filter, null, tc);
		}

		public virtual java.util.List getViewItemPaths(Collection viewItems)
		{
			// Same as the array overload, but over a Collection whose elements are each cast to
			// BaseViewItem.
			java.util.List paths = new ArrayList(viewItems.size());
			for (Iterator it = viewItems.iterator(); it.hasNext();)
			{
				BaseViewItem viewItem = (BaseViewItem) it.next();
				TreePath path = _itemsProvider.getPath(viewItem);
				if (path != null)
				{
					paths.add(path);
				}
			}

			return paths;
		}

		public virtual ISelection getSelection()
		{
			// Returns null before the viewer exists; otherwise it wraps the viewer's tree
			// selection with the navigation content.
			return _sidebarDocumentsViewer == null ? null : new TableExplorerSelection((ITreeSelection)_sidebarDocumentsViewer.getSelection(), getNavigationContent());
		}

		public override Set getSelectedItemsAsSet()
		{
			IDocumentsSelection selection = (IDocumentsSelection) getSelection();
			// When there is no viewer, this returns a new empty set rather than null.
			return selection == null ? new HashSet() : selection.getViewItems();
		}

		protected internal virtual object[] getPathKeys(ISelection sel)
		{
			Log.finest("getPathKey: " + sel);
			// Only tree selections carry paths, so any other selection kind gives null.
			if (sel is ITreeSelection)
			{
				return getPathKeys(((ITreeSelection)sel).getPaths());
			}
			return null;
		}


		public virtual java.util.List getViewItemsByNameOrAccessUrlOrUrl(string[] itemNames, string[] optIItemAccessUrl, string[] optIItemUrl)
		{
			ViewItemsList viewItems = getNavigationContent().getViewItems();
			java.util.List resultItems = new ArrayList();

			// The three arrays are read by the same index, so a non-null optional array must be at
			// least as long as itemNames.
			for (int i = 0; i < itemNames.Length; i++)
			{
				string itemName = itemNames[i];
				ViewItem viewItem = null;
				// Each index is tried by url, then access url, then name. For example, an unknown
				// url with a matching access url yields that item without checking the name.
				// Indexes that match nothing are skipped.
				if (optIItemUrl != null)
				{
					viewItem = viewItems.getViewItemByUrl(optIItemUrl[i]);
				}
				if (viewItem == null && optIItemAccessUrl != null)
				{
					viewItem = viewItems.getViewItemByAccessUrl(optIItemAccessUrl[i]);
				}
				if (viewItem == null)
				{
					viewItem = viewItems.getViewItemByName(itemName);
				}

				if (viewItem != null)
				{
					resultItems.add(viewItem);
				}
			}

			return resultItems;
		}

		private void createDocumentsViewer()
		{
			// The viewer is stored on itself under TableExplorerKey. initItemsProvider runs before
			// the sorter choice below, which depends on _itemsProvider.
			_sidebarDocumentsViewer = new DocumentsViewer_1(this, _documentsCtrl);
			_sidebarDocumentsViewer.setData(TableExplorerKey, this);
			_sidebarDocumentsViewer.setUseHashlookup(true);
			initItemsProvider();
			createViewerColumns();
			_sidebarDocumentsViewer.setLabelProvider(ExtensionsHelper.getSidebarPluginsChain().createLabelProvider(_model, _hierarchicalView, _sidebarDocumentsViewer));
			// In the hierarchical view, when Type is the first visible column, the native tree
			// indent is set to 15 pixels through TVM_SETINDENT.
			if (_hierarchicalView && isFirstVisibleColumn("Type"))
			{
				OS.SendMessage(_documentsCtrl.handle, OS.TVM_SETINDENT, 15, 0);
			}

			// The handler is a proxy over the instances registered for SidebarTableEventsHandler.
			// It is initialized with the model and viewer and then told the table is about to
			// render.
			_tableEventsHandler = (SidebarTableEventsHandler) ExtensionPointInstantiator.createProxyForInstancesOf(typeof(SidebarTableEventsHandler), Log);
			_tableEventsHandler.onInit(getModel(), _hierarchicalView, _sidebarDocumentsViewer);

			if (_tableEventsHandler != null)
			{
				_tableEventsHandler.onBeforeTableRendered();
			}

			// The initial sort column comes from the navigation content's order-by fields.
			setSortColumn(_model.getNavigationContent().getOrderByFlds());
			bool compareItemTypes = _model.getNavigationContent().getCompareItemTypes();
			if (_model.getNavigationContent().getCurrentLibraryView() != null && _model.getNavigationContent().getCurrentLocation() != null)
			{
				Log.fine(JTextUtil.format("In url: {0}, view: {1},  supports ignore compare type: {2}", new object[] { _model.getNavigationContent().getCurrentLocation().getAccessUrl(), _model.getNavigationContent().getCurrentLibraryView().getDisplayName(), Boolean.valueOf(compareItemTypes) }));
			}

			// Single-column tree providers get the site sorter; every other provider gets a sorter
			// built with compareItemTypes.
			if (!(_itemsProvider is SidebarTableContentProvider.BaseSingleColumnTreeProvider))
			{
				_sidebarDocumentsViewer.setSorter(getSorter(compareItemTypes));
			}
			else
			{
				_sidebarDocumentsViewer.setSorter(getSiteSorter(this));
			}
			if (_afterNav)
			{
				// After navigation, follow-up work is posted to the UI thread so it runs after
				// this setup returns.
				JUIUtil.asyncExec(new AnonymousDisplayRunnable(this));
			}

			_sidebarDocumentsViewer.addTreeListener(new TreeViewerListener(this));
		}

		private void addTooltips()
		{
			// The table tooltip is built on an adapter that wraps the tree.
			_ttAdapter = new TreeTooltipAdapter(this, _documentsCtrl);
			_tableTooltip = new TableTooltip_1(this, _ttAdapter);
		}

		private void registerMouseListener()
		{
			bool emulateDoubleClick = NavigationConfiguration.EmulateDoubleClick.isTrue();
			// One listener receives both double-click and mouse-down events and is given the
			// EmulateDoubleClick setting.
			Listener doubleClickListener = new MouseListener2(this, emulateDoubleClick);

			_documentsCtrl.addListener(SWT.MouseDoubleClick, doubleClickListener);
			_documentsCtrl.addListener(SWT.MouseDown, doubleClickListener);

			// EraseItem events go to a separate listener.
			_documentsCtrl.addListener(SWT.EraseItem, new MouseListener1(this));
		}
	}

}
