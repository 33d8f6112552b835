/*
 * Handles user actions and lifecycle events for the explorer's document tree: toggling expansion
 * of selected rows, building each column header's menu actions, tidying the table after it
 * renders, and reacting to navigation changes. A navigation change enters through
 * navigationContextChanged, which passes it to syncNavigationContextChanged by way of
 * JUIUtil.syncExec. That method either refreshes the existing tree in place or rebuilds it, with
 * the _busyUpdate flag blocking re-entry. After a rebuild it queues SyncNavigationRunnable with
 * the old top item index. Nested helpers apply viewer filters during one redraw, select the first
 * row on focus, and supply tooltips whose text a scheduled job refreshes.
 */
using com.daltedor.common;
using com.daltedor.common.jface;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.ui.widgets;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.awareness;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using java.lang;
using java.util;
using org.eclipse.jface.viewers;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using Boolean = System.Boolean;
using Integer = System.Int32;
using Object = System.Object;
using List = java.util.List;
using Item = org.eclipse.swt.widgets.Item;
using Event = org.eclipse.swt.widgets.Event;

namespace com.daltedor.sharepoint.sidebar.controls{
	
	
	public partial class SharepointTableExplorer : SharepointExplorer, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener
	{
        /// <summary>
        /// Toggles the selection: items matched by CollapsedItemPredicate are expanded one level;
        /// if none match, every selected item is collapsed one level instead. For example, with
        /// three rows selected and one matching, only that row expands.
        /// </summary>
        protected internal virtual void handleExpandCollapseAction(BaseViewItem[] selectedItems)
		{
			List viewItems;
            viewItems = JColl.collect((object[])selectedItems, (com.daltedor.common.collections.Predicate)new CollapsedItemPredicate(this));
			
			if (JColl.hasElements((Collection)viewItems))
			{
				// Only the first collected item is handed to the tracking registration, even when
				// several are expanded.
				TrackableAction.register(ActionInformation.ActionNames.clg, ActionInformation.ActionType.clo, true, new BaseViewItem[] { (BaseViewItem)viewItems.get(0) });
                getViewer().expandToLevel(viewItems.toArray(), 1);
                 
            }
			else
				getViewer().collapseToLevel(selectedItems, 1);
		}
		
        /// <summary>
        /// A header click re-sorts by that column, using the direction that getNextSortDirection
        /// picks for it.
        /// </summary>
        protected internal virtual void columnSelected(TreeColumn tc, SelectionEvent e)
		{
			sortColumn(tc, getNextSortDirection(tc));
		}
		
        /// <summary>
        /// Actions come out in a fixed order: sort true, sort false, create view, set and clear
        /// filter, clear all filters, visible columns. The early returns shorten the list. With no
        /// current document library and no field definition, only the sort actions (if the column
        /// is sortable) are returned.
        /// </summary>
        protected internal virtual java.util.List createColumnMenuActions(org.eclipse.swt.widgets.TreeColumn column)
        {
			java.util.List actions;
            actions = new ArrayList();
			
			TableVisibleColumn tvc;
            tvc = getColumn(column);
			
			FieldDefinition fd;
            fd = getFieldDefinition(column);
			
			FieldTypeEnum sortFieldType;
			
			if (isSortableColumn(column))
			{
                // Columns with no field definition sort as single strings. FileSize is forced to
                // Number, so sizes compare as numbers rather than as text.
                sortFieldType = (fd == null) ? FieldTypeEnum.SingleString : fd.getFieldType();
				
				if (tvc != null && "FileSize".Equals(tvc.getName()))
				{
                    sortFieldType = FieldTypeEnum.Number;
				}

                actions.add(new SortColumnAction(this, column, sortFieldType, true));
                actions.add(new SortColumnAction(this, column, sortFieldType, false));
			}
			
            if (getNavigationContent().getCurrentDocumentLibrary() == null && fd == null)
            {
                return actions;
            }

            DropMenuSingleButtonActionBase.IActionsProvider actionsProvider = getViewsActionsProvider();
            // The create-view action is added only when the provider is a ViewsActionsFactory; any
            // other provider adds nothing here.
            if (actionsProvider != null && actionsProvider is com.daltedor.sharepoint.sidebar.@internal.actions.ViewsActionsFactory)
            {
                actions.add(((com.daltedor.sharepoint.sidebar.@internal.actions.ViewsActionsFactory)actionsProvider).getCreateViewAction());
            }
			
			if (tvc != null && tvc.isFilterable())
			{
				Boolean isFilterable = true;
				// The Type column loses both its set and clear filter actions when the current
				// location's library is a CustomList.
				if ("Type".Equals(tvc.getName()))
				{
					ViewItem currentLocation = getNavigationContent().getCurrentLocation();
					if( currentLocation != null && currentLocation.getLibrary() is CustomList )
					{
						isFilterable = false;
					}
				}
				if (isFilterable)
				{
					actions.add(new SetColumnFilterAction(this, column, tvc));
					actions.add(new ClearColumnFilterAction(this, column));
				}
			}
			
			// Clear-all is offered whether or not this column itself can be filtered.
			actions.add(new ClearAllColumnFiltersAction(this, column));
			
			// With no current library and a query that isn't current, the visible-columns action
			// is left off.
			if (getNavigationContent().getCurrentDocumentLibrary() == null && !getNavigationContent().isQueryCurrent())
				return actions;
			
			actions.add(new OpenVisibleColumnsAction(this));
			
			return actions;
		}
		
