using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.common.ui.widgets;
using org.eclipse.core.runtime;
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using EclipseJob = org.eclipse.core.runtime.jobs.Job;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Construction, dialog area, result and the helpers of the filtered multi-selection dialog:
    /// the pattern field filters the list (in background jobs), Add moves the selected list items
    /// into the pile of chosen items shown as tags, and OK answers the chosen items.
    /// </summary>
    public abstract partial class FilteredItemsMultiSelectionDialog
    {
        protected FilteredItemsMultiSelectionDialog(Shell shell) : base(shell)
        {
            multi = true;
            addedItems = new java.util.ArrayList();
            contentProvider = new ContentProvider(this);
            filterHistoryJob = new FilterHistoryJob(this);
            filterJob = new FilterJob(this);
            refreshCacheJob = new RefreshCacheJob(this);
            refreshProgressMessageJob = new RefreshProgressMessageJob(this);
            itemsListSeparator = new ItemsListSeparator("");
        }

        public virtual void setListLabelProvider(ILabelProvider listLabelProvider)
        {
            getItemsListLabelProvider().setProvider(listLabelProvider);
        }

        /// <summary>
        /// The items chosen so far, in the order they were added.
        /// </summary>
        public virtual java.util.List getAddedItems()
        {
            return addedItems;
        }

        /// <summary>
        /// Stops further filtering: the pattern field no longer takes input.
        /// </summary>
        public virtual void disableSearch()
        {
            if (pattern != null && !pattern.isDisposed())
                pattern.setEnabled(false);
        }

        protected internal override void computeResult()
        {
            foreach (object item in addedItems.toArray())
                accessedHistoryItem(item);
            setResult(addedItems);
        }

        protected internal override bool isResizable()
        {
            return true;
        }

        public override bool close()
        {
            filterHistoryJob.cancel();
            filterJob.cancel();
            refreshCacheJob.cancel();
            refreshProgressMessageJob.cancel();
            storeSettings();
            return base.close();
        }

        private void storeSettings()
        {
            if (list != null && !list.getTable().isDisposed())
                storeDialog(getDialogSettings());
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            Composite dialogArea = (Composite)base.createDialogArea(parent);
            Composite content = new Composite(dialogArea, SWT.NONE);
            content.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            GridLayout layout = new GridLayout { numColumns = 1, marginWidth = 0, marginHeight = 0 };
            content.setLayout(layout);

            createHeader(content);
            if (showToolBar())
                createViewMenu(content);
            createLabels(content);

            list = new TableViewer(content, (multi ? SWT.MULTI : SWT.SINGLE) | SWT.BORDER | SWT.V_SCROLL);
            list.setContentProvider(contentProvider);
            list.setLabelProvider(getItemsListLabelProvider());
            list.setInput(new object[0]);
            GridData gd = new GridData(SWT.FILL, SWT.FILL, true, true) { heightHint = list.getTable().getItemHeight() * 10 };
            list.getTable().setLayoutData(gd);
            list.getTable().addSelectionListener(new ListSelectionListener(this));
            createPopupMenu();

            itemsIndicator = new Label(content, SWT.NONE);
            itemsIndicator.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));

            selectionContainer = new ScrolledPanel(content, SWT.BORDER | SWT.V_SCROLL);
            selectionContainer.setLayout(new RowLayout(SWT.HORIZONTAL) { wrap = true });
            GridData pileData = new GridData(SWT.FILL, SWT.FILL, true, false) { heightHint = JUIUtil.scale(90) };
            selectionContainer.setLayoutData(pileData);

            createExtendedContentArea(content);

            restoreDialog(getDialogSettings());
            if (initialPatternText != null)
            {
                pattern.setText(initialPatternText);
                if (selectionMode == FULL_SELECTION)
                    pattern.selectAll();
                else if (selectionMode == CARET_BEGINNING)
                    pattern.setSelection(0, 0);
            }
            pattern.addModifyListener(new PatternModifyListener(this));
            applyDialogFont(content);
            return dialogArea;
        }

        protected internal override Control createContents(Composite parent)
        {
            Control contents = base.createContents(parent);
            // The buttons exist only now, so the pile (and with it the OK state) is drawn here;
            // drawSelection also applies the first filter.
            drawSelection(-1);
            return contents;
        }

        private void createViewMenu(Composite parent)
        {
            toolBar = new ToolBar(parent, SWT.FLAT);
            toolBar.setLayoutData(new GridData(SWT.END, SWT.CENTER, true, false));
            toolItem = new ToolItem(toolBar, SWT.PUSH);
            toolItem.setText(getDropDownText());
            toolItem.addSelectionListener(new ViewMenuListener(this));
            menuManager = new MenuManager();
            fillViewMenu(menuManager);
        }

        /// <summary>
        /// Adds the selected list items that are not in the pile yet.
        /// </summary>
        private void addSelectedItems()
        {
            java.util.Iterator it = getSelectedItems().iterator();
            while (it.hasNext())
            {
                object item = it.next();
                updateStatus(validateItem(item));
                if (!addedItems.contains(item))
                    addedItems.add(item);
            }
            drawSelection(-1);
        }

        private void setLoading(bool loading)
        {
            if (loadingLabel == null || loadingLabel.isDisposed())
                return;
            loadingLabel.setVisible(loading);
            progressLabel.setVisible(loading);
            if (loading)
                progressLabel.start();
            else
                progressLabel.stop(false);
        }

        private void asyncUI(System.Action action)
        {
            Shell shell = getShell();
            if (shell == null || shell.isDisposed())
                return;
            Display display = shell.getDisplay();
            if (!display.isDisposed())
                display.asyncExec(new UIRunnable(this, action));
        }

        /// <summary>
        /// Runs on the UI thread unless the dialog has been closed by then.
        /// </summary>
        private sealed class UIRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;
            private readonly System.Action _action;

            internal UIRunnable(FilteredItemsMultiSelectionDialog dialog, System.Action action)
            {
                _dialog = dialog;
                _action = action;
            }

            public void run()
            {
                if (_dialog.list != null && !_dialog.list.getTable().isDisposed())
                    _action();
            }
        }

        /// <summary>
        /// Receives the items the subclass finds for a filter; only those the filter matches are
        /// kept.
        /// </summary>
        public abstract class AbstractContentProvider : java.lang.Object
        {
            public abstract void add(object item, ItemsFilter itemsFilter);
        }

        /// <summary>
        /// Holds the found items and the history, and gives the list its elements: matching
        /// history items first, then a separator, then the rest, each part sorted.
        /// </summary>
        internal sealed class ContentProvider : AbstractContentProvider, IStructuredContentProvider
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;
            private readonly java.util.LinkedHashSet _items = new java.util.LinkedHashSet();
            private readonly java.util.LinkedHashSet _historyNames = new java.util.LinkedHashSet();
            private readonly java.util.ArrayList _filters = new java.util.ArrayList();
            private object[] _elements = new object[0];

            internal ContentProvider(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public override void add(object item, ItemsFilter itemsFilter)
            {
                if (itemsFilter == null || itemsFilter.matchItem(item))
                {
                    lock (_items)
                        _items.add(item);
                }
            }

            internal void reset()
            {
                lock (_items)
                    _items.clear();
                _elements = new object[0];
            }

            internal java.util.List getItems()
            {
                lock (_items)
                    return new java.util.ArrayList(_items);
            }

            internal void setItems(java.util.List items)
            {
                lock (_items)
                {
                    _items.clear();
                    _items.addAll(items);
                }
            }

            internal void addFilter(ViewerFilter filter)
            {
                _filters.add(filter);
            }

            internal bool isHistoryElement(object item)
            {
                lock (_historyNames)
                    return _historyNames.contains(_dialog.getElementName(item));
            }

            internal void addHistoryElement(object item)
            {
                lock (_historyNames)
                    _historyNames.add(_dialog.getElementName(item));
            }

            internal object removeHistoryElement(object item)
            {
                lock (_historyNames)
                    return _historyNames.remove(_dialog.getElementName(item)) ? item : null;
            }

            internal void loadHistory(org.eclipse.ui.IMemento memento)
            {
                lock (_historyNames)
                {
                    foreach (org.eclipse.ui.IMemento child in memento.getChildren("historyElement"))
                    {
                        string name = child.getString("name");
                        if (name != null)
                            _historyNames.add(name);
                    }
                }
            }

            internal void saveHistory(org.eclipse.ui.IMemento memento)
            {
                lock (_historyNames)
                {
                    java.util.Iterator it = _historyNames.iterator();
                    while (it.hasNext())
                        memento.createChild("historyElement").putString("name", (string)it.next());
                }
            }

            /// <summary>
            /// Rebuilds the list elements from the found items: the added ViewerFilters apply,
            /// history items go first, and a separator divides them from the others.
            /// </summary>
            internal void reloadCache()
            {
                java.util.List items = getItems();
                java.util.ArrayList history = new java.util.ArrayList();
                java.util.ArrayList others = new java.util.ArrayList();
                java.util.Iterator it = items.iterator();
                while (it.hasNext())
                {
                    object item = it.next();
                    if (!select(item))
                        continue;
                    if (isHistoryElement(item))
                        history.add(item);
                    else
                        others.add(item);
                }
                java.util.Collections.sort(history, _dialog.getHistoryComparator());
                java.util.Collections.sort(others, _dialog.getHistoryComparator());
                if (!history.isEmpty() && !others.isEmpty())
                    history.add(_dialog.itemsListSeparator);
                history.addAll(others);
                _elements = history.toArray();
            }

            private bool select(object item)
            {
                for (int i = 0; i < _filters.size(); i++)
                {
                    ViewerFilter filter = (ViewerFilter)_filters.get(i);
                    if (filter != null && !filter.select(_dialog.list, null, item))
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Re-sorts the items already found and shows them.
            /// </summary>
            internal void refresh()
            {
                _dialog.refreshCacheJob.cancel();
                _dialog.refreshCacheJob.schedule();
            }

            public object[] getElements(object inputElement)
            {
                return _elements;
            }

            public void dispose()
            {
            }

            public void inputChanged(Viewer viewer, object oldInput, object newInput)
            {
            }
        }

        /// <summary>
        /// Shows the loading state and hands the new filter to the filter job.
        /// </summary>
        internal sealed class FilterHistoryJob : EclipseJob
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal FilterHistoryJob(FilteredItemsMultiSelectionDialog dialog) : base("FilterHistoryJob")
            {
                _dialog = dialog;
                setSystem(true);
            }

            public override IStatus run(IProgressMonitor monitor)
            {
                _dialog.asyncUI(() => _dialog.setLoading(true));
                _dialog.filterJob.schedule();
                return Status.OK_STATUS;
            }
        }

        /// <summary>
        /// Finds the items for the current filter: a filter that only narrows the last completed
        /// one is applied to that result; any other asks the subclass to fill the content provider
        /// again.
        /// </summary>
        internal sealed class FilterJob : EclipseJob
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal FilterJob(FilteredItemsMultiSelectionDialog dialog) : base("FilterJob")
            {
                _dialog = dialog;
                setSystem(true);
            }

            public override IStatus run(IProgressMonitor monitor)
            {
                ItemsFilter filter = _dialog.filter;
                if (filter == null)
                    return Status.OK_STATUS;
                ItemsFilter last = _dialog.lastCompletedFilter;
                java.util.List lastResult = _dialog.lastCompletedResult;
                java.util.ArrayList result = new java.util.ArrayList();
                if (last != null && lastResult != null && last.isSubFilter(filter))
                {
                    java.util.Iterator it = lastResult.iterator();
                    while (it.hasNext())
                    {
                        object item = it.next();
                        if (filter.isConsistentItem(item) && filter.matchItem(item))
                            result.add(item);
                    }
                    _dialog.contentProvider.setItems(result);
                }
                else
                {
                    _dialog.contentProvider.reset();
                    _dialog.fillContentProvider(_dialog.contentProvider, filter, monitor);
                    result.addAll(_dialog.contentProvider.getItems());
                }
                if (monitor != null && monitor.isCanceled())
                    return Status.CANCEL_STATUS;
                _dialog.lastCompletedFilter = filter;
                _dialog.lastCompletedResult = result;
                _dialog.refreshCacheJob.schedule();
                return Status.OK_STATUS;
            }
        }

        /// <summary>
        /// Sorts the found items into the list elements and shows them.
        /// </summary>
        internal sealed class RefreshCacheJob : EclipseJob
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal RefreshCacheJob(FilteredItemsMultiSelectionDialog dialog) : base("RefreshCacheJob")
            {
                _dialog = dialog;
                setSystem(true);
            }

            public override IStatus run(IProgressMonitor monitor)
            {
                _dialog.contentProvider.reloadCache();
                _dialog.asyncUI(() =>
                {
                    _dialog.list.refresh();
                    _dialog.scheduleProgressMessageRefresh();
                });
                return Status.OK_STATUS;
            }
        }

        /// <summary>
        /// Ends the loading state once no filtering is pending.
        /// </summary>
        internal sealed class RefreshProgressMessageJob : EclipseJob
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal RefreshProgressMessageJob(FilteredItemsMultiSelectionDialog dialog) : base("RefreshProgressMessageJob")
            {
                _dialog = dialog;
                setSystem(true);
            }

            internal void scheduleProgressRefresh(IProgressMonitor monitor)
            {
                schedule();
            }

            public override IStatus run(IProgressMonitor monitor)
            {
                bool pending = _dialog.filterJob.getState() != NONE || _dialog.filterHistoryJob.getState() != NONE;
                _dialog.asyncUI(() => _dialog.setLoading(pending));
                return Status.OK_STATUS;
            }
        }

        /// <summary>
        /// Text of the list: the separator shows its name, other items the label provider's text.
        /// </summary>
        internal sealed class ItemsListLabelProvider : LabelProvider
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;
            private ILabelProvider _provider;
            private readonly ILabelDecorator _selectionDecorator;

            internal ItemsListLabelProvider(FilteredItemsMultiSelectionDialog dialog, ILabelProvider provider, ILabelDecorator selectionDecorator)
            {
                _dialog = dialog;
                _provider = provider;
                _selectionDecorator = selectionDecorator;
            }

            internal void setProvider(ILabelProvider provider)
            {
                _provider = provider;
            }

            internal ILabelDecorator getSelectionDecorator()
            {
                return _selectionDecorator;
            }

            public override Image getImage(object element)
            {
                return element is ItemsListSeparator ? null : _provider.getImage(element);
            }

            public override string getText(object element)
            {
                if (element is ItemsListSeparator separator)
                    return separator.getName();
                string text = _provider.getText(element);
                return text ?? "";
            }
        }

        /// <summary>
        /// Marks the border between history items and the other items in the list.
        /// </summary>
        internal sealed class ItemsListSeparator : java.lang.Object
        {
            private readonly string _name;

            internal ItemsListSeparator(string name)
            {
                _name = name;
            }

            internal string getName()
            {
                return _name;
            }
        }

        /// <summary>
        /// Removes the selected items from the history.
        /// </summary>
        internal sealed class RemoveHistoryItemAction : Action
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal RemoveHistoryItemAction(FilteredItemsMultiSelectionDialog dialog) : base(SideBarMessages.MenuRemove)
            {
                _dialog = dialog;
            }

            public override void run()
            {
                _dialog.removeSelectedItems(_dialog.getSelectedItems().toList());
            }
        }

        /// <summary>
        /// History items come first; within each part the subclass's comparator decides.
        /// </summary>
        internal sealed class HistoryComparator : java.lang.Object, java.util.Comparator
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal HistoryComparator(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public int compare(object o1, object o2)
            {
                bool h1 = _dialog.contentProvider.isHistoryElement(o1);
                bool h2 = _dialog.contentProvider.isHistoryElement(o2);
                if (h1 != h2)
                    return h1 ? -1 : 1;
                return _dialog.getItemsComparator().compare(_dialog.getElementName(o1), _dialog.getElementName(o2));
            }

            public java.util.Comparator thenComparing(java.util.Comparator other) => java.util.Comparator.__DefaultMethods.thenComparing(this, other);
            public java.util.Comparator reversed() => java.util.Comparator.__DefaultMethods.reversed(this);
            public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator) => java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
            public java.util.Comparator thenComparing(java.util.function.Function keyExtractor) => java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
            public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor) => java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
            public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor) => java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
            public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor) => java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
            bool java.util.Comparator.equals(object obj) => Equals(obj);
        }

        /// <summary>
        /// The description label's mnemonic moves the focus into the pattern field.
        /// </summary>
        internal sealed class TraverseListenerAnonymousInnerClassHelper : java.lang.Object, TraverseListener
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal TraverseListenerAnonymousInnerClassHelper(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public void keyTraversed(TraverseEvent e)
            {
                if (e.detail == SWT.TRAVERSE_MNEMONIC && e.doit)
                {
                    e.detail = SWT.TRAVERSE_NONE;
                    _dialog.pattern.setFocus();
                }
            }
        }

        /// <summary>
        /// Gives the pattern field the description label's text as its accessible name.
        /// </summary>
        internal sealed class AccessibleAdapterAnonymousInnerClassHelper : AccessibleAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;
            private readonly Label _label;

            internal AccessibleAdapterAnonymousInnerClassHelper(FilteredItemsMultiSelectionDialog dialog, Label label)
            {
                _dialog = dialog;
                _label = label;
            }

            public override void getName(AccessibleEvent e)
            {
                e.result = _label.getText().Replace("&", "");
            }
        }

        /// <summary>
        /// The clear icon empties the pattern, which filters again.
        /// </summary>
        internal sealed class SelectionAdapterAnonymousInnerClassHelper : SelectionAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal SelectionAdapterAnonymousInnerClassHelper(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                if (_dialog.pattern.isEnabled())
                    _dialog.pattern.setText("");
            }
        }

        /// <summary>
        /// A click on the clear icon leaves the focus in the pattern field.
        /// </summary>
        internal sealed class MouseAdapterAnonymousInnerClassHelper : MouseAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal MouseAdapterAnonymousInnerClassHelper(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public override void mouseUp(MouseEvent e)
            {
                if (_dialog.pattern.isEnabled())
                    _dialog.pattern.setFocus();
            }
        }

        /// <summary>
        /// The history entry of the list's menu is offered only when every selected item is in
        /// the history.
        /// </summary>
        internal sealed class MenuListenerAnonymousInnerClassHelper : java.lang.Object, IMenuListener
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal MenuListenerAnonymousInnerClassHelper(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public void menuAboutToShow(IMenuManager manager)
            {
                java.util.List selected = _dialog.getSelectedItems().toList();
                bool allHistory = !selected.isEmpty();
                java.util.Iterator it = selected.iterator();
                while (it.hasNext())
                    allHistory &= _dialog.contentProvider.isHistoryElement(it.next());
                _dialog.removeHistoryActionContributionItem.setVisible(allHistory);
                _dialog.removeHistoryItemAction.setEnabled(allHistory);
            }
        }

        /// <summary>
        /// The delete mark of a tag takes its item out of the pile; the focus goes to the tag that
        /// takes its place.
        /// </summary>
        internal sealed class SelectionAdapterAnonymousInnerClassHelper4 : SelectionAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;
            private readonly object _item;

            internal SelectionAdapterAnonymousInnerClassHelper4(FilteredItemsMultiSelectionDialog dialog, object item)
            {
                _dialog = dialog;
                _item = item;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                int index = _dialog.addedItems.indexOf(_item);
                _dialog.addedItems.remove(_item);
                _dialog.drawSelection(System.Math.Min(index, _dialog.addedItems.size() - 1));
            }
        }

        /// <summary>
        /// Add: the selected list items join the pile.
        /// </summary>
        internal sealed class SelectionAdapterAnonymousInnerClassHelper5 : SelectionAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal SelectionAdapterAnonymousInnerClassHelper5(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                _dialog.addSelectedItems();
            }
        }

        /// <summary>
        /// Clear All: the pile is emptied.
        /// </summary>
        internal sealed class SelectionAdapterAnonymousInnerClassHelper6 : SelectionAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal SelectionAdapterAnonymousInnerClassHelper6(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                _dialog.addedItems.clear();
                _dialog.drawSelection(-1);
            }
        }

        /// <summary>
        /// A double click (default selection) in the list adds the selected items.
        /// </summary>
        private sealed class ListSelectionListener : SelectionAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal ListSelectionListener(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                StructuredSelection selection = _dialog.getSelectedItems();
                _dialog.currentSelection = selection.toArray();
                _dialog.btnAdd.setEnabled(!selection.isEmpty());
            }

            public override void widgetDefaultSelected(SelectionEvent e)
            {
                _dialog.addSelectedItems();
            }
        }

        /// <summary>
        /// Every change of the pattern filters again.
        /// </summary>
        private sealed class PatternModifyListener : java.lang.Object, ModifyListener
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal PatternModifyListener(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public void modifyText(ModifyEvent e)
            {
                _dialog.applyFilter();
            }
        }

        private sealed class ViewMenuListener : SelectionAdapter
        {
            private readonly FilteredItemsMultiSelectionDialog _dialog;

            internal ViewMenuListener(FilteredItemsMultiSelectionDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                _dialog.showViewMenu();
            }
        }
    }
}
