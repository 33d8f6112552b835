/*
 * Maps selection keys to tree paths, refreshes column filter icons, supplies tooltips, compares
 * items for sorting, applies navigation changes and builds the tree control for a SharePoint table
 * explorer. applyChanges is the main update path: it takes new navigation data, removes moved-out
 * items (found in _lastLocation) and refreshes updated ones. It then refreshes and re-marks the
 * viewer, and finally stores the new data as _lastLocation for the next call.
 * createControlAndViewer creates _documentsCtrl, then the viewer, tooltips and listeners. The
 * nested navigator and listener classes hold a reference to the explorer and call back into it.
 * onDispose hides the tooltip, drops the control and viewer references and disposes the items
 * provider and cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.view;
using java.util.logging;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using StringBuilder = java.lang.StringBuilder;

namespace com.daltedor.sharepoint.sidebar.controls
{
    public partial class SharepointTableExplorer : SharepointExplorer, SidebarModelChangedListener
    {
        /// <summary>
        /// Turns selection keys into tree paths. A TreePath[] passed as keys is returned unchanged,
        /// and null keys give an empty array. Each key that _itemsProvider still resolves adds its
        /// path. A key that no longer resolves is paired by index with the previous selection's
        /// path. If that path ends in a ContainerViewItem, each child that still resolves by its
        /// path key is selected instead. Example: keys [k1, k2], k2 gone, previous paths [p1, p2]
        /// with p2 ending in a container whose child c1 resolves: result is [path(k1), path(c1)].
        /// </summary>
        protected internal virtual TreePath[] findSelection(object[] selectionKeys, ISelection prevSelection)
        {
            if (selectionKeys is TreePath[])
            {
                return (TreePath[])selectionKeys;
            }
            Log.fine(new StringBuilder("Prev selection: ").append(prevSelection).toString());
            if (selectionKeys == null)
            {
                return new TreePath[0];
            }

            Log.fine(new StringBuilder("selectionKeys: ").append(JTextUtil.join("==", selectionKeys)).toString());
            TreePath[] selectionPaths = null;
            if (prevSelection is ITreeSelection)
            {
                selectionPaths = ((ITreeSelection)prevSelection).getPaths();
            }
            java.util.List newSelections = new java.util.ArrayList(selectionKeys.Length);
            for (int i = 0; i < selectionKeys.Length; i++)
            {
                BaseViewItem item = _itemsProvider.getItemByKey(selectionKeys[i]);
                if (item != null)
                {
                    newSelections.add(_itemsProvider.getPath(item));
                }
                else
                {
                    // The fallback relies on key i and previous path i naming the same item, so it
                    // only works when keys and prevSelection come in the same order.
                    if (selectionPaths != null && i < selectionPaths.Length)
                    {
                        var lastSelectionItem = (BaseViewItem)selectionPaths[i].getLastSegment();
                        if (lastSelectionItem is ContainerViewItem)
                        {
                            foreach (ViewItem candidate in ((ContainerViewItem)lastSelectionItem).getViewItems())
                            {
                                BaseViewItem search = _itemsProvider.getItemByKey(_itemsProvider.getPathKey(candidate));
                                if (search != null)
                                {
                                    newSelections.add(_itemsProvider.getPath(search));
                                }
                            }
                        }
                    }
                }
            }
            // Logs the count and the first selected element, or the text NULL when nothing was
            // found.
            Log.fine(new StringBuilder("New selections: ").append(newSelections.size()).append(", First: ").append(newSelections.size() <= 0 ? (object)"NULL" : ((TreePath)newSelections.get(0)).getLastSegment()).toString());
            return (TreePath[])newSelections.toArray(new TreePath[newSelections.size()]);
        }


        /// <summary>
        /// Updates the filtered-item count and items indicator from the current navigation content,
        /// then resets each filterable column's header image, and finally re-shows the selection.
        /// </summary>
        private void setFilterAttributes()
        {
            getViewer().setFilteredItemsCount(getNavigationContent());
            showItemsIndicator(getNavigationContent().getNavigationData());
            foreach (TreeColumn column in getFilterableColumns())
            {
                // Sort columns are skipped, so whatever image the sort state set on them stays in
                // place.
                if (isSortColumn(column))
                {
                    continue;
                }
                if (isFilteredColumn(column))
                {
                    column.setImage(FabricImages.TableColumnFilter.getImage());
                }
                else
                {
                    // Unfiltered columns get back the image stored in their data under ImageKey.
                    column.setImage((Image)column.getData(ImageKey));
                }
            }
            showSelection();
        }

        /// <summary>
        /// Sets the selection directly on the SWT control; the control takes focus only when
        /// setFocus is true.
        /// </summary>
        private void select(TreeItem[] items, bool setFocus)
        {

            _documentsCtrl.setSelection(items);
            if (setFocus)
            {
                _documentsCtrl.setFocus();
            }
        }

        /// <summary>
        /// Only SiteItem objects get refreshed tooltip text, requested with true; any other item
        /// yields null.
        /// </summary>
        private string provideRefreshedToolTipText(object item)
        {
            if (item is SiteItem)
            {
                return ((SiteItem)item).getToolTipText(true);
            }
            return null;
        }

        /// <summary>
        /// The table events handler, when present, gets first say. The item's own BaseViewItem
        /// tooltip is used only when the handler is absent or returns null.
        /// </summary>
        private string provideToolTipText(Item item, Point pt)
        {
            string text = null;
            if (_tableEventsHandler != null)
            {
                text = _tableEventsHandler.getTooltipText((TreeItem)item, pt);
            }
            if (text == null && item.getData() is BaseViewItem)
            {
                text = ((BaseViewItem)item.getData()).getToolTipText();
            }
            return text;
        }

        /// <summary>
        /// A link runnable is offered only for BaseViewItem data and is built against the control's
        /// shell; other data gives null.
        /// </summary>
        private TableTooltip.RunnableWithText provideToolTipLink(Item item, Point pt)
        {
            if (item.getData() is BaseViewItem)
            {
                return ((BaseViewItem)item.getData()).getTooltipLink(_documentsCtrl.getShell());
            }
            return null;
        }

        /// <summary>
        /// Initializes the shared static keys from full type names, the class logger, and the sort
        /// highlight color, a light gray with all RGB components 247 created on the default
        /// display.
        /// </summary>
        static SharepointTableExplorer()
        {
            TableExplorerKey = typeof(SharepointTableExplorer).FullName;
            ImageKey = typeof(Image).FullName;
            Log = Logger.getLogger(typeof(SharepointTableExplorer).FullName);
            sortColor = new Color(Display.getDefault(), 247, 247, 247);
        }

        /// <summary>
        /// Delegates to the three-argument constructor, passing true as the third argument.
        /// </summary>
        public SharepointTableExplorer(Composite parent, SidebarModel model) : this(parent, model, true)
        {
        }

        //
        // Summary:
        //     Tries to place the focus to the main UI control.
        //
        // Returns:
        //     true when the focus was set, false if the control can't receive focus (disabled
        //     etc.)
        public virtual bool focusControl()
        {
            // Delegates with false.
            return focusControl(false);
        }

        public virtual void setStatusMessage(string msg)
        {
            // Only stores the message; nothing is shown here.
            _statusMsg = msg;
        }

        public virtual void removeFilter(ViewerFilter filter, TreeColumn tc)
        {
            // Removal goes through changeViewerFilter with null as the replacement argument, so
            // the same bookkeeping as other filter changes applies.
            changeViewerFilter(null, filter, tc);
        }

        /// <summary>
        /// Matches column header text against the name case-insensitively, and only among columns
        /// that currently have filters.
        /// </summary>
        public virtual bool isFilteredColumnByName(string columnName)
        {
            foreach (TreeColumn fc in getFilteredColumns())
            {
                if (java.lang.String.instancehelper_equalsIgnoreCase(fc.getText(), columnName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects each item's comparable column values into data. The items come from
        /// getFilteredItems with the excluded filters passed in. Items whose values are missing,
        /// empty or all empty text add nothing; they only make the method return true. Example:
        /// items with values ["a"], [] and [""] leave data as {"a"} and return true.
        /// </summary>
        public virtual bool filterSelectionData(TableVisibleColumn lc, java.util.Set data, ViewerFilter[] excluded)
        {
            bool hasUndefined = false;
            var items = getViewer().getFilteredItems(getNavigationContent(), excluded);
            foreach (ViewItem item in items)
            {
                java.util.List val = java.util.Arrays.asList(item.getComparableValuesForColumn(lc));
                if (JColl.isNullOrEmpty(val) || JColl.areAll(val, new EmptyTextPredicate(this)))
                {
                    hasUndefined = true;
                }
                else
                {
                    data.addAll(val);
                }
            }
            return hasUndefined;
        }

        /// <summary>
        /// Sorts only when the column is not already the sort column, or when its current direction
        /// differs, so repeated requests do not re-sort.
        /// </summary>
        public virtual void performSortSelection(TreeColumn columnToSort, int direction)
        {
            TableVisibleColumn col = getColumn(columnToSort);
            if (!isSortColumn(columnToSort) || col.getSortDirection() != direction)
            {
                sortColumn(columnToSort, direction);
            }
        }

        /// <summary>
        /// Hides any open tooltip before dropping its adapter. It clears the control and viewer
        /// references and disposes the items provider and cursor. The base disposal runs last.
        /// </summary>
        protected internal override void onDispose()
        {
            JTextUtil.printStackTraceToLog(Log, "SharepointTableExplorer. DocumentsViewer will be nullified right now.");
            if (_ttAdapter != null)
            {
                _ttAdapter.hide();
                _ttAdapter = null;
            }
            _tableTooltip = null;
            _sidebarDocumentsViewer = null;
            _documentsCtrl = null;
            JUIUtil.safeDispose(_itemsProvider);
            JUIUtil.safeDispose(_cursor);
            base.onDispose();
        }


        /// <summary>
        /// A null value orders before a non-null one when direction is 1 and after it when
        /// direction is -1. Two nulls are equal. Otherwise the natural comparison is multiplied by
        /// direction. Example: val1 null, val2 non-null, direction -1 gives +1.
        /// </summary>
        private int compare2Items(BaseViewItem v1, BaseViewItem v2, string columnName, string orderByFieldName, int direction)
        {
            IComparable val1 = v1.getComparableValueForColumn(columnName, orderByFieldName);
            IComparable val2 = v2.getComparableValueForColumn(columnName, orderByFieldName);
            if (val1 == null)
            {
                return val2 == null ? 0 : -direction;
            }
            else if (val2 == null)
            {
                return +direction;
            }
            else
            {
                return val1.CompareTo(val2) * direction;
            }
        }

        /// <summary>
        /// Unmarking comes first and re-marking last, so marks are not shown while items are
        /// removed and refreshed in between.
        /// </summary>
        private void applyChanges(INavigationData newCtx, bool setMarkedItems)
        {
            Log.finer("applyChanges called");
            _sidebarDocumentsViewer.markItems(false);
            ViewItemsList viewItems = newCtx.getViewItems();
            // Passes an empty array to selectOnlyUI before any removal takes place.
            selectOnlyUI(new ViewItem[0]);
            string[] movedOutIds = viewItems.getMovedOutIds();
            if (movedOutIds != null)
            {
                foreach (string id in movedOutIds)
                {
                    // Moved-out items are looked up in the previous navigation data,
                    // _lastLocation, because the new data no longer holds them.
                    remove(_lastLocation.getViewItemById(id));
                }
            }
            // Missing updated ids become an empty array, so the refresh loop and setMarkedElements
            // always get a non-null array.
            string[] updatedIds = (string[])JTextUtil.valOrDefault(viewItems.getUpdatedIds(), new string[0]);
            foreach (string id in updatedIds)
            {
                refresh(viewItems.getViewItemById(id));
            }
            // Reference comparison: the folder refresh runs only when this exact configuration
            // entry is reported as the change.
            if ((object)newCtx.getConfigurationChange() == (object)ViewConfiguration.ExcludeFoldersFromEmptyGroup)
            {
                refreshExcludeFolders(_itemsProvider.getTopLevelChildren(), JTextUtil.isTrue((ISettingsEnum)ViewConfiguration.ExcludeFoldersFromEmptyGroup));
            }
            _sidebarDocumentsViewer.refresh();
            if (setMarkedItems)
            {
                _sidebarDocumentsViewer.setMarkedElements(viewItems, updatedIds);
            }
            _sidebarDocumentsViewer.markItems(true);
            // Must stay last, since the next call looks up moved-out ids in this value.
            _lastLocation = newCtx;
        }

        public override bool forceFocus()
        {
            // Only a standalone window activates the sidebar context; in both cases focus is then
            // forced on the control.
            if (!ExtensionsHelper.getConfigurationProvider().hasStandaloneWindow())
            {
            }
            else
            {
                JUIUtil.activateContext("com.daltedor.sharepoint.sidebar.rcphost.sidebarContext");
            }
            return getControl().forceFocus();
        }

        protected internal virtual void setExpandState(TreePath[] treePaths)
        {
            // Null means leave the expand state unchanged.
            if (treePaths == null)
            {
                return;
            }
            _sidebarDocumentsViewer.setExpandedTreePaths(treePaths);
        }

        /// <summary>
        /// Selects the <paramref name="item"/> in the table.
        /// </summary>
        /// <param name="item">The <see cref="ViewItem"/> to select.</param>
        public virtual void select(ViewItem item)
        {
            // Wraps the item as an array and selects it without moving focus.
            select((BaseViewItem[])item.asArray(), false);
        }

        public virtual void filter(string text)
        {
            // All existing filters are cleared first, so after this call the word-prefix filter on
            // the Name column is the only filter.
            clearFilters();
            addFilter(new WordPrefixFilter(this, text), getColumn("Name"));
        }

        public virtual void selectOnlyUI(ISelection sel)
        {
            // The selection must be an IStructuredSelection; any other kind fails the cast.
            _sidebarDocumentsViewer.setSelectionOnlyInUI(((IStructuredSelection)sel).toList());
        }

        /// <summary>
        /// Builds a selection from selected tree items that carry BaseViewItem data. It skips items
        /// whose parent is collapsed, since those rows are hidden. The selection is fired through
        /// the viewer, then returned.
        /// </summary>
        public virtual ISelection fireSelectionChangedFromTreeUISelection()
        {
            java.util.ArrayList viewItemTreeItems = new java.util.ArrayList(getTree().getSelectionCount());
            foreach (TreeItem ti in getTree().getSelection())
            {
                if (ti.getParentItem() != null && !ti.getParentItem().getExpanded())
                {
                    continue;
                }
                if (ti.getData() is BaseViewItem)
                {
                    viewItemTreeItems.add((BaseViewItem)ti.getData());
                }
            }
            var sel = new TableExplorerSelection(getViewItemPaths(viewItemTreeItems), getNavigationContent());
            getViewer().fireSelectionChangedFromTreeSelection(sel);
            return sel;
        }

        public virtual void reselect()
        {
            // Re-applies the current selection without taking focus.
            select(getSelection(), false);
        }

        public virtual object[] getSelectionKeys()
        {
            return getPathKeys(_sidebarDocumentsViewer.getSelection());
        }

        public virtual void deselectAll()
        {
            _documentsCtrl.deselectAll();
        }

        public virtual object[] getItems()
        {
            // Returns only top-level children, not nested items.
            return _itemsProvider.getTopLevelChildren().toArray();
        }

        public virtual java.lang.Iterable getViewItems()
        {
            return getNavigationContent().getViewItems();
        }

        public virtual java.util.List getViewItemsByNameOrAccessUrl(string[] itemNames, string[] optIItemAccessUrl)
        {
            // Passes null for the URL list.
            return getViewItemsByNameOrAccessUrlOrUrl(itemNames, optIItemAccessUrl, null);
        }

        /// <summary>
        /// Resolves nodes by id in the current navigation content. Ids not found are skipped, so
        /// the result can be shorter than items.
        /// </summary>
        public virtual java.util.List getViewItems(ContentNode[] items)
        {
            NavigationContent twoLayerContent = getNavigationContent();
            java.util.List viewItems = new java.util.ArrayList();
            foreach (ContentNode item in items)
            {
                var viewItem = twoLayerContent.getViewItemById(item.getId());
                if (viewItem != null)
                {
                    viewItems.add(viewItem);
                }
            }
            return viewItems;
        }

        public override void clearItems()
        {
            // Drag detection is switched off along with removing all rows.
            _documentsCtrl.removeAll();
            _documentsCtrl.setDragDetect(false);
        }

        public override bool hasItems()
        {
            if (_documentsCtrl.getItemCount() > 0)
                return true;

            return false;
        }

        public static bool getFullKeyPressHandling()
        {
            // A static flag, shared by every explorer instance.
            return _fullKeyPressHandling;
        }

        public static void setFullKeyPressHandling(bool value)
        {
            _fullKeyPressHandling = value;
        }

        protected internal override void createControlAndViewer(Composite parent)
        {
            // NO_FOCUS is added when navigation failed, or when the current query returned no
            // items; otherwise no extra style bit is added.
            int flagNoFlicker = !(getNavigationContent().isNavigationFailed() || (getNavigationContent().isQueryCurrent() && JColl.isNullOrEmpty(getNavigationContent().getViewItems()))) ? 0 : SWT.NO_FOCUS;
            _documentsCtrl = new DocumentsTableControl(this, parent, SWT.MULTI | SWT.H_SCROLL | SWT.V_SCROLL | SWT.FULL_SELECTION | flagNoFlicker);
            _documentsCtrl.addControlListener(new DocumentsControlListener(this));
            _documentsCtrl.setLinesVisible(false);
            _documentsCtrl.setLayoutData(new GridData(GridData.FILL_BOTH));
            _documentsCtrl.setBackground(JFaceColors.getBannerBackground(parent.getDisplay()));
            // The control starts with the wait cursor; _cursor is created right after it.
            _documentsCtrl.setCursor(Constants.WAIT_CURSOR);
            _cursor = new CursorSuspender(this);
            if (_documentsCtrl.getVerticalBar() != null)
            {
                _documentsCtrl.getVerticalBar().setVisible(false);
            }
            if (_documentsCtrl.getHorizontalBar() != null)
            {
                _documentsCtrl.getHorizontalBar().setVisible(false);
            }
            // Lays out the parent with scrollbars hidden before the viewer, tooltips and listeners
            // are attached to the new control.
            _documentsCtrl.getParent().layout(false);
            createDocumentsViewer();
            addTooltips();
            registerMouseListener();
            registerAccessibilityListener();
            registerPaintListener();
        }

        /// <summary>
        /// Created lazily. The navigator captures _documentsCtrl and _sidebarDocumentsViewer as
        /// they are at the first call, so that call must come after createControlAndViewer.
        /// </summary>
        protected internal virtual TableItemsNavigator getTableItemsNavigator()
        {
            if (_tableItemsNavigator == null)
            {
                _tableItemsNavigator = new ExplorerItemsNavigator(this);
            }
            return _tableItemsNavigator;
        }

        public virtual DocumentsViewer getDocumentsViewer()
        {
            return _sidebarDocumentsViewer;
        }

        /// <summary>
        /// Writes the order straight into the shared view configuration, not into explorer state.
        /// </summary>
        public virtual void setSitesOrder(int order)
        {
            ((BaseConfigurationElement)ViewConfiguration.SharePointSitesViewOrder).setValue(order);

        }

        public virtual void setTeamsOrder(int order)
        {
            ((BaseConfigurationElement)ViewConfiguration.TeamsViewOrder).setValue(order);
        }

        protected internal override void onRecreateControl()
        {
        }

        /// <summary>
        /// Tree control that tells the explorer when scrolling reaches the last page of rows.
        /// </summary>
        private class DocumentsTableControl : TableControl
        {
            public DocumentsTableControl(SharepointTableExplorer _enclosing, Composite parent, int flags) : base(parent, flags)
            {
                this._enclosing = _enclosing;
            }

            protected internal override void topIndexWillChange(int oldTopIndex, int newTopIndex)
            {
                // Fires when the new top index plus the visible row count reaches the item count.
                // Example: 100 items, 20 visible, new top index 80 gives 100 >= 100 and triggers
                // the callback.
                if (newTopIndex + this.getVisibleItemCount() >= this.getItemCount())
                {
                    this._enclosing.onTopIndexMustBeChanged();
                }
            }

            private readonly SharepointTableExplorer _enclosing;
        }

        private class DocumentsControlListener : ControlListener
        {
            public DocumentsControlListener(SharepointTableExplorer _enclosing)
            {
                this._enclosing = _enclosing;
            }

            public virtual void controlMoved(ControlEvent arg0)
            {
            }

            /// <summary>
            /// Every resize rescales column widths proportionally; the event is logged only at FINE
            /// level.
            /// </summary>
            public virtual void controlResized(ControlEvent arg0)
            {
                if (SharepointTableExplorer.Log.isLoggable(Level.FINE))
                {
                    SharepointTableExplorer.Log.fine("Resized: " + arg0);
                }
                this._enclosing._documentsCtrl.columnsChangeWidthProportion();
            }

            private readonly SharepointTableExplorer _enclosing;
        }

        /// <summary>
        /// Navigator that routes its selections back to the explorer, always without moving focus.
        /// </summary>
        private class ExplorerItemsNavigator : SharepointTableExplorer.TableExplorerItemsNavigator
        {
            public ExplorerItemsNavigator(SharepointTableExplorer _enclosing) : base(_enclosing._documentsCtrl, _enclosing._sidebarDocumentsViewer)
            {
                this._enclosing = _enclosing;
            }

            protected internal override void selectItems(TreeItem[] viewItems)
            {
                this._enclosing.select(viewItems, false);
            }

            private readonly SharepointTableExplorer _enclosing;
        }

    }
}