        /// <summary>
        /// Focus counts when either the documents tree or this control holds it.
        /// </summary>
        protected internal virtual Boolean inFocus()
		{
			if (!_documentsCtrl.isFocusControl() && !isFocusControl())
				return false;
			
			return true;
		}
		
        public virtual void setFocusOnCtrl()
		{
			setFocus();
		}
		
        /// <summary>
        /// The registered events handler is notified first, then ratings are set. Empty columns are
        /// hidden only for current query results with at least one row, and widths are optimised
        /// last, after any hiding.
        /// </summary>
        protected internal virtual void onAfterTableRendered(Boolean updateOnly)
		{
			Log.finer("onAfterTableRendered called");
			
			if (_tableEventsHandler != null)
				_tableEventsHandler.onAfterTableRendered();

            setRatings();

            if (getNavigationContent().isQueryCurrent() && _documentsCtrl.getItemCount() > 0)
            {
                hideEmptyColumns();
            }
			
			optimizeColumnWidth();
		}
		
        /// <summary>
        /// While disabled the wait cursor shows; enabling again resumes the normal cursor.
        /// </summary>
        public override void setEnabled(Boolean enabled)
		{
			
			Boolean e = enabled;
			base.setEnabled(e);
			if (e)
				ResumeCursor();
			else
				WaitCursor();
		}
		
        protected internal virtual void syncNavigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
		{
            Log.finer(JTextUtil.format("syncNavigationContextChanged started. busy={0}. disposed={1}, _documentsCtrl disposed={2}",
                                       new Object[] { java.lang.Boolean.valueOf(_busyUpdate), java.lang.Boolean.valueOf(isDisposed()), java.lang.Boolean.valueOf(JUIUtil.isDisposedOrNull(_documentsCtrl)) }));
			
			// A call made after disposal or during a sync already in progress is dropped, not
			// queued.
			if (isDisposed() || _busyUpdate)
				return;
			
			
			_busyUpdate = true;
			Log.finer("syncNavigationContextChanged mark busy");
			
			Integer topSelectionItemIndex;
			try
			{
                // The awareness state is re-initialised on every call, and any change to it forces
                // a full rebuild even when the location matches.
                Boolean oldAwarenessState = _awarenessState;
				_awarenessState = RootAwarenessControlFactory.instance.initialize();
				// In-place path: the tree is alive, awareness is unchanged and the update matches
				// the last location, so TableSetupRedraw runs inside a single redraw. The return
				// skips the async follow-up, though the finally block still runs.
				if (JUIUtil.notDisposed(_documentsCtrl) && oldAwarenessState == _awarenessState && updateMatchesLastLocation(newCtx, reason))
				{
					Log.finer("syncNavigationContextChanged doing a refresh without disposing");
					JUIUtil.singleRedraw(_documentsCtrl, new TableSetupRedraw(this, newCtx, reason));
					return;
				}
				
					Log.finer("syncNavigationContextChanged will create a new table");
					_afterNav = true;
					setCurrentLocation(newCtx);
					
                    // The current top item index is kept unless the reason is
                    // NavigateToAnotherLocation; for example, the twelfth row at the top gives 11.
                    // A new location, or a tree with no top item, gives -1.
                    topSelectionItemIndex = (reason != NavigationContent.NavigationContextChangeReason.NavigateToAnotherLocation) && (getTree() != null) && (getTree().getTopItem() != null)
							
                    ? getTree().indexOf(getTree().getTopItem())
							
								: -1;
					
					rebuildControl(newCtx);
			}
			finally
			{
				// Unless navigation failed, this explorer becomes the top control of a
				// StackLayoutContainer parent. The busy flag is cleared here even if the rebuild
				// throws, so later navigations are not blocked.
				if (!newCtx.isNavigationFailed() && getParent() is StackLayoutContainer)
					((StackLayoutContainer)getParent()).setTopControl(this);
				
				Log.finer("syncNavigationContextChanged clear busy");
				_busyUpdate = false;
			}
			
			// Reached only after a rebuild; it hands the saved top index and reason to
			// SyncNavigationRunnable.
			JUIUtil.asyncExec(new SyncNavigationRunnable(this, topSelectionItemIndex, reason, newCtx));
		}
		
		public virtual void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
		{
			// After the synchronous handoff, runAsyncExecs is called so that queued async work,
			// such as the SyncNavigationRunnable above, is processed.
			JUIUtil.syncExec( new NavigationContextChangedRunnable(this, Log, newCtx, reason) );
            JUIUtil.runAsyncExecs();
		}
		
