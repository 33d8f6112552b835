using com.daltedor.common;
using org.eclipse.core.runtime;
using org.eclipse.jface.action;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;
using Exception = System.Exception;
using Logger = java.util.logging.Logger;
using Level = java.util.logging.Level;

using Dialog = org.eclipse.jface.dialogs.Dialog;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Dialog showing the entries of a view model in a table: the view model is initialised on a
    /// worker thread when the dialog opens, then the table is filled. Selected entries can be
    /// removed (after confirmation) and, where the view model offers choices, the option column
    /// of a row can be changed in place.
    /// </summary>
    public abstract class BaseTableDialog : Dialog
    {
        private static readonly Logger Log = Logger.getLogger(typeof(BaseTableDialog).FullName);

        protected internal SideBarViewPart _sidebar;

        protected internal BaseTableDialogViewModel viewModel;

        protected internal Table _table;

        protected internal Button _removeRow;

        private bool _uiDisabled;

        protected BaseTableDialog(SideBarViewPart sidebar, BaseTableDialogViewModel viewModel) : base(sidebar.getDialogsShell())
        {
            _sidebar = sidebar;
            this.viewModel = viewModel;
        }

        protected internal override void configureShell(Shell newShell)
        {
            base.configureShell(newShell);
            newShell.setText(viewModel.getDialogTitle());
        }

        public override void create()
        {
            base.create();
            fillTable(true);
        }

        /// <summary>
        /// The table with one column per view-model column. With actions, its selection drives
        /// the remove button and its context menu offers getMenuActions.
        /// </summary>
        protected internal virtual Table createTable(Composite parent, bool withActions)
        {
            Table table = new Table(parent, SWT.BORDER | SWT.FULL_SELECTION | SWT.V_SCROLL | (withActions ? SWT.MULTI : SWT.SINGLE));
            table.setHeaderVisible(true);
            table.setLinesVisible(false);
            foreach (BaseTableDialogViewModel.Column column in viewModel.getTableColumns())
            {
                TableColumn tableColumn = new TableColumn(table, SWT.NONE);
                tableColumn.setText(column.getName());
                tableColumn.setWidth(JUIUtil.scale(column.getWidth()));
            }
            if (withActions)
            {
                table.addSelectionListener(new TableSelectionListener(this));
                MenuManager menuManager = new MenuManager();
                menuManager.setRemoveAllWhenShown(true);
                menuManager.addMenuListener(new TableMenuListener(this));
                table.setMenu(menuManager.createContextMenu(table));
            }
            if (enableEditorIfExist() && viewModel.getOptionsColumnIndex() >= 0 && !viewModel.isReadOnly())
                table.addListener(SWT.MouseDown, new OptionEditorListener(this, table));
            _table = table;
            return table;
        }

        protected internal virtual Button createRemoveButton(Composite parent, Table table)
        {
            Button button = new Button(parent, SWT.PUSH);
            button.setText(getRemoveButtonText());
            button.setEnabled(false);
            button.addSelectionListener(new RemoveButtonListener(this));
            return button;
        }

        protected internal abstract string getRemoveButtonText();

        protected internal abstract string getRemoveMessageCaption();

        /// <summary>
        /// Asks to remove the entries of the selected rows; true when they were removed.
        /// </summary>
        protected internal virtual bool remove()
        {
            java.util.List entries = getEntriesToRemove(_table.getSelection());
            if (entries == null || entries.isEmpty())
                return false;
            if (JUIUtil.openQuestionMessageBox(getRemoveMessageCaption(), viewModel.getConfirmRemoveMessage(entries), getShell(), true) != SWT.YES)
                return false;
            doRemove(entries);
            return true;
        }

        protected internal virtual java.util.List getEntriesToRemove(TableItem[] selection)
        {
            java.util.ArrayList entries = new java.util.ArrayList();
            foreach (TableItem item in selection)
                if (item.getData() != null)
                    entries.add(item.getData());
            return entries;
        }

        protected internal abstract void doRemove(java.util.List entries);

        protected internal virtual bool enableRemoveButton(TableItem[] selection)
        {
            return selection.Length > 0;
        }

        /// <summary>
        /// Locks the table and buttons while work is running; false when they already are locked
        /// or gone.
        /// </summary>
        protected internal virtual bool disableUI()
        {
            if (_uiDisabled || _table == null || _table.isDisposed())
                return false;
            _uiDisabled = true;
            _table.setEnabled(false);
            if (_removeRow != null && !_removeRow.isDisposed())
                _removeRow.setEnabled(false);
            getShell().setCursor(getShell().getDisplay().getSystemCursor(SWT.CURSOR_WAIT));
            return true;
        }

        protected internal virtual void enableUI()
        {
            if (_table == null || _table.isDisposed())
                return;
            _uiDisabled = false;
            _table.setEnabled(true);
            if (_removeRow != null && !_removeRow.isDisposed())
                _removeRow.setEnabled(enableRemoveButton(_table.getSelection()));
            getShell().setCursor(null);
        }

        /// <summary>
        /// Refills the table from the view model; with reload the view model is first initialised
        /// again on a worker thread.
        /// </summary>
        protected internal virtual void fillTable(bool reload)
        {
            if (_table == null || _table.isDisposed())
                return;
            if (!reload)
            {
                fillTableItems();
                return;
            }
            disableUI();
            new InitJob(this).schedule();
        }

        private void fillTableItems()
        {
            object data = viewModel.getFeedData();
            beforeFillTableItems(data);
            _table.removeAll();
            foreach (object entry in getEntries(data))
                setTableItemValues(new TableItem(_table, SWT.NONE), entry);
            afterFillTableItems(data);
        }

        /// <summary>
        /// Logs the failure and shows the message; may be called from any thread.
        /// </summary>
        protected internal virtual void handleError(Exception e, string defaultMessage)
        {
            Log.log(Level.SEVERE, defaultMessage, e);
            JUIUtil.syncExec(new ErrorRunnable(this, defaultMessage));
        }

        protected internal virtual bool enableEditorIfExist()
        {
            return false;
        }

        /// <summary>
        /// Whether a failed initialisation closes the dialog (after showing the error).
        /// </summary>
        protected internal virtual bool closeDialogAfterInitError(Exception e)
        {
            return true;
        }

        protected internal virtual void onSuccessfulUpdate()
        {
        }

        protected internal virtual Action[] getMenuActions(TableItem[] selection)
        {
            return new Action[0];
        }

        protected internal abstract object getUpdatedEntry(object entry, int option);

        protected internal abstract object[] getEntries(object data);

        protected internal abstract void setTableItemValues(TableItem tableItem, object entry);

        protected internal virtual void beforeFillTableItems(object data)
        {
        }

        protected internal virtual void afterFillTableItems(object data)
        {
        }

        private bool isOpen()
        {
            return getShell() != null && !getShell().isDisposed() && _table != null && !_table.isDisposed();
        }

        /// <summary>
        /// Initialises the view model off the UI thread, then fills the table (or reports the
        /// failure) on it.
        /// </summary>
        private sealed class InitJob : SecondJob
        {
            private readonly BaseTableDialog _dialog;

            internal InitJob(BaseTableDialog dialog)
            {
                _dialog = dialog;
            }

            protected internal override void run()
            {
                Exception error = null;
                try
                {
                    _dialog.viewModel.init(new NullProgressMonitor());
                }
                catch (Exception e)
                {
                    error = e;
                }
                JUIUtil.syncExec(new InitDoneRunnable(_dialog, error));
            }
        }

        private sealed class InitDoneRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly BaseTableDialog _dialog;
            private readonly Exception _error;

            internal InitDoneRunnable(BaseTableDialog dialog, Exception error)
            {
                _dialog = dialog;
                _error = error;
            }

            public void run()
            {
                if (!_dialog.isOpen())
                    return;
                if (_error != null)
                {
                    Log.log(Level.SEVERE, "failed to initialise " + _dialog.getShell().getText(), _error);
                    if (_dialog.closeDialogAfterInitError(_error))
                    {
                        JUIUtil.openErrorMessageBox(_dialog.getShell().getText(), java.lang.Throwable.instancehelper_getMessage(_error), _dialog.getShell());
                        _dialog.close();
                    }
                    return;
                }
                _dialog.fillTableItems();
                _dialog.enableUI();
            }
        }

        private sealed class ErrorRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly BaseTableDialog _dialog;
            private readonly string _message;

            internal ErrorRunnable(BaseTableDialog dialog, string message)
            {
                _dialog = dialog;
                _message = message;
            }

            public void run()
            {
                if (_dialog.getShell() != null && !_dialog.getShell().isDisposed())
                    JUIUtil.openErrorMessageBox(_dialog.getShell().getText(), _message, _dialog.getShell());
            }
        }

        private sealed class TableSelectionListener : SelectionAdapter
        {
            private readonly BaseTableDialog _dialog;

            internal TableSelectionListener(BaseTableDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                if (_dialog._removeRow != null && !_dialog._removeRow.isDisposed())
                    _dialog._removeRow.setEnabled(_dialog.enableRemoveButton(_dialog._table.getSelection()));
            }
        }

        private sealed class TableMenuListener : java.lang.Object, IMenuListener
        {
            private readonly BaseTableDialog _dialog;

            internal TableMenuListener(BaseTableDialog dialog)
            {
                _dialog = dialog;
            }

            public void menuAboutToShow(IMenuManager manager)
            {
                foreach (Action action in _dialog.getMenuActions(_dialog._table.getSelection()))
                    manager.add(action);
            }
        }

        private sealed class RemoveButtonListener : SelectionAdapter
        {
            private readonly BaseTableDialog _dialog;

            internal RemoveButtonListener(BaseTableDialog dialog)
            {
                _dialog = dialog;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                _dialog.remove();
            }
        }

        /// <summary>
        /// A click on the option cell of a row opens a combo of the view model's choices; picking
        /// another one updates the entry in the view model and refills the table.
        /// </summary>
        private sealed class OptionEditorListener : java.lang.Object, Listener
        {
            private readonly BaseTableDialog _dialog;
            private readonly TableEditor _editor;

            internal OptionEditorListener(BaseTableDialog dialog, Table table)
            {
                _dialog = dialog;
                _editor = new TableEditor(table);
                _editor.grabHorizontal = true;
            }

            public void handleEvent(Event e)
            {
                if (_editor.getEditor() != null && !_editor.getEditor().isDisposed())
                    _editor.getEditor().dispose();
                int column = _dialog.viewModel.getOptionsColumnIndex();
                TableItem item = _dialog._table.getItem(new org.eclipse.swt.graphics.Point(e.x, e.y));
                if (item == null || !item.getBounds(column).contains(e.x, e.y))
                    return;
                object entry = item.getData();
                BaseTableDialogViewModel.SelectOption[] options = _dialog.viewModel.getAvailableOptions(entry);
                if (options.Length == 0)
                    return;
                Combo combo = new Combo(_dialog._table, SWT.READ_ONLY);
                for (int i = 0; i < options.Length; i++)
                {
                    combo.add(options[i].getText());
                    if (options[i].isSelected())
                        combo.select(i);
                }
                combo.addSelectionListener(new OptionSelectedListener(_dialog, combo, entry, options));
                _editor.setEditor(combo, item, column);
                combo.setFocus();
            }
        }

        private sealed class OptionSelectedListener : SelectionAdapter
        {
            private readonly BaseTableDialog _dialog;
            private readonly Combo _combo;
            private readonly object _entry;
            private readonly BaseTableDialogViewModel.SelectOption[] _options;

            internal OptionSelectedListener(BaseTableDialog dialog, Combo combo, object entry, BaseTableDialogViewModel.SelectOption[] options)
            {
                _dialog = dialog;
                _combo = combo;
                _entry = entry;
                _options = options;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                int index = _combo.getSelectionIndex();
                if (index < 0 || _options[index].isSelected())
                    return;
                _dialog.viewModel.update(_dialog.getUpdatedEntry(_entry, _options[index].getValue()));
                _combo.dispose();
                _dialog.fillTable(false);
                _dialog.onSuccessfulUpdate();
            }
        }
    }
}
