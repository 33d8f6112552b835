/*
 * Builds and maintains the tree-based table of a sidebar explorer. It picks a content provider for
 * the current navigation context and creates one tree column per visible model column, plus a
 * hidden zero-width leading column when the view is flat. It also sets column widths, sort
 * indicators and rating painting. Column index arithmetic in several methods depends on
 * _hierarchicalView, which initItemsProvider sets, so it has to run before columns are created or
 * measured. Item-level updates go through remove, add and refresh, which act only while the
 * provider is a library provider; full rebuilds are wrapped in a single redraw of the parent.
 */
using java.lang;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using BrowseUpItem = com.daltedor.sharepoint.view.BrowseUpItem;

namespace com.daltedor.sharepoint.sidebar.controls
{
	public partial class SharepointTableExplorer : com.daltedor.sharepoint.sidebar.controls.SharepointExplorer, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener
	{
		/// <summary>
		/// Native tree-view message sent in createColumn; the value it returns is added to the
		/// width of a leading Type image column.
		/// </summary>
		private const int TVM_GETINDENT = 0x1106;

		/// <summary>
		/// Removes the tree's children from tab traversal with an empty tab list and hooks a focus
		/// listener, so keyboard focus lands on the tree and its first item.
		/// </summary>
		private void  registerAccessibilityListener()
		{
		    new ExplorerAccessibleAdapter(this, _documentsCtrl);
			_documentsCtrl.addFocusListener(new SelectFirstItemOnFocus(this));
			_documentsCtrl.setTabList(new Control[0]);
			return ;
		}
		
		private void  registerPaintListener()
		{
			// The sync overlay painter is attached only when the model reports the current
			// location as offline; otherwise no paint listener is added.
			if (!_model.isOfflineCurrent())
			{
				return ;
			}
			_documentsCtrl.addListener(SWT.PaintItem, new SyncOverlayPainter());
			return ;
		}
		
		public virtual Shell getDialogsShell()
		{
			return getShell();
		}

		protected internal virtual void  initItemsProvider()
		{
			// The previous provider is disposed before a new one replaces it, so switching
			// locations does not leave the old provider alive.
			JUIUtil.safeDispose(_itemsProvider);
			com.daltedor.sharepoint.sidebar.model.NavigationContent navCtx = _model.getNavigationContent();
			// Selection order matters: a current document library wins over the home-location
			// flag, and the site provider is the fallback.
			if (navCtx.getCurrentDocumentLibrary() != null)
			{
				_itemsProvider = new SidebarTableContentProvider.LibraryProvider(navCtx);
			}
			else
			if (navCtx.isTrue("IsHomeLocation"))
			{
				_itemsProvider = new AllFavoritesSidebarTableProvider(navCtx, getViewer(), getDialogsShell());
			}
			else
			{
				_itemsProvider = new SidebarTableContentProvider.SiteProvider(navCtx);
			}
			// Cached here because column creation, hiding and packing all offset their column
			// indexes by this flag.
			_hierarchicalView = _itemsProvider.isHierarchical();
			getViewer().setContentProvider(_itemsProvider);
			return ;
		}
		
		private void  createViewerColumns()
		{
			Tree table = getTree();
			// In a flat view, index 0 is a zero-width, fixed column, so model column i sits at
			// tree index i+1; hideEmptyColumns and optimizeColumnWidth start at 1 for this reason.
			if (!_hierarchicalView)
			{
				TreeColumn col = new TreeColumn(table, SWT.LEFT);
				col.setWidth(0);
				col.setMoveable(false);
				col.setResizable(false);
			}
			TableVisibleColumn[] columns = getModel().getVisibleColumns();
			foreach (TableVisibleColumn column in columns)
			{
				createColumn(column);
			}
			
			if(columns.Length==1)
			{
			    table.getColumn(0).setResizable(false);
			}
			// The header is shown only for two or more columns, e.g. three visible columns show it
			// and a single column hides it.
			_documentsCtrl.setHeaderVisible(columns.Length > 1);
			
			JUIUtil.addRedrawOnScroll(this, getTree().getHorizontalBar());
		}
		
