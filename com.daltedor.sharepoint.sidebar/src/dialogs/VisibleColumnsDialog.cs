/*
 * Shows a modal SWT/JFace dialog in which the user reorders, shows or hides, resizes, adds and
 * removes the list columns held by the configuration provider's ListVisibleColumns. The
 * constructor loads the column model, and createDialogArea builds the table, buttons and width
 * field before filling the table. Each TableItem carries its ListColumn, a pending width and its
 * load-time position as data under the DATA_* keys, so all edits stay on the items while the
 * dialog is open. The column model is written only in okPressed, which applies removals, widths,
 * visibility, new columns and order, then raises the provider's change event. The nested listener
 * classes each hold the dialog and call its private helpers.
 */
using System;
using System.Collections;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.visiblecolumns;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	
	/// <summary>
	/// Dialog to manage table columns
	/// </summary>
	public class VisibleColumnsDialog : org.eclipse.jface.dialogs.Dialog
	{
		
		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="shell">parent shell</param>
		/// <param name="serverType">the current server type (SharePoint/SharePoint Online /Sandbox)</param>
		public VisibleColumnsDialog(org.eclipse.swt.widgets.Shell shell, string serverType) : base(shell)
		{
			// The same provider supplies the model edited in okPressed and raises the change event
			// afterwards.
			_provider = ExtensionsHelper.getConfigurationProvider();
			_listVisibleColumns = _provider.getListVisibleColumns();
			// Holds provisioned columns the user removed; they are taken out of the model only
			// when OK is pressed.
			_removedColumns = new java.util.ArrayList();
			_serverType = serverType;
		}
		
		/// <seealso cref="VisibleColumnsDialog(org.eclipse.swt.widgets.Shell, string)"></seealso>
		public VisibleColumnsDialog(org.eclipse.swt.widgets.Shell shell) : this(shell, null)
		{
		}
		
		/// <summary>
		/// Decides whether the Add and Remove buttons exist. With no server type it returns true if
		/// any registered factory has the dynamic-metadata flag; otherwise it asks only the factory
		/// for _serverType. When false, btnAdd and btnRemove stay null and later code checks for
		/// that.
		/// </summary>
		internal virtual bool canAddUserVisibleColumns()
		{
			if (_serverType == null)
			{
				return JColl.isAny(com.daltedor.contentlibrary.ContentSiteConnection.getFactories(), IPropertiesPred.isTruePred("config.site.SupportsDynamicMetadataFields"));
			}
			return ((PropertyBag) com.daltedor.contentlibrary.ContentSiteConnection.getFactory(_serverType)).isTrue("config.site.SupportsDynamicMetadataFields");
		}
		
		/// <summary>
		/// Adds one table item per column in model order, skipping columns hidden for this server
		/// type.
		/// </summary>
		private void  populateFieldsTable()
		{
			ListColumn[] columns = _listVisibleColumns.getColumns();
			
			int itemIndex = 0;
			ListColumn[] arrayOfListColumn1 = columns;
			int i = arrayOfListColumn1.Length;
			for (int i1 = 0; i1 < i; i1++)
			{
				ListColumn column = arrayOfListColumn1[i1];
				
				if (column.isDialogHidden(_serverType))
				{
					continue;
				}
				
				// itemIndex is recomputed for every column: 1 for the "Name" column, 0 otherwise.
				itemIndex = column.getName().Equals("Name")?1:0;
				
				org.eclipse.swt.widgets.TableItem item = new org.eclipse.swt.widgets.TableItem(_fieldsTable, org.eclipse.swt.SWT.NONE);
				// DATA_INDEX keeps the position at load time, counted after hidden columns are
				// skipped; okPressed compares it with the final position to decide whether the
				// column must be reordered.
				int index = _fieldsTable.indexOf(item);
				
				item.setText(column.getDisplayName());
				if (_listVisibleColumns.showIcons())
				{
					item.setImage(column.getImg());
				}
				item.setChecked(column.getVisible());
				item.setData(DATA_COLUMN, column);
				item.setData(DATA_WIDTH, column.getWidth());
				item.setData(DATA_INDEX, index);
				// An item is grayed when it is the Name column or read-only. For example, a
				// read-only column gets itemIndex 0 but isReadOnly true, so it is grayed and drawn
				// in gray; the Name column is grayed whatever its read-only flag.
				item.setGrayed(!(itemIndex == 0 && !column.isReadOnly()));
				if (itemIndex != 0 || column.isReadOnly())
				{
					item.setForeground(org.eclipse.swt.widgets.Display.getCurrent().getSystemColor(org.eclipse.swt.SWT.COLOR_GRAY));
				}
			}
		}
		
		/// <summary>
		/// Up needs a selection not in the first row, Down a selection not in the last row: with 5
		/// items and row 4 selected, Down is disabled. Remove follows the first selected column and
		/// is enabled only for custom, non-read-only columns.
		/// </summary>
		private void  resetBtnsEnableStatus()
		{
			int index = _fieldsTable.getSelectionIndex();
			int count = _fieldsTable.getSelectionCount();
			
			btnUp.setEnabled(count != 0 && index > 0);
			btnDn.setEnabled(count != 0 && index < _fieldsTable.getItemCount() - 1);
			
			if (btnRemove != null)
			{
				if (count != 0)
				{
					ListColumn column = (ListColumn) _fieldsTable.getSelection()[0].getData(DATA_COLUMN);
					btnRemove.setEnabled(column.isCustom() && !column.isReadOnly());
				}
				else
				{
					btnRemove.setEnabled(false);
				}
			}
		}
		
		/// <summary>
		/// Acts only when exactly one item is selected. It first stores the width typed for the
		/// previously bound item, then loads the new item's pending width into the text box and
		/// binds the box to it through DATA_ITEM. The box is disabled for columns that cannot be
		/// resized.
		/// </summary>
		private void  setColumnSize()
		{
			if (_fieldsTable.getSelectionCount() == 1)
			{
				//save value in prev selected column
				saveColumnSize();
				
				org.eclipse.swt.widgets.TableItem item = _fieldsTable.getSelection()[0];
				
				ListColumn column = (ListColumn) item.getData(DATA_COLUMN);
				int width = (int)((Int32) item.getData(DATA_WIDTH));
				_colWidthText.setText(java.lang.String.valueOf(width));
				_colWidthText.setData(DATA_ITEM, item);
				_colWidthText.setEnabled(column.getResizable());
			}
		}
		
		/// <summary>
		/// Copies the width text into the bound item's DATA_WIDTH. Nothing happens when no item is
		/// bound, the bound item has been disposed (for example after removal) or the text is
		/// empty, so the item keeps its previous width.
		/// </summary>
		private void  saveColumnSize()
		{
			org.eclipse.swt.widgets.TableItem item = (org.eclipse.swt.widgets.TableItem) _colWidthText.getData(DATA_ITEM);
			
			if (item == null || item.isDisposed())
			{
				return ;
			}
			
			System.String text = _colWidthText.getText();
			
			if (com.daltedor.common.JTextUtil.notEmpty(text))
			{
				try
				{
					// The verify listener limits the text to at most three digits, so parsing
					// normally succeeds; if it fails, the column's default width is stored
					// instead.
					int width = java.lang.Integer.parseInt(text);
					item.setData(DATA_WIDTH, (Int32) width);
					return ;
				}
				catch (java.lang.NumberFormatException)
				{
				}
				
				ListColumn column = (ListColumn) item.getData(DATA_COLUMN);
				item.setData(DATA_WIDTH, (Int32) column.getDefaultWidth());
			}
		}
		
		/// <summary>
		/// An SWT TableItem cannot be moved, so this copies the item's text, check, gray state and
		/// data, removes row i and recreates the item at j. Because removal shifts later rows up,
		/// inserting at i-1 or i+1 lands correctly: for A,B,C moving C (2) to 1 leaves A,B then
		/// gives A,C,B; moving A (0) to 1 leaves B,C then gives B,A,C.
		/// </summary>
		private void  swapItems(int i, int j)
		{
			org.eclipse.swt.widgets.TableItem[] items = _fieldsTable.getItems();
			org.eclipse.swt.widgets.TableItem item = items[i];
			System.String text = item.getText();
			bool isChecked = item.getChecked();
			bool grayed = item.getGrayed();
			object column = item.getData(DATA_COLUMN);
			object width = item.getData(DATA_WIDTH);
			object index = item.getData(DATA_INDEX);
			// If the width box was bound to the old item it is rebound to the new one; otherwise
			// saveColumnSize would find a disposed item and drop the typed width.
			bool boundToItem = _colWidthText.getData(DATA_ITEM) == (object) item;
			
			_fieldsTable.remove(i);
			
			item = new org.eclipse.swt.widgets.TableItem(_fieldsTable, org.eclipse.swt.SWT.NONE, j);
			item.setText(text);
			item.setData(DATA_COLUMN, column);
			item.setData(DATA_WIDTH, width);
			item.setData(DATA_INDEX, index);
			item.setChecked(isChecked);
			item.setGrayed(grayed);
			if (boundToItem)
			{
				_colWidthText.setData(DATA_ITEM, item);
			}
			
			_fieldsTable.setSelection(j);
		}
		
		/// <summary>
		/// Gathers the display texts of all rows into a case-insensitive set, which the Add
		/// listener passes to AddNewColumnDialog.
		/// </summary>
		private java.util.Set getColumnNames()
		{
			java.util.Set prev = new com.daltedor.common.collections.CaseInsensitiveHashSet();
			org.eclipse.swt.widgets.TableItem[] arrayOfTableItem;
			int j = (arrayOfTableItem = _fieldsTable.getItems()).Length;
			for (int i = 0; i < j; i++)
			{
				org.eclipse.swt.widgets.TableItem item = arrayOfTableItem[i];
				prev.add(item.getText());
			}
			return prev;
		}
		
		/// <summary>
		/// Appends a row at the end for a column created by Add. Its DATA_INDEX is its current row,
		/// and the image is set whatever showIcons returns.
		/// </summary>
		private void  addNewColumnToTable(ListColumn column)
		{
			org.eclipse.swt.widgets.TableItem item = new org.eclipse.swt.widgets.TableItem(_fieldsTable, org.eclipse.swt.SWT.NONE);
			int index = _fieldsTable.indexOf(item);
			item.setText(column.getDisplayName());
			item.setImage(column.getImg());
			item.setChecked(column.getVisible());
			item.setData(DATA_COLUMN, column);
			item.setData(DATA_WIDTH, column.getWidth());
			item.setData(DATA_INDEX, index);
		}
		
		
		protected internal override void  configureShell(org.eclipse.swt.widgets.Shell newShell)
		{
			base.configureShell(newShell);
			
			newShell.setText(VisibleColumnsMessages.DialogTitle);
			newShell.setImage((org.eclipse.swt.graphics.Image) null);
		}
		
		/// <summary>
		/// The passed style is ignored; the shell always gets dialog trim and is application-modal.
		/// </summary>
		protected internal override void  setShellStyle(int style)
		{
			base.setShellStyle(org.eclipse.swt.SWT.DIALOG_TRIM | org.eclipse.swt.SWT.APPLICATION_MODAL);
		}
		
		/// <summary>
		/// Builds a two-column grid: the description label spans both columns, then come the table
		/// with the button column beside it, the read-only description box, the width field, an
		/// optional message and a row holding OK and Cancel.
		/// </summary>
		protected internal override org.eclipse.swt.widgets.Control createDialogArea(org.eclipse.swt.widgets.Composite parent)
		{
			org.eclipse.swt.widgets.Composite root = (org.eclipse.swt.widgets.Composite) base.createDialogArea(parent);
			
			org.eclipse.swt.layout.GridLayout layout = new org.eclipse.swt.layout.GridLayout();
			layout.numColumns = 2;
			layout.marginTop = JUIUtil.scale(7);
			layout.marginLeft = JUIUtil.scale(10);
			layout.marginRight = 0;
			layout.verticalSpacing = JUIUtil.scale(10);
			root.setLayout(layout);
			
			// One manager is used for every label text passed through mm.assign.
			org.eclipse.ui.views.markers.MnemonicsManager mm = new org.eclipse.ui.views.markers.MnemonicsManager(Log);
			
			org.eclipse.swt.layout.GridData descriptionGD = new org.eclipse.swt.layout.GridData();
			descriptionGD.horizontalSpan = 2;
			org.eclipse.swt.widgets.Label description = new org.eclipse.swt.widgets.Label(root, org.eclipse.swt.SWT.WRAP);
			description.setText(mm.assign(VisibleColumnsMessages.VisibleColumnsDialogDescription));
			description.setLayoutData(descriptionGD);
			
			_fieldsTable = new org.eclipse.swt.widgets.Table(root, org.eclipse.swt.SWT.BORDER | org.eclipse.swt.SWT.V_SCROLL | org.eclipse.swt.SWT.H_SCROLL | org.eclipse.swt.SWT.CHECK);
			org.eclipse.swt.layout.GridData fieldsTableGD = new org.eclipse.swt.layout.GridData();
			fieldsTableGD.grabExcessVerticalSpace = true;
			fieldsTableGD.grabExcessHorizontalSpace = true;
			fieldsTableGD.minimumHeight = JUIUtil.scale(177);
			fieldsTableGD.heightHint = fieldsTableGD.minimumHeight;
			fieldsTableGD.horizontalAlignment = org.eclipse.swt.layout.GridData.FILL;
			fieldsTableGD.verticalAlignment = org.eclipse.swt.layout.GridData.FILL;
			_fieldsTable.setLayoutData(fieldsTableGD);
			
			org.eclipse.swt.widgets.Composite buttonsContainer = new org.eclipse.swt.widgets.Composite(root, org.eclipse.swt.SWT.NONE);
			
			org.eclipse.swt.layout.FillLayout buttonsLayout = new org.eclipse.swt.layout.FillLayout(org.eclipse.swt.SWT.VERTICAL);
			buttonsLayout.marginHeight = JUIUtil.scale(5);
			buttonsLayout.marginWidth = JUIUtil.scale(5);
			buttonsLayout.spacing = JUIUtil.scale(2);
			buttonsContainer.setLayout(buttonsLayout);
			
			btnUp = new org.eclipse.swt.widgets.Button(buttonsContainer, org.eclipse.swt.SWT.PUSH);
			btnUp.setText(mm.assign(VisibleColumnsMessages.DialogMoveUp));
			btnDn = new org.eclipse.swt.widgets.Button(buttonsContainer, org.eclipse.swt.SWT.PUSH);
			btnDn.setText(mm.assign(VisibleColumnsMessages.DialogMoveDown));
			
			// Add and Remove are created only when dynamic fields are supported; the null checks
			// below and in resetBtnsEnableStatus depend on this.
			if (canAddUserVisibleColumns())
			{
				btnAdd = new org.eclipse.swt.widgets.Button(buttonsContainer, org.eclipse.swt.SWT.PUSH);
				btnAdd.setText(mm.assign(VisibleColumnsMessages.DialogAdd));
				btnRemove = new org.eclipse.swt.widgets.Button(buttonsContainer, org.eclipse.swt.SWT.PUSH);
				btnRemove.setText(mm.assign(VisibleColumnsMessages.DialogRemove));
			}
			
			org.eclipse.swt.layout.GridData buttonsContainerGD = new org.eclipse.swt.layout.GridData();
			buttonsContainerGD.verticalAlignment = org.eclipse.swt.layout.GridData.BEGINNING;
			buttonsContainer.setLayoutData(buttonsContainerGD);
			
			org.eclipse.swt.layout.GridData descriptionSectionGD = new org.eclipse.swt.layout.GridData();
			descriptionSectionGD.grabExcessVerticalSpace = true;
			descriptionSectionGD.grabExcessHorizontalSpace = true;
			descriptionSectionGD.horizontalAlignment = org.eclipse.swt.layout.GridData.FILL;
			descriptionSectionGD.verticalAlignment = org.eclipse.swt.layout.GridData.FILL;
			descriptionSectionGD.minimumHeight = JUIUtil.scale(61);
			
			org.eclipse.swt.widgets.Composite descriptionSectionContainer = new org.eclipse.swt.widgets.Composite(root, org.eclipse.swt.SWT.BORDER | org.eclipse.swt.SWT.SINGLE);
			org.eclipse.swt.layout.FillLayout descriptionSectionLayout = new org.eclipse.swt.layout.FillLayout();
			descriptionSectionLayout.marginWidth = JUIUtil.scale(3);
			descriptionSectionLayout.marginHeight = JUIUtil.scale(1);
			descriptionSectionContainer.setLayout(descriptionSectionLayout);
			descriptionSectionContainer.setLayoutData(descriptionSectionGD);
			
			_descriptionText = new org.eclipse.swt.widgets.Text(descriptionSectionContainer, org.eclipse.swt.SWT.V_SCROLL | org.eclipse.swt.SWT.MULTI | org.eclipse.swt.SWT.WRAP);
			_descriptionText.setEditable(false);
			_descriptionText.setText("");
			
			// Blank label filling the cell beside the description box, so the width section starts
			// a new row beneath it.
			new org.eclipse.swt.widgets.Label(root, org.eclipse.swt.SWT.NONE);
			
			org.eclipse.swt.widgets.Composite colWidthSection = new org.eclipse.swt.widgets.Composite(root, org.eclipse.swt.SWT.NONE);
			colWidthSection.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.FILL, org.eclipse.swt.layout.GridData.FILL, true, true));
			
			org.eclipse.swt.layout.GridLayout colWidthLayout = new org.eclipse.swt.layout.GridLayout(2, false);
			colWidthLayout.marginWidth = 0;
			colWidthSection.setLayout(colWidthLayout);
			
			org.eclipse.swt.widgets.Label widthLabel = new org.eclipse.swt.widgets.Label(colWidthSection, org.eclipse.swt.SWT.NONE);
			widthLabel.setText(mm.assign(VisibleColumnsMessages.DialogWidht));
			_colWidthText = new org.eclipse.swt.widgets.Text(colWidthSection, org.eclipse.swt.SWT.BORDER);
			org.eclipse.swt.layout.GridData widthTextGD = new org.eclipse.swt.layout.GridData(org.eclipse.swt.SWT.LEFT, org.eclipse.swt.layout.GridData.FILL, false, true);
			widthTextGD.widthHint = JUIUtil.scale(25);
			_colWidthText.setLayoutData(widthTextGD);
			_colWidthText.setEnabled(false);
			// Restricts the width field to at most three digits (0–999).
			_colWidthText.addVerifyListener(new ColumnWidthVerifyListener(this));
			
			// The message row is added only when the message text is non-empty.
			if (com.daltedor.common.JTextUtil.notEmpty(SocialProvider.NoVisibleColumnsMessage.getString()))
			{
				TightContainer socialMessageContainer = new TightContainer(root, org.eclipse.swt.SWT.NONE);
				org.eclipse.swt.layout.GridData socialMessageContainerGD = new org.eclipse.swt.layout.GridData(org.eclipse.swt.SWT.LEFT, org.eclipse.swt.layout.GridData.FILL, false, true);
				socialMessageContainerGD.horizontalSpan = 2;
				socialMessageContainer.setLayoutData(socialMessageContainerGD);
				org.eclipse.swt.widgets.Label l = new org.eclipse.swt.widgets.Label(socialMessageContainer, org.eclipse.swt.SWT.WRAP);
				l.setText(SocialProvider.NoVisibleColumnsMessage.getString());
			}
			
			org.eclipse.swt.layout.GridLayout buttonBarGL = new org.eclipse.swt.layout.GridLayout();
			buttonBarGL.numColumns = 1;
			buttonBarGL.marginWidth = 0;
			buttonBarGL.marginHeight = JUIUtil.scale(10);
			
			org.eclipse.swt.layout.GridData buttonBarGD = new org.eclipse.swt.layout.GridData(org.eclipse.swt.SWT.RIGHT, org.eclipse.swt.layout.GridData.FILL, true, true);
			buttonBarGD.horizontalIndent = 0;
			buttonBarGD.horizontalSpan = 2;
			
			org.eclipse.swt.widgets.Composite buttonBarContainer = new org.eclipse.swt.widgets.Composite(root, org.eclipse.swt.SWT.NONE);
			buttonBarContainer.setLayout(buttonBarGL);
			buttonBarContainer.setLayoutData(buttonBarGD);
			
			// OK and Cancel are created here because createButtonBar returns null; the filler
			// label between them grabs the spare space and pushes them apart.
			createButton(buttonBarContainer, org.eclipse.jface.dialogs.IDialogConstants.OK_ID, org.eclipse.jface.dialogs.IDialogConstants.OK_LABEL, true);
			org.eclipse.swt.widgets.Label lbella = new org.eclipse.swt.widgets.Label(buttonBarContainer, org.eclipse.swt.SWT.NONE);
			lbella.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.FILL, org.eclipse.swt.layout.GridData.FILL, true, true));
			createButton(buttonBarContainer, org.eclipse.jface.dialogs.IDialogConstants.CANCEL_ID, org.eclipse.jface.dialogs.IDialogConstants.CANCEL_LABEL, false);
			
			btnUp.addSelectionListener(new MoveUpListener(this));
			
			btnDn.addSelectionListener(new MoveDownListener(this));
			
			if (btnAdd != null)
			{
				btnAdd.addSelectionListener(new AddColumnListener(this));
			}
			
			if (btnRemove != null)
			{
				btnRemove.addSelectionListener(new RemoveColumnListener(this));
			}
			
			_fieldsTable.addFocusListener(new FieldsFocusListener(this));
			
			_fieldsTable.addListener(org.eclipse.swt.SWT.Selection, new FieldsSelectionListener(this));
			
			// Order matters: the table must be filled before button states can be computed. With
			// no selection yet, setColumnSize does nothing and the width box stays disabled.
			populateFieldsTable();
			resetBtnsEnableStatus();
			setColumnSize();
			
			return root;
		}
		
		/// <summary>
		/// Suppresses the standard button bar, since OK and Cancel live inside the dialog area.
		/// </summary>
		protected internal override org.eclipse.swt.widgets.Control createButtonBar(org.eclipse.swt.widgets.Composite arg0)
		{
			return null;
		}
		
		protected internal override void  okPressed()
		{
			
			// Commits a width typed for the bound item that was not yet saved by a selection
			// change.
			saveColumnSize();
			
			// Queued provisioned columns are removed from the model before the remaining rows are
			// written back.
			java.util.Iterator it = _removedColumns.iterator();
			ListColumn column;
			
			while (it.hasNext())
			{
				column = (ListColumn) it.next();
				_listVisibleColumns.removeListColumn(column);
			}
			
			// i is the row's final position. For load order A(0),B(1),C(2) with C moved up, the
			// rows end as A,C,B: C at i=1 differs from 2 and B at i=2 differs from 1, so both get
			// setItemIndex while A is left alone.
			int i = 0;
			org.eclipse.swt.widgets.TableItem[] arrayOfTableItem;
			int j = (arrayOfTableItem = _fieldsTable.getItems()).Length;
			for (int i2 = 0; i2 < j; i2++)
			{
				org.eclipse.swt.widgets.TableItem item = arrayOfTableItem[i2];
				column = (ListColumn) item.getData(DATA_COLUMN);
				
				int width = (int)((Int32) item.getData(DATA_WIDTH));
				if (width != column.getWidth())
				{
					column.setWidth(width);
				}
				
				// The checked state and the model's visibility are compared as 0/1 values, and
				// setVisible runs only when they differ.
				int isChecked = ((item.getChecked())?1:0);
				if (isChecked != (column.getVisible()?1:0))
				{
					column.setVisible(isChecked != 0);
				}
				
				// A column with no provisioned column, such as one made through Add, is added to
				// the model here.
				if (column.getProvisionedColumn() == null)
				{
					_listVisibleColumns.addNewListColumn(column);
				}
				
				int index = ((Int32) item.getData(DATA_INDEX));
				if (i != index)
				{
					_listVisibleColumns.setItemIndex(column, i);
				}
				i++;
			}
			
			// Listeners are notified once all model changes are done; base.okPressed then closes
			// the dialog.
			_provider.raiseVisibleColumnsChanged();
			
			base.okPressed();
		}
		
		
		private class ColumnWidthVerifyListener : org.eclipse.swt.events.VerifyListener
		{
			private readonly VisibleColumnsDialog _dialog;
			
			internal ColumnWidthVerifyListener(VisibleColumnsDialog dialog)
			{
				_dialog = dialog;
			}
			
			/// <summary>
			/// Builds the text as it would look after the edit by replacing the range
			/// e.start..e.end with the inserted text.
			/// </summary>
			private string getUpdated(org.eclipse.swt.events.VerifyEvent e)
			{
				string current = _dialog._colWidthText.getText();
				string before = current.Substring(0, e.start);
				string after = current.Substring(e.end);
				return before + e.text + after;
			}
			
			public virtual void verifyText(org.eclipse.swt.events.VerifyEvent e)
			{
				if (e.text != null)
				{
					string updated = getUpdated(e);
					// Rejects any edit whose result is not zero to three digits. With "12", typing
					// "3" gives "123" and is accepted, but "4" after that ("1234") or any letter
					// is refused. An empty result is allowed, so the field can be cleared.
					if (!System.Text.RegularExpressions.Regex.IsMatch(updated, "\\A[0-9]{0,3}\\z"))
					{
						e.doit = false;
					}
				}
			}
		}
		
		private class MoveUpListener : org.eclipse.swt.events.SelectionAdapter
		{
			private readonly VisibleColumnsDialog _dialog;
			
			internal MoveUpListener(VisibleColumnsDialog dialog)
			{
				_dialog = dialog;
			}
			
			/// <summary>
			/// Relies on Up being enabled only when the selected row is not the first; button
			/// states are re-evaluated after the move.
			/// </summary>
			public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
			{
				int index = _dialog._fieldsTable.getSelectionIndex();
				_dialog.swapItems(index, index - 1);
				_dialog.resetBtnsEnableStatus();
			}
		}
		
		private class MoveDownListener : org.eclipse.swt.events.SelectionAdapter
		{
			private readonly VisibleColumnsDialog _dialog;
			
			internal MoveDownListener(VisibleColumnsDialog dialog)
			{
				_dialog = dialog;
			}
			
			/// <summary>
			/// Relies on Down being enabled only when the selected row is not the last.
			/// </summary>
			public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
			{
				int index = _dialog._fieldsTable.getSelectionIndex();
				_dialog.swapItems(index, index + 1);
				_dialog.resetBtnsEnableStatus();
			}
		}
		
		private class AddColumnListener : org.eclipse.swt.events.SelectionAdapter
		{
			private readonly VisibleColumnsDialog _dialog;
			
			internal AddColumnListener(VisibleColumnsDialog dialog)
			{
				_dialog = dialog;
			}
			
			/// <summary>
			/// On OK, builds a new ListColumn from the encoded and plain forms of the typed name
			/// and appends it to the table; the model gets it only in okPressed.
			/// </summary>
			public override void widgetSelected(org.eclipse.swt.events.SelectionEvent arg0)
			{
				AddNewColumnDialog addDialog = new AddNewColumnDialog(_dialog.getShell(), _dialog.getColumnNames());
				if (addDialog.open() == org.eclipse.jface.window.Window.OK)
				{
					string name = addDialog.getValue();
					ListColumn column = new ListColumn(Utils.EncodeMetadataItem(name), (string[]) null, name, "", true, true);
					_dialog.addNewColumnToTable(column);
				}
			}
		}
		
		private class RemoveColumnListener : org.eclipse.swt.events.SelectionAdapter
		{
			private readonly VisibleColumnsDialog _dialog;
			
			internal RemoveColumnListener(VisibleColumnsDialog dialog)
			{
				_dialog = dialog;
			}
			
			public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
			{
				// Only columns that have a provisioned column are queued for removal from the
				// model; other columns are only dropped from the table.
				org.eclipse.swt.widgets.TableItem[] selection = _dialog._fieldsTable.getSelection();
				if (selection != null)
				{
					foreach (org.eclipse.swt.widgets.TableItem item in selection)
					{
						ListColumn column = (ListColumn) item.getData(DATA_COLUMN);
						if (column.getProvisionedColumn() != null)
						{
							_dialog._removedColumns.add(column);
						}
					}
				}
				
				int[] indices = _dialog._fieldsTable.getSelectionIndices();
				foreach (int index in indices)
				{
					_dialog._fieldsTable.remove(index);
				}
				_dialog.resetBtnsEnableStatus();
			}
		}
		
		private class FieldsFocusListener : org.eclipse.swt.events.FocusAdapter
		{
			private readonly VisibleColumnsDialog _dialog;
			
			internal FieldsFocusListener(VisibleColumnsDialog dialog)
			{
				_dialog = dialog;
			}
			
			/// <summary>
			/// Button states are refreshed whenever the table gains or loses focus.
			/// </summary>
			public override void focusGained(org.eclipse.swt.events.FocusEvent e)
			{
				_dialog.resetBtnsEnableStatus();
			}
			
			public override void focusLost(org.eclipse.swt.events.FocusEvent e)
			{
				_dialog.resetBtnsEnableStatus();
			}
		}
		
		private class FieldsSelectionListener : org.eclipse.swt.widgets.Listener
		{
			private readonly VisibleColumnsDialog _dialog;
			
			internal FieldsSelectionListener(VisibleColumnsDialog dialog)
			{
				_dialog = dialog;
			}
			
			/// <summary>
			/// Runs on row selection and on check toggles. Grayed rows and the Name column are
			/// forced back to checked so they cannot be hidden; then the description, button states
			/// and width binding follow the row.
			/// </summary>
			public virtual void handleEvent(org.eclipse.swt.widgets.Event e)
			{
				org.eclipse.swt.widgets.TableItem item = (org.eclipse.swt.widgets.TableItem) e.item;
				ListColumn column = (ListColumn) item.getData(DATA_COLUMN);
				if (item.getGrayed() || "Name".Equals(column.getName()))
				{
					item.setChecked(true);
				}
				_dialog._descriptionText.setText(com.daltedor.common.JTextUtil.nullToEmpty(column.getDescription()));
				_dialog.resetBtnsEnableStatus();
				_dialog.setColumnSize();
			}
		}
		
		
		/// <summary>
		/// Null means no specific server type; canAddUserVisibleColumns then checks every factory.
		/// </summary>
		private string _serverType;
		/// <summary>
		/// Its DATA_ITEM data holds the table item whose width the box is editing.
		/// </summary>
		private org.eclipse.swt.widgets.Text _colWidthText;
		private org.eclipse.swt.widgets.Text _descriptionText;
		private org.eclipse.swt.widgets.Table _fieldsTable;
		private ListVisibleColumns _listVisibleColumns;
		private IConfigurationProvider _provider;
		private java.util.Collection _removedColumns;
		
		/// <summary>
		/// Remove and Add stay null when canAddUserVisibleColumns returns false.
		/// </summary>
		private org.eclipse.swt.widgets.Button btnRemove = null;
		private org.eclipse.swt.widgets.Button btnAdd = null;
		private org.eclipse.swt.widgets.Button btnUp = null;
		private org.eclipse.swt.widgets.Button btnDn = null;
		
		private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<VisibleColumnsDialog>.Value.getName());
		
		/// <summary>
		/// Keys for setData/getData on table items and on the width box.
		/// </summary>
		private const System.String DATA_ITEM = "TableItem";
		private const System.String DATA_COLUMN = "Column";
		private const System.String DATA_WIDTH = "Width";
		private const System.String DATA_INDEX = "Index";
	}
}
