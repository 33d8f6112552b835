using System;
using System.Linq;
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.dialogs;
using java.util.logging;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Composite = org.eclipse.swt.widgets.Composite;
using org.eclipse.swt.events;
using Control = org.eclipse.swt.widgets.Control;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;
using org.eclipse.jface.dialogs;
using com.daltedor.sharepoint.sidebar.controls;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using com.daltedor.common;
using org.eclipse.ui.views.markers;
using org.eclipse.jface.layout;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Checkbox-list filter dialog. filterCheckedNumOfValues is kept equal to the number of checked
    /// rows by hand on every change, and select-all and okPressed read that counter instead of the
    /// table.
    /// </summary>
    public class FilterColumnDialogChoices : FilterColumnDialog
    {
        private Button _selectAll;

        // Choices table
        private Table _fieldsTable;

        // Checkbox table viewer.
		private CheckboxTableViewer _checkboxViewer;

        private static Logger Log;

        //the number/s to display when first creating the dialog. changes with every data change like setting filter on click item or check box
        private int filterNumOfValues;

        //the number of values that results from the filter. this is the number to display in the text label of manage filter
        private int filterCheckedNumOfValues;

        private Image checkBoxChecked;
        private Image checkBoxUnchecked;
        private Image checkBoxGreyed;

        private bool checkedAllStatus = false;

        private bool _showEmptyValue;

        static FilterColumnDialogChoices()
        {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<FilterColumnDialogChoices>.Value.getName());
        }
        
        public FilterColumnDialogChoices(Shell shell, com.daltedor.sharepoint.view.TableVisibleColumn column,
            Set data, ViewerFilter currentFilter, bool showEmptyValue) :
			base(shell, column, data, currentFilter)
        {
            // Stays -1 until populateFieldsTable sets it to the row count.
            this.filterNumOfValues = -1;
            this.filterCheckedNumOfValues = 0;
            this._showEmptyValue = showEmptyValue;
        }

        /**
         * content of the manage filter table
         */
        private void populateFieldsTable()
        {
            //this.filterNumOfValues for the first time is equals to _data.size()
            this.filterNumOfValues = _data.size();
            //this.filterCheckedNumOfValues for the first time is equals to 0. _initialFilter is the filter we came with
            this.filterCheckedNumOfValues = 0;

            int temp = 0;
            if (this._showEmptyValue)
            {
                TableItem ti = new TableItem(this._fieldsTable, SWT.CHECK);
                ti.setText(0, JTextUtil.nullOrEmptyToEmptyValue(""));
                // The empty-value row starts checked only when the incoming filter already holds
                // the empty value.
                temp = (_initialFilter != null && _initialFilter.hasEmptyValue()) ? 1 : 0;
                if (temp != 0)
                {
                    ti.setChecked(temp != 0);
                    this.filterCheckedNumOfValues++;
                }

                // The empty-value row counts as a value, so select-all compares against every row,
                // not just _data.
                this.filterNumOfValues++;
            }

            Iterator iter = _data.iterator();
            while (iter.hasNext())
            {
                Object data = iter.next();
                TableItem item = new TableItem(this._fieldsTable, SWT.CHECK);
                item.setText(0, data.ToString());
                // A value row starts checked when the incoming filter does not filter it out. With
                // no incoming filter, every row starts unchecked and the counter stays 0.
                temp = (_initialFilter != null && !_initialFilter.hasFilter(data)) ? 1 : 0;
                if (temp != 0)
                {
                    item.setChecked(temp != 0);
                    this.filterCheckedNumOfValues++;
                }

                // Only value rows get data. The empty-value row keeps null, and okPressed relies
                // on that.
                item.setData(data);
            }  

            // Needs _selectAll, which createDialogArea creates before this method runs.
            checkSelectAll();                   
            // The counters are already set from the initial checks before the listener starts
            // adjusting them.
            _fieldsTable.addListener(SWT.Selection, new CheckItemListener(this));
        }
        
        /**
         * sets the all values column width to the table width and disables manual resize
         * @param valueCol
         * @param composite
         */
        private void setValueColumnWidth(TableColumn valueCol, Composite composite)
        {
            // Packing sizes the column to its longest value. It is only widened to fill the table,
            // so long values keep their width and scroll.
            valueCol.pack();
            int tableWidth = this._fieldsTable.getClientArea().width;
            if (valueCol.getWidth() < tableWidth)
            {
                valueCol.setWidth(tableWidth);
            }
            valueCol.setResizable(false);
        }

        /**
         * sets SelectAll to checked if everything is checked and vice versa
         */
        private void checkSelectAll()
        {            
            // Three states: all checked, none checked, or checked and greyed for a partial
            // selection. With no rows at all, both counts are 0 and the box shows as checked.
            if (filterNumOfValues == filterCheckedNumOfValues)
            {
                _selectAll.setSelection(true);               
                _selectAll.setGrayed(false);
                checkedAllStatus = true;
            }
            else
            {
                if (filterCheckedNumOfValues == 0)
                {
                    _selectAll.setSelection(false);                   
                    _selectAll.setGrayed(false);
                    checkedAllStatus = false;
                }
                else
                {                  
                    // The partial state leaves checkedAllStatus unchanged.
                    _selectAll.setSelection(true);
                    _selectAll.setGrayed(true);
                }
            }
        }

        /**
         * counts how many of the marked items have their check box marked
         * @param items
         * @return
         */
        private int countCheckboxChecked(TableItem[] tableItems)
        {
            int count = 0;
            foreach (TableItem tableItem in tableItems)
            {
                if (tableItem.getChecked())
                    count++;
            }
            return count;            
        }

        /**
         * called when the select all checkbox is clicked
         */
        private void handleSelectAll()
        {            
            // checkedAllStatus keeps the last full state (all or none), so a click on the greyed
            // box switches to the opposite of that state.
            checkedAllStatus = !checkedAllStatus;
            _checkboxViewer.setAllChecked(checkedAllStatus);
            // SWT has already toggled the button itself, so its state is set again to match the
            // table.
            _selectAll.setSelection(checkedAllStatus);
            _selectAll.setGrayed(false);
            this.filterCheckedNumOfValues = (checkedAllStatus == false) ? 0 : this.filterNumOfValues;
        }

        /**
         * handles single item their mark
         * @param item - the table item whose check box value we need to evaluate
         */
        private void handleCheckItem(TableItem item)
        {
            if (!item.getChecked())
            {
                this.filterCheckedNumOfValues--;
            }
            else
            {
                this.filterCheckedNumOfValues++;
            }
        }

        /**
         * sets the same value to multiple items marked
         * what logic do we apply:
         * 1. we count how many items we have which have their check boxed marked.
         * in that way we can determine what do we need to do. 
         * 2. if all the check boxes are marked, then we uncheck all of them and we decrease
         * the visible checked values by the number of screened values.
         * 3. if not all are checked, we check all of the check boxes and we increase the visible checked values
         * by the number of screened values minus the number of values already checked.
         * for example if we filtered by country while filtered Australia at country, than the number of visible moves is going to decrease
         * by the number of values already checked, i.e one and increase by the number of screened values, i.e total items marked.
         * @param tableItems
         */
        private void rangeMultiSelect(TableItem[] tableItems)
        {
            int count_checkboxChecked = countCheckboxChecked(tableItems);
            if (count_checkboxChecked == tableItems.Length)
            {
                // Every row in the range was checked, so all of them are cleared. With 4 rows
                // checked, the counter drops by 4.
                filterCheckedNumOfValues -= tableItems.Length;
                foreach (TableItem tableItem in tableItems)
                {
                    tableItem.setChecked(false);
                }
            }
            else
            {
                // Only the unchecked rows add to the counter. With 5 rows of which 2 are checked,
                // it grows by 3 and all 5 end up checked.
                this.filterCheckedNumOfValues += (tableItems.Length - count_checkboxChecked);
                foreach (TableItem tableItem in tableItems)
                {
                    tableItem.setChecked(true);
                }
            }
        }

        /**
         * defines and sets the window elements
         */
        protected internal override Control createDialogArea(Composite parent)
        {
            Composite composite = (Composite)base.createDialogArea(parent);

            GridLayout gridLayout = new GridLayout();
            gridLayout.numColumns = 2;
            gridLayout.marginTop = JUIUtil.scale(7);
            gridLayout.marginLeft = 0;
            gridLayout.marginRight = 0;
            gridLayout.verticalSpacing = JUIUtil.scale(10);
            composite.setLayout(gridLayout);

            MnemonicsManager mng = new MnemonicsManager(Log);

            // Created before the table is filled, because populateFieldsTable calls
            // checkSelectAll, which uses this button.
            _selectAll = new Button(composite, SWT.CHECK | SWT.FLAT);
            GridData _selectAllData = new GridData();
            _selectAllData.horizontalSpan = 2;
            _selectAllData.horizontalIndent = JUIUtil.scale(10);
            _selectAll.setText(VisibleColumnsMessages.FilterColumnDialogHeader);
            _selectAll.setLayoutData(_selectAllData);
            _selectAll.addListener(SWT.Selection, new SelectAllListener(this));

            _fieldsTable = new Table(composite, SWT.MULTI | SWT.H_SCROLL | SWT.V_SCROLL | SWT.BORDER | SWT.FULL_SELECTION | SWT.CHECK);
            GridData table_data = new GridData();
            table_data.grabExcessVerticalSpace = true;
            table_data.grabExcessHorizontalSpace = true;
            table_data.minimumHeight = JUIUtil.scale(177);
            table_data.heightHint = table_data.minimumHeight;
            table_data.widthHint = JUIUtil.scale(300);
            table_data.horizontalAlignment = SWT.FILL;
            table_data.verticalAlignment = SWT.FILL;
            table_data.horizontalSpan = 2;
            _fieldsTable.setLayoutData(table_data);
            _checkboxViewer = new CheckboxTableViewer(_fieldsTable);
            _fieldsTable.addSelectionListener(new DefaultSelectionAdapter(this));

            TableColumn valueCol = new TableColumn(_fieldsTable, SWT.NONE);
            valueCol.setText(VisibleColumnsMessages.FilterColumnDialogHeader);
            valueCol.setAlignment(SWT.LEFT);
            _fieldsTable.setHeaderVisible(false);
            // The composite is laid out before the width is read, so the table's client area has
            // its hinted size.
            composite.pack();
           
            populateFieldsTable();
            // Must run after populateFieldsTable so pack measures the real values.
            setValueColumnWidth(valueCol, composite);

            return composite;
        }

        private enum checkBoxStatus
        {
            CHECK, UNCHECK, TOGGLE
        }      

        protected internal override Control createButtonBar(Composite composite)
        {
            GridLayout gridLayout = new GridLayout();
            gridLayout.numColumns = 1;
            gridLayout.marginWidth = 5;
            gridLayout.marginHeight = 10;

            // now the button bar		
            GridData buttonBarData = new GridData(SWT.RIGHT, SWT.FILL, true, true);
            buttonBarData.horizontalIndent = 0;
            buttonBarData.horizontalSpan = 2;

            Composite buttonBar = new Composite(composite, SWT.NONE);
            buttonBar.setLayout(gridLayout);

            buttonBar.setLayoutData(buttonBarData);
            createButton(buttonBar, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, true);

            Label a = new Label(buttonBar, SWT.NONE);
            a.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));

            TableColumnLayout layout = new TableColumnLayout();

            createButton(buttonBar, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);

            return buttonBar;
        }

        protected internal override void okPressed()
        {
            bool hasBlankAndNull=false;
            Set stringData = ColumnViewerFilter.getSortedSetWithCustomComparison();
            TableItem[] tableItems = _fieldsTable.getItems();
            foreach (TableItem tableItem in tableItems)
            {
                if (tableItem.getChecked())
                {
                   
                        // A checked row with null data is the empty-value row. It is recorded as a
                        // flag, not added to the value set.
                        if (tableItem.getData() != null)
                        {
                            stringData.add(tableItem.getData());
                        }
                        else
                        {
                            hasBlankAndNull = true; 
                        }
                }
            }

            // With nothing checked, no filter is built and _newFilter stays null. In that case the
            // empty value is never added.
            _newFilter = (filterCheckedNumOfValues == 0) ? null : new ColumnViewerFilter(stringData, _column);
            
            if (_newFilter != null && hasBlankAndNull)
                _newFilter.addEmptyValue();
            
            base.okPressed();
        }

        internal class SelectAllListener : Listener
        {
            private readonly FilterColumnDialogChoices dialog;

            internal SelectAllListener(FilterColumnDialogChoices dialog)
            {
                this.dialog = dialog;
            }

            public virtual void handleEvent(Event @event)
            {
                dialog.handleSelectAll();
            }
        }

        internal class DefaultSelectionAdapter : SelectionAdapter
        {
            private readonly FilterColumnDialogChoices dialog;

            internal DefaultSelectionAdapter(FilterColumnDialogChoices dialog)
            {
                this.dialog = dialog;
            }

            public override void widgetDefaultSelected(SelectionEvent e)
            {                
                // Only a single selected row is toggled; with several rows selected this does
                // nothing.
                if (dialog._fieldsTable.getSelectionCount() == 1)
                {
                    TableItem item = dialog._fieldsTable.getSelection()[0];                        
                    // A default selection (double-click or Enter) sends no check event, so the box
                    // is toggled here by hand before the counter is adjusted.
                    item.setChecked(!item.getChecked());
                    dialog.handleCheckItem(item);
                    dialog.checkSelectAll();
                }
                else
                    return;
            }
        }

        internal class CheckItemListener : Listener
        {
            private readonly FilterColumnDialogChoices dialog;

            internal CheckItemListener(FilterColumnDialogChoices dialog)
            {
                this.dialog = dialog;
            }

            /**
             * evaluates if the clicked item is one of the items selected
             * @param markedItems - selected items
             * @param item - clicked item
             * @return - true if yes, false if not
             */
            private bool clickedItemIsOneOfTheSelectedItems(TableItem[] markedItems, TableItem item)
            {
                foreach (TableItem tableItem in markedItems)
                {
                    if (item == tableItem)
                    {
                        return true;
                    }
                }
                return false;
            }

            public virtual void handleEvent(Event @event)
            {
                if (@event.detail == SWT.CHECK)
                {
                    TableItem item = (TableItem)@event.item;
                    TableItem[] markedItems;
                    // item.getParent().getSelection() works only when items markedd using shift or ctrl   
                    markedItems = dialog._fieldsTable.getSelection();
                    //checks if the above selection is relevant to the clicked item. if yes than does the operation on all the click item.
                    //if not then does it only for the click item
                    if (markedItems.Length != 1 && clickedItemIsOneOfTheSelectedItems(markedItems, item))
                    {
                        // SWT has already flipped this box before the event arrives, so it is
                        // flipped back first and rangeMultiSelect sees the state from before the
                        // click. With 3 selected rows all checked, unchecking one would otherwise
                        // count 2 of 3 and check everything instead of clearing all three.
                        item.setChecked(!item.getChecked());
                        dialog.rangeMultiSelect(markedItems);
                    }
                    else
                    {
                        // The item's box already holds its new state here, so handleCheckItem only
                        // adjusts the counter and must not toggle it again.
                        dialog.handleCheckItem(item);
                        // Drops the selection so a later click on a row is not treated as a range
                        // toggle for rows chosen earlier.
                        dialog._fieldsTable.deselectAll();
                    }
                    dialog.checkSelectAll();                
                }
            }
        }
    }
}