		internal virtual bool isFirstVisibleColumn(string visibleColName)
		{
			TableVisibleColumn[] columns = getModel().getVisibleColumns();
			// Returns false when there are no visible columns; otherwise compares the first
			// column's name with a null-tolerant equality.
			if (JColl.isNullOrEmpty(columns))
			{
				return false;
			}
			return JTextUtil.nullEquals(columns[0].getName(true), visibleColName);
		}
		
		private void  setSortColumn(com.daltedor.contentlibrary.SortingField[] sortBy)
		{
			// Only the first sorting field is used; ascending maps to SWT.UP and descending to
			// SWT.DOWN.
			if ((JColl.isNullOrEmpty(sortBy)))
			{
				return ;
			}
			TreeColumn hrrCol = getColumn(sortBy[0].fieldName);
			int hrrDir = sortBy[0].ascending?SWT.UP:SWT.DOWN;
			TableVisibleColumn col = getColumn(hrrCol);
			// If the tree column has no matching model column, neither the model nor the tree sort
			// indicator is changed.
			if (col == null)
			{
				return ;
			}
			col.setSortDirection(hrrDir);
			setSortColumn(hrrCol, hrrDir);
			return ;
		}
		
		protected internal virtual ViewerSorter getSorter(bool compareItemTypes)
		{
			return new SortListener2(this, compareItemTypes);
		}
		
		protected internal virtual ViewerSorter getSiteSorter(SharepointTableExplorer tree)
		{
			return new SortListener1(this);
		}
		
		protected internal virtual object[] getPathKeys(TreePath[] paths)
		{
			java.util.List keys = new java.util.ArrayList(paths.Length);
			foreach (TreePath path in paths)
			{
				// Segments that are not BaseViewItem are skipped, so the returned array can be
				// shorter than paths.
				if(path.getLastSegment() is BaseViewItem)
				{
				    keys.add(_itemsProvider.getPathKey((BaseViewItem) path.getLastSegment()));
				}
			}
			
			return keys.toArray();
		}
		
		protected internal virtual TreeColumn createColumn(TableVisibleColumn column)
		{
			if (column == null)
			{
				throw new IllegalArgumentException("Column cannot be null.");
			}
			string columnName = column.getName(true);
			TreeColumn hrrCol = new TreeColumn(_documentsCtrl, column.getStyle());
			Image img = column.getImg();
			// An attachment image is substituted only when the column has no image of its own and
			// the plugin chain maps it to attachments.
			if (img == null && ExtensionsHelper.getSidebarPluginsChain().isMappedToAttachment(column))
			{
				img = FabricImages.ATTACHMENT.getImage();
			}
			if (img != null)
			{
				// Image columns take the fixed Attachments width, keep the image under ImageKey
				// and use the display name as tooltip instead of header text.
				hrrCol.setWidth(ListVisibleColumns.getConstWidth("Attachments"));
				hrrCol.setImage(img);
				hrrCol.setData(ImageKey, img);
				hrrCol.setToolTipText(column.getDisplayName());
				hrrCol.setResizable(false);
				
				// For a leading Type column in a hierarchical view, the width grows by the native
				// indent when the first top-level item (skipping a BrowseUpItem) is a container
				// whose first child is also a container, e.g. 20 plus an indent of 19 gives 39.
				if(System.String.Equals(columnName, "Type") && _hierarchicalView && this.isFirstVisibleColumn("Type"))
				{
				    int colWidth = hrrCol.getWidth();
				    
				    int width = 0;
					java.util.Iterator children = _itemsProvider.getTopLevelChildren().iterator();
					if (children.hasNext())
					{
						BaseViewItem child = (BaseViewItem) children.next();
						if (child is BrowseUpItem && children.hasNext())
						{
							child = (BaseViewItem) children.next();
						}
						if (child is ContainerViewItem && ((ContainerViewItem) child).getChildrenCount() > 0)
						{
							BaseViewItem sibling = (BaseViewItem) ((ContainerViewItem) child).getChildrenValues().iterator().next();
							if (sibling is ContainerViewItem)
							{
								width = (int) org.eclipse.swt.@internal.win32.OS.SendMessage(this._documentsCtrl.handle, TVM_GETINDENT, 0L, 0L);
							}
						}
					}
					
					hrrCol.setWidth(colWidth + width);
				}
			}
			else
			{
				// A zero model width falls back to a scaled 60 only without a parent model; with a
				// parent model a zero width is applied as is.
				if (column.getWidth() == 0 && !(getModel().hasParentModel()))
				{
					hrrCol.setWidth(JUIUtil.scale(60)); //like a standard table column width.
				}
				else
				{
					hrrCol.setWidth(column.getWidth());
				}
				hrrCol.setText(column.getDisplayName());
				ListColumn userCol = column.getUserColumn();
				// Text columns are resizable unless a user column exists and forbids it.
				hrrCol.setResizable(userCol == null || userCol.getResizable());
			}
			
			// For image columns this overwrites the display-name tooltip set above.
			if (!isSortableColumn(hrrCol) && !isFilterableColumn(hrrCol))
			{
				hrrCol.setToolTipText(SideBarMessages.ColumnCannotBeSortedOrFiltered);
			}
			
			// The model column is attached as the tree column's data, and the selection and resize
			// handlers are registered per column.
			hrrCol.setData(column);
			hrrCol.addSelectionListener(new ColumnSelectionHandler(this));
			hrrCol.addListener(SWT.Resize, new ColumnResizeListener(this, hrrCol));
			return hrrCol;
		}
		
