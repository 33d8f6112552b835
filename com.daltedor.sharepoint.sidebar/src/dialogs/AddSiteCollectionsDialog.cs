/*
 * Shows the site collections reachable from one site configuration in a two-column dialog: a table
 * of rows on the left and up and down arrow buttons on the right. The table's content provider
 * fetches the collections once and caches them in an array. Clicking the Name header sorts that
 * array in place, and the arrows swap neighbouring entries in it. After either change, refresh
 * sets the same input again to redraw the table, restores the selection and updates which buttons
 * are enabled. Arrow keys move focus between the OK and Cancel buttons by button id.
 */
using System;
using System.Diagnostics;
using org.eclipse.core.runtime;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using org.eclipse.ui.views.markers;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public class AddSiteCollectionsDialog : org.eclipse.jface.dialogs.Dialog
    {
        /// <summary>
        /// createButton finds a button's neighbours by adding and subtracting one from its id, so
        /// arrow-key focus movement between OK and Cancel relies on these ids being consecutive.
        /// </summary>
        public const int OK = 0;
        public const int CANCEL = 1;

        static Logger Log = Logger.getLogger(typeof(AddSiteCollectionsDialog).FullName);

        /// <summary>
        /// Used as the viewer input and as the cache key of the content provider, and passed to the
        /// resource provider when the row icon is built.
        /// </summary>
        ISiteConfiguration _config;

        Table _collectionsTable;
        TableViewer _collectionsViewer;
        Button _okButton;
        Button _cancelButton;
        Button _upButton;
        Button _downButton;
        int _selectionIndex = -1;

        MnemonicsManager _mnemonicsManager;

        public AddSiteCollectionsDialog(Shell parentShell, ISiteConfiguration config) : base(parentShell)
        {
            _mnemonicsManager = new MnemonicsManager(Log);
            _config = config;
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            newShell.setText(DialogMessages.AddSiteCollectionsDialogTitle);
            newShell.setImage(null);
        }

        protected internal override Control createDialogArea(Composite parent)
        {
            // The grid has two columns: the table fills the first cell and the column of arrow
            // buttons fills the second.
            Composite composite = (Composite)base.createDialogArea(parent);
            GridLayout layout = new GridLayout();
            layout.numColumns = 2;
            composite.setLayout(layout);

            // The table is built before the arrow buttons, so the first refresh inside createTable
            // runs while _upButton and _downButton are still null.
            createTable(composite);

            Composite buttonsComposite = new Composite(composite, SWT.NONE);
            GridData buttonCompositeGD = new GridData(GridData.FILL_BOTH);
            buttonCompositeGD.verticalIndent = JUIUtil.scale(20);
            buttonsComposite.setLayoutData(buttonCompositeGD);
            GridLayout layout2 = new GridLayout();
            layout2.numColumns = 1;
            buttonsComposite.setLayout(layout2);

            createOrderButtons(buttonsComposite);

            return composite;
        }

        void createTable(Composite composite)
        {
            // MULTI lets the user select several rows, but the arrows are enabled only when
            // exactly one row is selected.
            _collectionsTable = new Table(composite, SWT.MULTI | SWT.H_SCROLL | SWT.V_SCROLL | SWT.FULL_SELECTION | SWT.BORDER);

            _collectionsTable.setHeaderVisible(true);
            _collectionsTable.setLinesVisible(false);

            GridData collectionsGridData = new GridData(GridData.FILL_BOTH);
            collectionsGridData.heightHint = JUIUtil.scale(180);
            collectionsGridData.widthHint = JUIUtil.scale(500);
            _collectionsTable.setLayoutData(collectionsGridData);

            // Column 0 has no header text, only an image and a tooltip; the label provider puts
            // the site icon in this column and leaves its text empty.
            TableColumn selectColumn = new TableColumn(_collectionsTable, SWT.LEFT);

            selectColumn.setImage(FabricImages.SelectColumn.getImage());
            selectColumn.setToolTipText(DialogMessages.AddSiteCollectionsDialogColumnChoose);

            selectColumn.setResizable(false);
            selectColumn.setWidth(JUIUtil.scale(30));

            // Both columns pass sorted=true, so each call moves the sort indicator. The Url column
            // is created last, so it ends up as the table's sort column, with direction UP.
            bool sorted = true;
            TableColumn colName = createTableColumn(SWT.LEFT, DialogMessages.AddSiteCollectionsDialogColumnName, JUIUtil.scale(150), "Name", sorted);
            // Only the Name header gets a click listener, so clicking the Url header does not
            // re-sort the rows.
            addColumnSelectionListener(colName);

            TableColumn colUrl = createTableColumn(SWT.LEFT, DialogMessages.AddSiteCollectionsDialogColumnUrl, JUIUtil.scale(350), "Url", sorted);

            _collectionsTable.addSelectionListener(new TableSelectionListener(this));

            // The viewer wraps the table created above and fills its items from the content and
            // label providers.
            _collectionsViewer = new TableViewer(_collectionsTable);

            _collectionsViewer.setContentProvider(new CollectionsContentProvider(this));

            _collectionsViewer.setLabelProvider(new CollectionsLabelProvider(this));

            // This first fill selects nothing; the OK, Cancel and arrow buttons do not exist yet.
            refresh(-1, null);
        }

        void createOrderButtons(Composite parent)
        {
            SelectionAdapter arrowAdapter = new ArrowSelectionListener(this);

            _upButton = new Button(parent, SWT.NONE);
            Font arrowsFont = JUIUtil.getFontFromCache("Lucida Sans Unicode", SWT.NORMAL);
            _upButton.setFont(arrowsFont);
            _upButton.setText("▲");
            _upButton.addSelectionListener(arrowAdapter);

            _downButton = new Button(parent, SWT.NONE);
            _downButton.setFont(arrowsFont);
            _downButton.setText("▼");
            _downButton.addSelectionListener(arrowAdapter);
        }

        TableColumn createTableColumn(int style, String title, int width, String sortByProp, bool sorted)
        {
            TableColumn column = new TableColumn(_collectionsTable, style);
            column.setText(title);
            column.setResizable(true);
            column.setWidth(width);
            column.setData(sortByProp);

            if (sorted)
            {
                _collectionsTable.setSortColumn(column);
                _collectionsTable.setSortDirection(SWT.UP);
            }
            return column;
        }

        void addColumnSelectionListener(TableColumn column)
        {
            column.addSelectionListener(new ColumnSelectionListener(this));
        }

        void refresh(int newSelection, ContentSite selectedSite)
        {
            // The provider keeps the rows it fetched from the portal while the input stays the
            // same, so setting it again rebuilds the table in the order the arrows or the name
            // column gave them.
            _collectionsViewer.setInput(_config);

            // The selection is matched by access URL rather than by index because sorting moves
            // rows. If no row matches, newSelection stays -1 and no row is selected.
            if (selectedSite != null)
            {
                // A caller passes either an index or a site, never both; the site path overwrites
                // newSelection.
                Debug.Assert(newSelection < 0);
                TableItem[] items = _collectionsTable.getItems();
                for (int i = 0; i < items.Length; i++)
                {
                    ContentSite site = (ContentSite)items[i].getData();
                    if (selectedSite.getAccessUrl().Equals(site.getAccessUrl()))
                    {
                        newSelection = i;
                        break;
                    }
                }
            }

            _selectionIndex = newSelection;

            _collectionsTable.deselectAll();
            // Any index outside 0 to count-1, including -1, leaves the table with no row selected
            // after deselectAll.
            if (newSelection >= 0 && newSelection < _collectionsTable.getItemCount())
            {
                _collectionsTable.setSelection(newSelection);
            }

            _collectionsTable.setFocus();

            refreshButtons();
        }

        void refreshButtons()
        {
            // The null checks are needed because refreshButtons also runs during the first
            // refresh, before the button bar and the arrow buttons are created.
            if (_okButton != null)
            {
                _okButton.setEnabled(false);
            }
            if (_upButton != null)
            {
                // For example, with three rows and row 0 selected, Up is disabled and Down is
                // enabled. With two rows selected, both are disabled.
                _upButton.setEnabled(_collectionsTable.getItemCount() > 1 && _collectionsTable.getSelectionCount() == 1 && _collectionsTable.getSelectionIndices()[0] != 0);
            }
            if (_downButton != null)
            {
                _downButton.setEnabled(_collectionsTable.getItemCount() > 1 && _collectionsTable.getSelectionCount() == 1 && _collectionsTable.getSelectionIndices()[0] != (_collectionsTable.getItemCount() - 1));
            }

            if (_cancelButton != null)
            {
                // Cancel is made the default button again after every refresh, so pressing Enter
                // in the dialog triggers Cancel.
                getShell().setDefaultButton(_cancelButton);
            }
        }

        protected internal override Button createButton(Composite parent, int id, String label, bool defaultButton)
        {
            // OK (0) gets previous -1 and next 1, and Cancel (1) gets previous 0 and next 2. For
            // ids with no button, getButton returns null, and the key listener ignores that.
            int previousButtonId = id - 1;
            int nextButtonId = id + 1;

            Button newButton = base.createButton(parent, id, label, defaultButton);
            newButton.addKeyListener(new ButtonKeyListener(this, nextButtonId, previousButtonId));

            return newButton;
        }

        protected internal override void createButtonsForButtonBar(Composite parent)
        {
            // Labels pass through _mnemonicsManager.assign before the buttons are created. Only
            // Cancel is created as the default button.
            _okButton = createButton(parent, OK, _mnemonicsManager.assign(DialogMessages.AddSiteCollectionsDialogButtonOk), false);
            _cancelButton = createButton(parent, CANCEL, _mnemonicsManager.assign(DialogMessages.AddSiteCollectionsDialogButtonCancel), true);
            // This runs again now that the button bar exists, so the OK state and the default
            // button are applied.
            refreshButtons();
        }

        /// <summary>
        /// 	Configures the given column so that the table gets sorted by this column when
        /// 	selected and the colum will get a sort order indicator.
        /// </summary>
        /// <param name="column"> the column to configure </param>
        void tableColumnClicked(TableColumn column)
        {
            Table table = column.getParent();

            // A click on the column that already shows the indicator only flips the direction.
            if (Object.ReferenceEquals(column, table.getSortColumn()))
            {
                // already selected
                table.setSortDirection(table.getSortDirection() == SWT.DOWN ? SWT.UP : SWT.DOWN);
            }
            else
            {
                // first time column was selected
                table.setSortColumn(column);
                // The first click on a column sorts it descending. The Url column starts as the
                // sort column, so the first Name click gives direction -1 and sorts names Z to A;
                // a second click flips to UP and sorts A to Z.
                table.setSortDirection(SWT.DOWN);
            }

            // Only a single selected row is remembered for reselection after sorting; a multiple
            // selection is dropped.
            TableItem[] selected = _collectionsTable.getSelection();
            ContentSite selectedSite = null;
            if (selected != null && selected.Length == 1)
            {
                selectedSite = (ContentSite)selected[0].getData();
            }

            // The provider's rows are sorted by the column's property in the shown direction.
            object[] rows = ((IStructuredContentProvider)_collectionsViewer.getContentProvider()).getElements(_config);
            // getElements returns the provider's cached array itself, so Array.Sort reorders the
            // cache in place, and the setInput in refresh shows the new order.
            int direction = table.getSortDirection() == SWT.UP ? 1 : -1;
            // The column data is the property string stored by createTableColumn: "Url" sorts by
            // URL, and any other value sorts by name.
            Func<object, string> text = site => "Url".Equals(column.getData()) ? ((ContentSite)site).getUrl() : ((ContentSite)site).getName();
            // The comparison follows the current culture and ignores case; multiplying by -1
            // reverses the order.
            Array.Sort(rows, (a, b) => direction * String.Compare(text(a), text(b), StringComparison.CurrentCultureIgnoreCase));

            refresh(-1, selectedSite);
        }

        protected internal override void buttonPressed(int buttonId)
        {
            switch (buttonId) {
                case OK:
                    break;

                case CANCEL:
                    // Cancel stores return code 1 before closing, and open then reports that code.
                    setReturnCode(buttonId);
                    close();
                    return;
            }
        }

        /// <summary>
        /// Each change of row selection re-evaluates which arrow buttons are enabled.
        /// </summary>
        class TableSelectionListener : SelectionAdapter
        {
            readonly AddSiteCollectionsDialog _dialog;

            public TableSelectionListener(AddSiteCollectionsDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                _dialog.refreshButtons();
            }
        }

        class ColumnSelectionListener : SelectionAdapter
        {
            readonly AddSiteCollectionsDialog _dialog;

            public ColumnSelectionListener(AddSiteCollectionsDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                // e.widget is the header column the listener was attached to.
                _dialog.tableColumnClicked((TableColumn)e.widget);
            }
        }

        /// <summary>
        /// One instance serves both arrow buttons and tells them apart by comparing e.widget with
        /// _upButton.
        /// </summary>
        class ArrowSelectionListener : SelectionAdapter
        {
            readonly AddSiteCollectionsDialog _dialog;

            public ArrowSelectionListener(AddSiteCollectionsDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                Table table = _dialog._collectionsTable;
                // The sort indicator is cleared because the order has been set by hand and no
                // longer follows a sort. The next Name click then counts as a first click and
                // sorts descending.
                table.setSortColumn(null);
                // getSelectionIndex returns -1 when nothing is selected.
                int currentIndex = table.getSelectionIndex();

                int newIndex = e.widget == _dialog._upButton ? currentIndex - 1 : currentIndex + 1;

                // Clamping keeps the target in range. For example, with three rows, Down on index
                // 2 gives 3, which is clamped back to 2; the indexes are then equal and nothing
                // moves.
                if (newIndex < 0)
                    newIndex = 0;
                if (newIndex >= table.getItemCount())
                    newIndex = table.getItemCount() - 1;

                if (currentIndex == newIndex)
                {
                    return;
                }

                // The row is moved in the provider's rows, then selected at its new place.
                object[] rows = ((IStructuredContentProvider)_dialog._collectionsViewer.getContentProvider()).getElements(_dialog._config);
                // Arrays.asList gives a list backed by the array, so the swap writes through to
                // the provider's cache. For example, rows [A,B,C] with B selected and Up pressed
                // become [B,A,C], and refresh selects index 0.
                java.util.Collections.swap(java.util.Arrays.asList(rows), currentIndex, newIndex);
                _dialog.refresh(newIndex, null);
            }
        }

        /// <summary>
        /// Moves keyboard focus to the button whose id is one above (Down or Right arrow) or one
        /// below (Up or Left arrow) the pressed button's id.
        /// </summary>
        class ButtonKeyListener : KeyAdapter
        {
            readonly AddSiteCollectionsDialog _dialog;
            readonly int _nextButtonId;
            readonly int _previousButtonId;

            public ButtonKeyListener(AddSiteCollectionsDialog dialog, int nextButtonId, int previousButtonId)
            {
                _dialog = dialog;
                _nextButtonId = nextButtonId;
                _previousButtonId = previousButtonId;
            }

            public override void keyPressed(KeyEvent e)
            {
                Button buttonToFocus = null;

                switch (e.keyCode)
                {
                    case SWT.ARROW_DOWN:
                    case SWT.ARROW_RIGHT:
                        buttonToFocus = _dialog.getButton(_nextButtonId);
                        break;
                    case SWT.ARROW_UP:
                    case SWT.ARROW_LEFT:
                        buttonToFocus = _dialog.getButton(_previousButtonId);
                        break;
                }

                if (buttonToFocus != null)
                {
                    buttonToFocus.setFocus();
                }
            }
        }

        /// <summary>
        /// Supplies an icon for column 0 and text for the other columns; the listener methods do
        /// nothing, and isLabelProperty returns false, so no property change triggers a label
        /// update.
        /// </summary>
        class CollectionsLabelProvider : ITableLabelProvider
        {
            readonly AddSiteCollectionsDialog _dialog;

            public CollectionsLabelProvider(AddSiteCollectionsDialog dialog)
            {
                _dialog = dialog;
            }

            public virtual void removeListener(ILabelProviderListener listener)
            {
            }

            public virtual bool isLabelProperty(object element, string property)
            {
                return false;
            }

            public virtual void dispose()
            {
            }

            public virtual void addListener(ILabelProviderListener listener)
            {
            }

            public virtual string getColumnText(object obj, int index)
            {
                switch (index)
                {
                    // Column 1 shows the name and column 2 the URL; column 0, and any other index,
                    // gets empty text.
                    case 1: return ((ContentSite)obj).getName();
                    case 2: return ((ContentSite)obj).getUrl();
                }
                return "";
            }

            public virtual Image getColumnImage(object obj, int index)
            {
                // The icon depends only on the dialog's configuration, not on the row, so every
                // row shows the same icon.
                if (index == 0)
                    return ResourceProvider.instance(_dialog._config).getSiteIcon(_dialog._config, ImgType.General);

                return null;
            }
        }

        /// <summary>
        /// Holds the fetched collections in m_elements from the first getElements call until a
        /// different input arrives.
        /// </summary>
        class CollectionsContentProvider : IStructuredContentProvider
        {
            object[] m_elements;
            readonly AddSiteCollectionsDialog _dialog;

            public CollectionsContentProvider(AddSiteCollectionsDialog dialog)
            {
                _dialog = dialog;
            }

            ContentSite[] getSiteCollections(ISiteConfiguration config)
            {
                ContentSite[] collections = null;

                try
                {
                    // If no site is found or the lookup throws, the error is logged and an empty
                    // array is returned, so the table shows no rows instead of failing.
                    ContentSite site = UserProfileHelper.getSiteForConfig(config);
                    if (site == null)
                    {
                        Log.severe("AddSiteCollectionsAction cannot get site for: " + config.getSiteUrl());
                    }
                    else
                    {
                        collections = site.getSiteCollections(null);
                    }
                }
                catch (Exception e)
                {
                    Log.log(Level.SEVERE, "AddSiteCollectionsAction failed to get site collections for: " + config.getSiteUrl(), e);
                }
                // A null result from getSiteCollections is also turned into an empty array, so
                // callers never receive null.
                return collections == null ? new ContentSite[0] : collections;
            }

            public virtual object[] getElements(object configuration)
            {
                // The result is cached until the input changes, so repeated getElements calls
                // within one input do not query the portal again.
                if (m_elements == null)
                {
                    m_elements = getSiteCollections((ISiteConfiguration)configuration);
                }
                return m_elements;
            }

            public virtual void dispose()
            {
            }

            public virtual void inputChanged(Viewer viewer, object oldInput, object newInput)
            {
                // This is a reference comparison: only a different configuration object clears the
                // cache, and the next getElements call then fetches the collections again.
                if (newInput != oldInput)
                    m_elements = null;
            }
        }
    }
}
