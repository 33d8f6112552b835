/*
 * An abstract selection dialog that filters a table of candidate items and shows the user's chosen
 * items as a row of removable tags. Subclasses supply the description text, the filter, the
 * comparator, the content, item validation and the settings store. Editing the pattern leads to
 * applyFilter, which builds a new filter, cancels both filtering jobs and schedules the history
 * job. drawSelection rebuilds the tags from addedItems through _provider, updates the count label
 * and the Clear All and OK buttons, and then reapplies the filter. Filter history is kept in the
 * content provider and saved to and loaded from dialog settings as an XML memento string.
 */
using System.Collections;
using System.IO;
using com.daltedor.common;
using com.daltedor.utils;
using org.eclipse.core.commands;
using org.eclipse.core.net.proxy;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using org.eclipse.help;
using org.eclipse.jface.action;
using org.eclipse.jface.bindings;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.dialogs;
using org.eclipse.ui.statushandlers;
using org.eclipse.ui.views.markers;
using org.eclipse.ui.@internal;
using java.lang;
using java.util;
using List = java.util.List;
using java.util.concurrent;
using StackTrace = System.Diagnostics.StackTrace;
using Job = org.eclipse.core.runtime.jobs.Job;
using System.Diagnostics;
using com.daltedor.obvaro.bridge;
using org.eclipse.ui.handlers;
using com.daltedor.common.ui.widgets;
using com.daltedor.sharepoint.sidebar.toolkit;
using System.Collections.Generic;
using System.Collections.Concurrent;
using com.daltedor.sharepoint.sidebar.controls;
using org.eclipse.swt.browser;
using org.eclipse.jface.window;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public abstract partial class FilteredItemsMultiSelectionDialog : SelectionStatusDialog
    {

        /// <summary>
        /// Keys into IDialogSettings. restoreDialog reads SHOW_STATUS_LINE and HISTORY_SETTINGS,
        /// and storeDialog uses HISTORY_SETTINGS both as the memento root name and as the key it
        /// writes to.
        /// </summary>
        private string DIALOG_BOUNDS_SETTINGS = "DialogBoundsSettings";
        private string SHOW_STATUS_LINE = "ShowStatusLine";
        private string HISTORY_SETTINGS = "History";
        private string DIALOG_HEIGHT = "DIALOG_HEIGHT";
        private string DIALOG_WIDTH = "DIALOG_WIDTH";

        /// <summary>
        /// Selection modes passed to setInitialPattern together with the initial text; the
        /// selectionMode field starts at NONE.
        /// </summary>
        public const int NONE = 0;
        public const int CARET_BEGINNING = 1;
        public const int FULL_SELECTION = 2;

        /// <summary>
        /// Single-line search box built by createHeader, with a 128-character limit and a hint
        /// text.
        /// </summary>
        internal StyledTextWithHint pattern;

        private Label btnClearPattern;

        private TableViewer list;

        private ScrolledPanel selectionContainer;

        private ILabelProvider detailsLabelProvider;

        private ItemsListLabelProvider itemsListLabelProvider;

        private MenuManager menuManager;

        private bool multi = false;

        private ToolBar toolBar;

        private ToolItem toolItem;

        private RemoveHistoryItemAction removeHistoryItemAction;

        private ActionContributionItem removeHistoryActionContributionItem;

        private IStatus status;

        private RefreshCacheJob refreshCacheJob;

        private RefreshProgressMessageJob refreshProgressMessageJob;

        protected internal AnimatedLabel progressLabel;

        private object[] currentSelection;

        /// <summary>
        /// Items the user has chosen. drawSelection draws one tag per entry, and the size of the
        /// list sets the count text and whether Clear All and OK are enabled.
        /// </summary>
        private List addedItems;

        private ContentProvider contentProvider;

        private FilterHistoryJob filterHistoryJob;

        private FilterJob filterJob;

        /// <summary>
        /// Filter currently in effect, replaced on every applyFilter call; it is null when
        /// createFilter returns null.
        /// </summary>
        private ItemsFilter filter;

        /// <summary>
        /// Cached result of the last completed filtering pass, paired with lastCompletedFilter;
        /// clearCache resets both to null.
        /// </summary>
        private List lastCompletedResult = null;

        private ItemsFilter lastCompletedFilter = null;

        private string initialPatternText = null;

        private int selectionMode = NONE;

        private ItemsListSeparator itemsListSeparator;

        private static string EMPTY_STRING = "";

        /// <summary>
        /// Cleared by clearCache and by removeSelectedItems before the content provider is reset or
        /// refreshed.
        /// </summary>
        private bool refreshWithLastSelection = false;

        private IHandlerActivation showViewHandler;
        private Label itemsIndicator;
        private Label loadingLabel;
        private Button btnClearAll;
        private Button btnAdd;
        private Listener accelerator;

        /// <summary>
        /// Supplies the name, image and tooltip for every tag that drawSelection creates, so it
        /// must be set before any tags are drawn.
        /// </summary>
        protected internal FavoritePickerProvider _provider;
		
        /// <summary>
        /// Resets the content provider and forgets the last completed filter and result, so no
        /// cached pass is kept for the next filtering.
        /// </summary>
        public virtual void clearCache()
        {
            lastCompletedFilter = null;
            contentProvider.reset();
            lastCompletedResult = null;
            this.refreshWithLastSelection = false;
        }

        /// <summary>
        /// The replacement filter is built before both jobs are cancelled, so any run started for
        /// the previous pattern is asked to stop before the field changes. Only the history job is
        /// scheduled here, and nothing is scheduled when createFilter returns null.
        /// </summary>
        protected internal virtual void applyFilter()
        {
            ItemsFilter newFilter = createFilter();
            filterHistoryJob.cancel();
            filterJob.cancel();
            filter = newFilter;
            if (filter != null)
            {
                filterHistoryJob.schedule();
            }
        }

        /// <summary>
        /// Created lazily on first use around a plain LabelProvider, with null as the third
        /// argument; later calls return the same instance.
        /// </summary>
        private ItemsListLabelProvider getItemsListLabelProvider()
        {
            if (itemsListLabelProvider == null)
                this.itemsListLabelProvider = new ItemsListLabelProvider(this, new LabelProvider(), null);
            return itemsListLabelProvider;
        }

        /// <summary>
        /// Builds a two-column header with the description label on the left and, on the right, a
        /// composite holding the search box and a clear icon. Returns the description label.
        /// </summary>
        private Label createHeader(Composite parent)
        {
            Composite header = new Composite(parent, SWT.NONE);
            GridData data = new GridData(SWT.FILL, SWT.FILL, true, false);
            GridLayout layout = new GridLayout()
            {
                numColumns = 2,
                horizontalSpacing = 0,
                marginWidth = 0,
                marginHeight = 0,
                marginRight = 0,
                makeColumnsEqualWidth = false
            };
            header.setLayout(layout);
            header.setLayoutData(data);

            Label label = new Label(header, SWT.NONE);
            label.setText(getDescriptionText());
            label.addTraverseListener(new TraverseListenerAnonymousInnerClassHelper(this));
            label.setLayoutData(new GridData(SWT.FILL, GridData.CENTER, true, false));

            Composite asdf = new Composite(header, SWT.NONE);
            asdf.setBackground(JUIUtil.getCSSColor("dialog-default-background"));
            GridData searchData = new GridData(SWT.FILL, SWT.CENTER, true, false)
            {
                horizontalAlignment = SWT.END
            };
            asdf.setLayoutData(searchData);
            asdf.setLayout(new GridLayout(2, false) { marginHeight = 1, marginWidth = 1});
            asdf.setLayoutData(new GridData(SWT.FILL, GridData.CENTER, true, false));
            // INHERIT_FORCE makes the search box and the clear icon take this composite's white
            // background.
            asdf.setBackground(parent.getDisplay().getSystemColor(SWT.COLOR_WHITE));
            asdf.setBackgroundMode(SWT.INHERIT_FORCE);
            this.pattern = new StyledTextWithHint(asdf, SWT.SINGLE | SWT.SEARCH);
            pattern.setHint(SideBarMessages.TypeHereToFilter);
            pattern.setTextLimit(128);
            pattern.getAccessible().addAccessibleListener(new AccessibleAdapterAnonymousInnerClassHelper(this, label));
            GridData patternGd = new GridData(SWT.FILL, SWT.FILL, true, false)
            {
                widthHint = JUIUtil.scale(130)
            };
            pattern.setLayoutData(patternGd);

            DisablingSupportedLabel clearIcon = new DisablingSupportedLabel(asdf, FabricImages.clear);
            clearIcon.addSelectionListener(new SelectionAdapterAnonymousInnerClassHelper(this));
            clearIcon.setToolTipText(SideBarMessages.Clear);
            clearIcon.addMouseListener(new MouseAdapterAnonymousInnerClassHelper(this));

            return label;
        }

        /// <summary>
        /// Gives the table a context menu with a single remove-history action. list must already
        /// exist, because its table receives the menu.
        /// </summary>
        private void createPopupMenu()
        {
            removeHistoryItemAction = new RemoveHistoryItemAction(this);
            removeHistoryActionContributionItem = new ActionContributionItem(removeHistoryItemAction);

            MenuManager popupMenuManager = new MenuManager();
            popupMenuManager.add(removeHistoryActionContributionItem);
            popupMenuManager.addMenuListener(new MenuListenerAnonymousInnerClassHelper(this));
            Menu menu = popupMenuManager.createContextMenu(this.getShell());
            list.getTable().setMenu(menu);
        }

        /// <summary>
        /// Builds a four-column row holding the Add and Clear All buttons, which share two equal
        /// columns of their own, then an animated progress label that starts at once, then the
        /// loading text. Returns the progress label.
        /// </summary>
        private Label createLabels(Composite parent)
        {
            GridLayout layout = new GridLayout()
            {
                numColumns = 4,
                marginWidth = 0,
                marginRight = 0,
                marginLeft = 0,
                makeColumnsEqualWidth = false
            };

            Composite labelComposite = new Composite(parent, SWT.NONE);
            labelComposite.setLayoutData(new GridData(SWT.FILL, GridData.CENTER, true, false));
            labelComposite.setLayout(layout);

            Composite buttons = new Composite(labelComposite, SWT.NONE);
            GridLayout buttonLayout = new GridLayout(2, true)
            {
                marginWidth = 0,
                marginRight = 0,
                marginLeft = 0
            };
            buttons.setLayout(buttonLayout);
            buttons.setLayoutData(new GridData(SWT.BEGINNING, GridData.CENTER, false, false));

            btnAdd = new Button(buttons, SWT.NONE);
            btnAdd.setText(SideBarMessages.SelectSitesButton);
            btnAdd.setImage(FabricImages.plus.getImage());
            btnAdd.addSelectionListener(new SelectionAdapterAnonymousInnerClassHelper5(this));
            btnAdd.setLayoutData(new GridData(SWT.FILL, GridData.CENTER, false, false));

            btnClearAll = new Button(buttons, SWT.NONE);
            btnClearAll.setText(SideBarMessages.ClearAllButton);
            btnClearAll.setImage(FabricImages.clear.getImage());
            btnClearAll.addSelectionListener(new SelectionAdapterAnonymousInnerClassHelper6(this));
            btnClearAll.setLayoutData(new GridData(SWT.FILL, GridData.CENTER, false, false));

            progressLabel = AnimatedLabel.forAjax(labelComposite);
            progressLabel.setLayoutData(new GridData(SWT.RIGHT, SWT.FILL, true, true));
            progressLabel.start();

            loadingLabel = new Label(labelComposite, SWT.NONE);
            loadingLabel.setText(SideBarMessages.LoadingMessage + " " + " ");
            loadingLabel.setLayoutData(new GridData(SWT.RIGHT, SWT.CENTER, false, true));

            return progressLabel;
        }

        protected internal virtual void addListFilter(ViewerFilter filter)
        {
            contentProvider.addFilter(filter);
        }

        protected internal virtual void restoreDialog(IDialogSettings settings)
        {
            // When no value is stored the status line defaults to visible. A stored false gives 0
            // and hides selectionContainer, and a stored true gives 1 and shows it.
            int showStatusLine = 1;
            if (settings.get(SHOW_STATUS_LINE) != null)
            {
                showStatusLine = settings.getBoolean(SHOW_STATUS_LINE) ? 1 : 0;
            }
            selectionContainer.setVisible(showStatusLine != 0);

            string setting = settings.get(HISTORY_SETTINGS);
            if (setting != null)
            {
                try
                {
                    // History is held as an XML string under HISTORY_SETTINGS. If parsing or
                    // loading throws WorkbenchException, the error goes to StatusManager and the
                    // dialog continues.
                    XMLMemento memento = XMLMemento.createReadRoot(new java.io.StringReader(setting));
                    contentProvider.loadHistory(memento);
                }
                catch (WorkbenchException e)
                {
                    StatusManager.getManager().handle(new Status(org.eclipse.core.runtime.IStatus_Fields.ERROR, "org.eclipse.ui", org.eclipse.core.runtime.IStatus_Fields.ERROR, WorkbenchMessages.FilteredItemsSelectionDialog_restoreError, e));
                }
            }
        }

        /// <summary>
        /// Has the content provider write its history into a fresh memento, serializes it to a
        /// string and stores it under HISTORY_SETTINGS.
        /// </summary>
        protected internal virtual void storeDialog(IDialogSettings settings)
        {
            XMLMemento memento = XMLMemento.createWriteRoot(HISTORY_SETTINGS);
            contentProvider.saveHistory(memento);
            java.io.StringWriter writer = new java.io.StringWriter();
            try
            {
                memento.save(writer);
                settings.put(HISTORY_SETTINGS, writer.getBuffer().toString());
            }
            catch (java.io.IOException e)
            {
                StatusManager.getManager().handle(new Status(org.eclipse.core.runtime.IStatus_Fields.ERROR, "org.eclipse.ui", org.eclipse.core.runtime.IStatus_Fields.ERROR, WorkbenchMessages.FilteredItemsSelectionDialog_storeError, e));
            }
        }

        /// <summary>
        /// Returns the table selection without its separator row. Only the first ItemsListSeparator
        /// found is removed: for example, a selection of [a, separator, b] becomes [a, b].
        /// </summary>
        protected internal virtual org.eclipse.jface.viewers.StructuredSelection getSelectedItems()
        {
            StructuredSelection selection = (StructuredSelection)list.getSelection();

            List selectedElements = selection.toList();
            object separator = null;
            foreach (var element in selection)
            {
                if (element is ItemsListSeparator)
                {
                    separator = element;
                    break;
                }
            }

            // When no separator is selected, the selection is wrapped again without copying.
            if (separator == null)
                return new StructuredSelection(selectedElements);

            java.util.ArrayList listElements = new java.util.ArrayList(selectedElements);
            listElements.remove(separator);
            return new StructuredSelection(listElements);
        }

        abstract internal string getDescriptionText();

        abstract internal bool showToolBar();

        abstract internal string getDropDownText();

        protected internal virtual void fillViewMenu(IMenuManager menuManager)
        {
        }

        /// <summary>
        /// Refreshes list of chosen items.
        /// </summary>
        private void drawSelection(int selIndex)
        {
            // All widget work is skipped once the table is disposed, but applyFilter below still
            // runs.
            if (JUIUtil.notDisposed(list.getTable()))
            {
                // Existing tags are disposed first, so the pile is rebuilt from addedItems on
                // every call.
                clearPile();
                foreach (object item in addedItems)
                {
                    string txt = _provider.getElementName(item);
                    Image img = _provider.getImage(item);
                    string toolTip = _provider.getToolTipText(item);
                    TagLabel ticket = new TagLabel(selectionContainer);
                    ticket.setText(txt);
                    ticket.setImage(img);
                    ticket.setLabelToolTip(toolTip);
                    ticket.setRemoveToolTip(ShareDialogMessages.ShareDialog_Remove);
                    ticket.addDeleteClickListener(new SelectionAdapterAnonymousInnerClassHelper4(this, item));
                    // selIndex is counted down once per tag, so the tag at that position gets
                    // focus. For example, 2 focuses the third tag, and a negative value focuses
                    // none.
                    if (selIndex-- == 0) 
                        ticket.setFocus();
                }
                itemsIndicator.setText(JTextUtil.format(SideBarMessages.SelectionIndicator, new object[] { Integer.valueOf(addedItems.size()) }));
                btnClearAll.setEnabled(!addedItems.isEmpty());
                getOkButton().setEnabled(!addedItems.isEmpty());
                selectionContainer.layout();
            }
            applyFilter();
        }

        /// <summary>
        /// Disposes every child control of selectionContainer, not only tags.
        /// </summary>
        public virtual void clearPile()
        {
            Control[] children = selectionContainer.getChildren();
            foreach (Control child in children)
                child.dispose();
            
        }

        private ILabelDecorator getListSelectionLabelDecorator()
        {
            return getItemsListLabelProvider().getSelectionDecorator();
        }

        private void refreshDetails()
        {
        }

        /// <summary>
        /// Keeps the status in a field and does nothing more with it here.
        /// </summary>
        protected internal override void updateStatus(IStatus status)
        {
            this.status = status;
        }

        
        public virtual void scheduleProgressMessageRefresh()
        {
            // A progress refresh is requested only when neither the filter job nor the progress
            // job is running. For example, a call made while filterJob runs is ignored.
            if (filterJob.getState() != Job.RUNNING && refreshProgressMessageJob.getState() != Job.RUNNING)
                refreshProgressMessageJob.scheduleProgressRefresh(null);
        }

        protected internal virtual void accessedHistoryItem(object item)
        {
            contentProvider.addHistoryElement(item);
        }

        abstract protected internal Control createExtendedContentArea(Composite c);

        abstract protected internal IStatus validateItem(object obj);

        abstract protected internal ItemsFilter createFilter();

        abstract protected internal Comparator getItemsComparator();

        /// <summary>
        /// Subclasses add the items that match the given filter to the content provider and report
        /// progress on the monitor.
        /// </summary>
        abstract protected internal void fillContentProvider(AbstractContentProvider fimsdacp, ItemsFilter @if, IProgressMonitor ipm);
        
        /// <summary>
        /// Only records the text and the mode; nothing is applied to the search box here.
        /// </summary>
        public virtual void setInitialPattern(string text, int selectionMode)
        {
            initialPatternText = text;
            this.selectionMode = selectionMode;
        }

        abstract public string getElementName(object obj);

        protected internal virtual object removeHistoryItem(object item)
        {
            return contentProvider.removeHistoryElement(item);
        }

        abstract protected internal IDialogSettings getDialogSettings();

        /// <summary>
        /// Removes each item from history, then clears refreshWithLastSelection before the content
        /// provider refreshes.
        /// </summary>
        private void removeSelectedItems(List items)
        {
            foreach (object item in items)
                removeHistoryItem(item);
            refreshWithLastSelection = false;
            contentProvider.refresh();
        }

        private static bool showColoredLabels()
        {
            // Reads the workbench preference USE_COLORED_LABELS.
            return PlatformUI.getPreferenceStore().getBoolean("USE_COLORED_LABELS");
        }

        private Comparator getHistoryComparator()
        {
            return new HistoryComparator(this);
        }

        /// <summary>
        /// Builds the context menu from menuManager on every call and places it under the toolbar
        /// item. For example, item bounds x=10, y=5, height=20 give the point (10, 25) in toolbar
        /// coordinates, which is then converted to display coordinates.
        /// </summary>
        private void showViewMenu()
        {
            Menu menu = menuManager.createContextMenu(this.getShell());
            Rectangle bounds = toolItem.getBounds();

            Point topLeft = new Point(bounds.x, bounds.y + bounds.height);
            topLeft = toolBar.toDisplay(topLeft);
            menu.setLocation(topLeft.x, topLeft.y);
            menu.setVisible(true);
        }
    }

}