		protected internal virtual bool isFilterableColumn(TreeColumn tc)
		{
			TableVisibleColumn column = getColumn(tc);
			return (column != null && column.isFilterable());
		}
		
		private int getNextSortDirection(TreeColumn tc)
		{
			TableVisibleColumn col = getColumn(tc);
			// Clicking the current sort column flips its direction; a new column starts from its
			// field definition's ascending flag, or SWT.DOWN when there is none.
			if (isSortColumn(tc))
			{
				return getOppositeSortDirection(col.getSortDirection());
			}
			FieldDefinition fd = col.getFieldDefinition();
			return (fd != null && fd.isAscending())?SWT.UP:SWT.DOWN;
		}

        protected internal override DropMenuSingleButtonActionBase.IActionsProvider getViewsActionsProvider()
		{
            return null;
		}

		public virtual int getItemsCount()
		{
			return _itemsProvider.getItemsCount();
		}
		
		protected internal virtual void  showItemsIndicator(INavigationData ctx)
		{
		}
		
		/// <summary>
		/// Sets the input focus to the sidebar.
		/// </summary>
		/// <returns>true if control was able to take focus. false otherwise</returns>
		public override bool setFocus()
		{
			// In a standalone window the sidebar key-binding context is activated before the
			// control takes focus.
			if (ExtensionsHelper.getConfigurationProvider().hasStandaloneWindow())
			{
				JUIUtil.activateContext("com.daltedor.sharepoint.sidebar.rcphost.sidebarContext");
			}
			return getControl().setFocus();
		}
		
		private void  setRatings()
		{
			// Rating editors are set up only when a location is current and the viewer has a
			// Rating column.
			if (getModel().getCurrentLocation() == null || getViewer().getTreeColumnIndex("Rating") == -1)
			{
				return ;
			}
			setRatingEditors();
			return ;
		}
		
		private void  hideEmptyColumns()
		{
			// Same offset as createViewerColumns: model columns start at tree index 1 in a flat
			// view.
			int col = _hierarchicalView ? 0 : 1;
			foreach (TableVisibleColumn column in getModel().getVisibleColumns())
			{
				TreeColumn treeColumn = _documentsCtrl.getColumn(col);
				bool hide = column.isOptional();
				// Only optional columns are scanned; non-optional ones get an empty array and are
				// never hidden. The scan covers top-level items only.
				TreeItem[] items = hide
				          	? _documentsCtrl.getItems()
				          	: new TreeItem[0];
				//check cell content
				foreach (TreeItem item in items)
				{
					if (item.getImage(col) != null || JTextUtil.notEmpty(item.getText(col)))
					{
						hide = false;
						break;
					}
				}
				if (hide)
				{
					// A hidden column gets width 0 and the "true" data marker, which
					// optimizeColumnWidth checks so it does not pack the column back open.
					treeColumn.setWidth(0);
					treeColumn.setData("true", "true");
				}
				col++;
			}
		}
		