		public virtual void selectionHappened(Integer opType)
		{
			// The operation type is forwarded to the model together with the current selection.
			_model.onOperationEnd(opType, getSelectedItems());
		}
		
		public virtual void siteConfigurationSelectionChanged(ISiteConfiguration newSite, ISiteConfiguration oldSite)
		{
		}
		
		public virtual void visibleColumnsConfigurationChanged()
		{
		}
		
		protected internal virtual ITreeSelection refreshSelection(Object[] selectionKeys, ISelection prevSelection)
		{
			// Selection keys are resolved against the previous selection, and the result is
			// wrapped with the model's navigation content.
			return new TableExplorerSelection(findSelection(selectionKeys, prevSelection), _model.getNavigationContent());
		}
		
        public override void refresh()
        {
            // A fresh items provider is created and then installed as the viewer's content
            // provider.
            initItemsProvider();
            _sidebarDocumentsViewer.setContentProvider(_itemsProvider);
        }
		
		public static SharepointTableExplorer getTableExplorer(DocumentsViewer viewer)
		{
			// Reads the explorer stored on the viewer under TableExplorerKey; the cast throws if
			// some other type is stored there.
			return (SharepointTableExplorer)viewer.getData(TableExplorerKey);
		}
		
        public override Set getSelectedBaseItemsAsSet()
		{
			return getSelectedItemsAsSet();
		}
		
		/// <summary>
		/// Builds no header menu and returns null.
		/// </summary>
		protected internal virtual Menu createHeaderMenu(Tree ctrl, TreeColumn tc)
		{
			return null;
		}
		
		/// <summary>
		/// Holds a filter list until the next single redraw. Every element must be a ViewerFilter
		/// for the array conversion to succeed, and the filter attributes are updated only after
		/// the filters are set.
		/// </summary>
		internal class ApplyFiltersOnRedraw : java.lang.Object, IOnSingleRedraw
		{
			private readonly SharepointTableExplorer _explorer;
			private readonly List _filters;
			
			internal ApplyFiltersOnRedraw(SharepointTableExplorer ste, List list)
			{
				_explorer = ste;
				_filters = list;
				
			}
			
			public virtual void onSetRedraw(Control ctrl)
			{
                _explorer.getViewer().setFilters((ViewerFilter[])(_filters.toArray(new ViewerFilter[0])));
                _explorer.setFilterAttributes();
			}
        }
		
		internal class SelectFirstItemOnFocus : FocusAdapter
		{
			private readonly SharepointTableExplorer _explorer;
			
			internal SelectFirstItemOnFocus(SharepointTableExplorer ste)
			{
				_explorer = ste;
			}
			
			public override void focusGained(FocusEvent e)
			{
				// Selects the first row only when the tree has rows and nothing is selected yet,
				// so an existing selection is kept.
				if (_explorer._documentsCtrl.getItemCount() > 0 && JColl.isNullOrEmpty(_explorer._documentsCtrl.getSelection()))
				{
					_explorer.select(new TreeItem[]
						{ _explorer._documentsCtrl.getItem(0) }, false);
				}
			}
		}
		
		internal partial class TreeTooltipAdapter : TableTooltip.ControlTableTooltipAdapter
		{
			private readonly SharepointTableExplorer _explorer;
			
			internal TreeTooltipAdapter(SharepointTableExplorer ste, Control a)
				: base(a)
			{
				_explorer = ste;
			}
			
			public override Item getItem(Point point)
			{
				return _explorer._documentsCtrl.getItem(point);
			}
			
			/// <summary>
			/// Returns the base tooltip data at once. When the pointer is over an item, a
			/// RefreshTooltipTextJob is scheduled to overwrite the text later, so the old text may
			/// show first.
			/// </summary>
			public override CustomTooltipData getToolTipData(Event @event)
			{
				CustomTooltipData customTooltipData;
                customTooltipData = base.getToolTipData(@event);
				Point point;
                point = new Point(@event.x, @event.y);
				
				TreeItem treeItem;
                treeItem = _explorer._documentsCtrl.getItem(point);
				if (treeItem != null)
				{
					Object data;
                    data = ((org.eclipse.swt.widgets.Item)treeItem).getData();
                    ((SecondJob) new RefreshTooltipTextJob(this, true, customTooltipData, data)).schedule();
				}
				
				return customTooltipData;
			}
			
			internal partial class RefreshTooltipTextJob : SecondJob
			{
				protected internal override void run()
				{
					// The existing text is kept whenever valOrDefault rejects the refreshed text.
					_data.text = JTextUtil.valOrDefault(_adapter._explorer.provideRefreshedToolTipText(_item), _data.text);
				}
			}
		}
		
		internal partial class ExplorerTableTooltip : TableTooltip
		{
			/// <summary>
			/// Keeps a reference to the explorer that owns this tooltip.
			/// </summary>
			private readonly SharepointTableExplorer _explorer;
			
			internal ExplorerTableTooltip(SharepointTableExplorer ste, TableTooltip.TableToolTipAdapder a)
				: base(a)
			{
				_explorer = ste;
			}
		}
	}
}