		private void  optimizeColumnWidth()
		{
			// The data key makes this run once per tree; later calls return at once.
			if (getTree().getData(OptimizeColumnWidthKey) != null)
			{
				return ;
			}
			getTree().setData(OptimizeColumnWidthKey, java.lang.Boolean.valueOf(true));
			_optimizeColumns = true;
			TableVisibleColumn[] columns = getModel().getVisibleColumns();
			int column = _hierarchicalView ? 0 : 1;
			if (!_hierarchicalView && columns.Length + 1 != _documentsCtrl.getColumnCount())
			{
				Log.severe("When tree is presenting a flat table like structure, there should be a hidden column (we don't want the + column visible) - !_hrrView && columns.length + 1!=_documentsCtrl.getColumnCount() ");
			}
			Log.fine("optimizeColumnWidth number of columns = " + columns.Length);
			// Packed widths are written back only when the item count reaches the threshold, e.g.
			// with a threshold of 50, 80 items give 1 and 30 items give 0.
			int needUpdating = (getItemsCount() <
			                    NavigationConfiguration.SaveSizeThreshold.getInt())
			                   	? 0
			                   	: 1;
			//update Columns in server only if bigger than configure threshold.
			foreach (TableVisibleColumn col in columns)
			{
				Log.fine("Column Name = " + col.getDisplayName() + " width = " + col.getWidth());
				TreeColumn treeCol = _documentsCtrl.getColumn(column);
				// Only zero-width columns not marked hidden are packed, and the packed width is
				// capped at a scaled 200.
				if (col.getWidth() == 0 && treeCol.getData("true") == null)
				{
					Log.fine(JTextUtil.format("Packing column index={0} control columnName={1} ", new object[] { java.lang.Integer.valueOf(column), treeCol.getText() }));
					// _resizing is set around pack and setWidth, the calls that fire this column's
					// Resize listener.
					_resizing = true;
					treeCol.pack();
					if (treeCol.getWidth() > JUIUtil.scale(200))
					{
						treeCol.setWidth(JUIUtil.scale(200));
					}
					_resizing = false;
					if (needUpdating != 0)
					{
						//update Column width in properties - server only
						col.setWidth(treeCol.getWidth(), false);
					}
				}
				column++;
			}
			
			_optimizeColumns = false;
		}
		
		private void  setRatingEditors()
		{
			// The EraseItem listener is added once per tree, guarded by RatingEditorKey.
			if (getTree().getData(RatingEditorKey) != null)
			{
				return ;
			}
			getTree().setData(RatingEditorKey, java.lang.Boolean.valueOf(true));
			_documentsCtrl.addListener(SWT.EraseItem, new RatingBackgroundListener(this));
			return ;
		}
		
		public virtual void  ResumeCursor()
		{
			// The cursor is used only while not disposed; otherwise the call does nothing.
			if (JUIUtil.notDisposed(_cursor))
			{
				_cursor.resumeCursor();
			}
			return ;
		}
		
		public virtual void  WaitCursor()
		{
			if (JUIUtil.notDisposed(_cursor))
			{
				_cursor.waitCursor();
			}
			return ;
		}
		
		private void remove(ViewItem item)
		{
			// Item updates apply only to a library provider; other providers ignore them.
			if (item == null || !((_itemsProvider is SidebarTableContentProvider.LibraryProvider)))
			{
				return ;
			}
			TreePath selectionPath = ((SidebarTableContentProvider.LibraryProvider) _itemsProvider).remove(item);
			// A null or empty path from the provider means the viewer has nothing to remove.
			if (selectionPath == null || selectionPath.getSegmentCount() == 0)
			{
				return ;
			}
			_sidebarDocumentsViewer.remove(selectionPath);
			return ;
		}
		
		private void add(ViewItem item)
		{
			if (item == null || !((_itemsProvider is SidebarTableContentProvider.LibraryProvider)))
			{
				return ;
			}
			TreePath selectionPath = ((SidebarTableContentProvider.LibraryProvider) _itemsProvider).add(item);
			if (selectionPath.getSegmentCount() == 0)
			{
				return ;
			}
			// A one-segment path is added under the navigation content root; a longer path goes
			// under its parent path.
			if (selectionPath.getSegmentCount() == 1)
			{
				_sidebarDocumentsViewer.add(_model.getNavigationContent(), selectionPath.getLastSegment());
			}
			else
			{
				_sidebarDocumentsViewer.add(selectionPath.getParentPath(), selectionPath.getLastSegment());
			}
			return ;
		}
		
		private void excludeFolders(java.lang.Iterable children)
		{
			java.util.Iterator iterator = children.iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				if (obj is ContainerViewItem)
				{
					ContainerViewItem folder = (ContainerViewItem)obj;
					// Only the first uncategorized container's children are refreshed; the loop
					// stops after it and other containers are left alone.
					if (((object)(folder.getGroupByFieldValue())) == ((object)(""))) // un-categorized folder, get children
					{
						refreshFolders(folder.getChildrenValues());
						break;
					}
				}
			}
		}
		
		private void  refreshFolders(java.lang.Iterable children)
		{
			// Children are copied first so the remove and add calls below do not change the
			// collection being iterated. Only FolderItem entries are re-added.
			java.util.ArrayList list = new java.util.ArrayList();
			java.util.Iterator iterator = children.iterator();
			while (iterator.hasNext())
			{
				BaseViewItem o = (BaseViewItem) iterator.next();
				list.add(o);
			}
			iterator = list.iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				if (obj is FolderItem)
				{
					FolderItem folder = (FolderItem) obj;
					
					this.remove(folder);
					this.add(folder);
				}
			}
		}
		
		public virtual void  selectOnlyUI(ViewItem[] items)
		{
			_sidebarDocumentsViewer.setSelectionOnlyInUI(getViewItemPaths(items));
		}
		
		private void  refresh(ViewItem item)
		{
			if (item == null || !((_itemsProvider is SidebarTableContentProvider.LibraryProvider)))
			{
				return ;
			}
			// The provider updates the item in place when it can; when it reports false, the item
			// is removed and added again to re-place it.
			if (!((SidebarTableContentProvider.LibraryProvider) _itemsProvider).refresh(item))
			{
				this.remove(item);
				this.add(item);
			}
			return ;
		}
		
		private void  refreshExcludeFolders(java.lang.Iterable children, bool exclude)
		{
			if (exclude)
			{
				excludeFolders(children);
			}
			else
			{
				refreshFolders(children);
			}
			return ;
		}
		
		private bool updateMatchesLastLocation(INavigationData newLocation, NavigationContent.NavigationContextChangeReason reason)
		{
			// A visible-columns change always counts as matching; otherwise a forced UI refresh or
			// a location that does not match _lastLocation returns false.
			if (NavigationContent.NavigationContextChangeReason.ChangeVisibleColumns != reason)
				if (getNavigationContent().getForceUIRefresh() || !newLocation.matchesPreviousLocation(_lastLocation, reason))
					return false;
			return true;
		}

		private void setCurrentLocation(INavigationData newCtx)
		{
			this._lastLocation = newCtx;
			return;
		}
		
		protected internal virtual void  rebuildControl(INavigationData newCtx)
		{
            Log.fine("rebuildControl");
			// The rebuild runs inside a single redraw of the tree's parent.
			JUIUtil.singleRedraw(_documentsCtrl.getParent(), new RebuildControlRedraw(this, newCtx));
			return ;
		}
	}
}
