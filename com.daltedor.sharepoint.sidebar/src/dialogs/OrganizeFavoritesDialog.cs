/*
 * Shows a modal editor for the order and sort settings of one favorites folder. The constructor
 * copies the folder's children into a working list and seeds a comparator from the folder's sort
 * settings. Header clicks, the folders-first check box and the up and down buttons then change
 * only that list and comparator, and each change ends in refresh, which reloads the table viewer,
 * restores a selection and re-enables the move buttons. Nested listener classes forward SWT events
 * back into the dialog's internal members. Only OK copies the list and comparator settings back
 * onto the folder, while Cancel closes without writing anything.
 */
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.operations;
using java.util.logging;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;


namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class OrganizeFavoritesDialog : org.eclipse.jface.dialogs.Dialog
	{
		/// <summary>
		/// Works on a copy of the folder's children, so nothing the user does reaches the folder
		/// until OK is pressed in buttonPressed.
		/// </summary>
		public OrganizeFavoritesDialog(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, ProvisionedFavoriteFolder folder)
			: base(sidebar.getDialogsShell())
		{
			// -1 means no row is selected yet; refresh later stores the row it selects here.
			this._selectionIndex = -1;
			this._mnemonicsManager = new org.eclipse.ui.views.markers.MnemonicsManager(OrganizeFavoritesDialog.Log);
			this._sidebar = sidebar;
			this._favoriteFolder = folder;
			this._ordered = new java.util.ArrayList();
			this._ordered.addAll(java.util.Arrays.asList((object[])this._favoriteFolder.getChildren()));
			// The comparator starts with the folder's current sort field, folders-first flag and
			// direction, so a first header click or check box toggle continues from the folder's
			// own settings.
			this._comperator = new ProvisionedFavoriteFolder.CompareFavoritesItems(folder.getSortByField(), folder.getFoldersFirst(), folder.getSortAscending());
			// Decides once, for the life of the dialog, whether the table gets the extra follow
			// column that the label provider shifts its column numbers around.
			this._showFollowStatus = ResourceHelper.instance().getEnabledProvider(null).supportsFollowing(null);
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(DialogMessages.OrganizeFavoritesTitle);
			newShell.setImage(null);
		}

		protected internal override void setShellStyle(int style)
		{
			// Ignores the style passed in and always uses this fixed value.
			base.setShellStyle(67680);
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			// The area is a two-column grid: the table fills the first cell, the up and down
			// buttons the second, and the check box wraps onto the next row.
			Composite mainComposite = (Composite)base.createDialogArea(parent);
			GridLayout layout = new GridLayout();
			layout.numColumns = 2;
			mainComposite.setLayout(layout);
			this.createTable(mainComposite);
			Composite buttons = new Composite(mainComposite, SWT.NONE);
			GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			gridData.verticalIndent = JUIUtil.scale(20);
			buttons.setLayoutData(gridData);
			GridLayout grid2 = new GridLayout();
			grid2.numColumns = 1;
			buttons.setLayout(grid2);
			this.createOrderButtons(buttons);
			this._sortFoldersFirst = new Button(mainComposite, SWT.CHECK);
			this._sortFoldersFirst.setText(DialogMessages.OrganizeFavoritesFoldersFirst);
			this._sortFoldersFirst.setSelection(this._comperator.getFoldersFirst());
			this._sortFoldersFirst.addSelectionListener(new OrganizeFavoritesDialog.FoldersFirstListener(this));
			// Any change to the folder triggers FolderChangeListener on the UI thread. The
			// registration returned by addListener is handed to JUIUtil.ensureDisposed together
			// with the dialog area.
			JUIUtil.ensureDisposed(mainComposite, this._favoriteFolder.addListener(ListenerInvoker.UISyncInvoke, new OrganizeFavoritesDialog.FolderChangeListener(this)));
			// Starts a favorites sync in background mode while the dialog is open; folder changes
			// it may cause are handled by the listener registered just above.
			SyncWithSocialServerOperation.SocialSyncManager.runSync(SyncWithSocialServerOperation.SyncFavorites, OperationBase.ExecuteMode.Background);
			this.refreshButtons();
			return mainComposite;
		}

		protected internal override void createButtonsForButtonBar(Composite parent)
		{
			this._okButton = this.createButton(parent, org.eclipse.jface.dialogs.IDialogConstants.OK_ID, this._mnemonicsManager.assign(DialogMessages.OrganizeFavoritesDialogOK), false);
			this._cacnelButton = this.createButton(parent, org.eclipse.jface.dialogs.IDialogConstants.CANCEL_ID, this._mnemonicsManager.assign(DialogMessages.OrganizeFavoritesDialogCacnel), false);
			// Called again here because the bottom button bar is built after the dialog area.
			this.refreshButtons();
		}

		private void createTable(Composite composite)
		{
			this._favoritesTable = new Table(composite, SWT.MULTI | SWT.FULL_SELECTION | SWT.BORDER | SWT.H_SCROLL | SWT.V_SCROLL);
			this._favoritesTable.setHeaderVisible(true);
			this._favoritesTable.setLinesVisible(false);
			GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			gridData.heightHint = JUIUtil.scale(180);
			gridData.widthHint = JUIUtil.scale(500);
			this._favoritesTable.setLayoutData(gridData);
			if (this._showFollowStatus)
			{
				TableColumn isFollowColumn = new TableColumn(this._favoritesTable, SWT.LEFT);
				isFollowColumn.setImage(FabricImages.NoisyIsFollowedImage.getImage());
				isFollowColumn.setToolTipText(DialogMessages.OrganizeFavoritesFollow);
				isFollowColumn.setResizable(false);
				isFollowColumn.setWidth(JUIUtil.scale(30));
			}
			bool sorted = this._favoriteFolder.isSorted();
			// Both columns store their sort property in the column data, but only the name column
			// gets a click listener, so only it can change the sort from the header.
			TableColumn tableColumn = this.createTableColumn(16384, DialogMessages.OrganizeFavoritesDialog_Name, JUIUtil.scale(150), "Title", sorted);
			this.addColumnSelectionListener(tableColumn);
			this.createTableColumn(16384, DialogMessages.OrganizeFavoritesDialog_Location, JUIUtil.scale(350), "FullUrl", sorted);
			this._favoritesTable.addSelectionListener(new OrganizeFavoritesDialog.TableSelectionListener(this));
			this._favoritesViewer = new TableViewer(this._favoritesTable);
			this._favoritesViewer.setContentProvider(new OrganizeFavoritesDialog.FavoritesContentProvider());
			this._favoritesViewer.setLabelProvider(new OrganizeFavoritesDialog.FavoritesLabelProvider(this));
			// At this point the move buttons do not exist yet, which is why refreshButtons returns
			// early when they are null.
			this.refresh(-1, null);
		}

		private void createOrderButtons(Composite parent)
		{
			SelectionAdapter selectionAdapter = new OrganizeFavoritesDialog.OrderButtonListener(this);
			this._upButton = new Button(parent, SWT.NONE);
			// Both arrow buttons share one listener, which tells them apart by comparing the event
			// widget with _upButton.
			Font font = JUIUtil.getFontFromCache("Lucida Sans Unicode", 0);
			this._upButton.setFont(font);
			this._upButton.setText("▲");
			this._upButton.addSelectionListener(selectionAdapter);
			this._downButton = new Button(parent, SWT.NONE);
			this._downButton.setFont(font);
			this._downButton.setText("▼");
			this._downButton.addSelectionListener(selectionAdapter);
		}

		protected internal override Button createButton(Composite parent, int id, string label, bool defaultButton)
		{
			// OK and Cancel have neighbouring ids, so each button's key listener can move focus to
			// the button one id below or above.
			int buttonIdDown = id - 1;
			int buttonIdUp = id + 1;
			Button button = base.createButton(parent, id, label, defaultButton);
			button.addKeyListener(new OrganizeFavoritesDialog.ButtonKeyListener(this, buttonIdUp, buttonIdDown));
			return button;
		}

		/// <summary>
		/// Enables up and down only for a single selected row that can move without leaving the
		/// list or breaking the folders-first grouping. For example, with [F1, F2, A, B], where F
		/// are folders and A and B are favorites, and folders first on, selecting F2 at index 1
		/// disables down because index 2 is a favorite, and selecting A at index 2 disables up
		/// because index 1 is a folder.
		/// </summary>
		private void refreshButtons()
		{
			if (this._upButton == null || this._downButton == null)
			{
				return;
			}
			bool elementExists = true;
			bool elementExists2 = true;
			TableItem[] selection = this._favoritesTable.getSelection();
			object data = null;
			int index = -1;
			// No selection or a multi-row selection leaves data null, which disables both buttons.
			if (selection != null && selection.Length == 1)
			{
				data = selection[0].getData();
				index = this._favoritesTable.indexOf(selection[0]);
			}
			if (data == null)
			{
				elementExists = false;
				elementExists2 = false;
			}
			else
			{
				if (index == 0)
				{
					elementExists = false;
				}
				if (index == this._ordered.size() - 1)
				{
					elementExists2 = false;
				}
				else
				{
					if (this._comperator.getFoldersFirst())
					{
						if (data is ProvisionedFavoriteFolder)
						{
							if (this._ordered.size() >= index && this._ordered.get(index + 1) is IFavorite)
							{
								elementExists2 = false;
							}
						}
						else
						{
							if (index > 0 && this._ordered.get(index - 1) is ProvisionedFavoriteFolder)
							{
								elementExists = false;
							}
						}
					}
				}
			}
			this._upButton.setEnabled(elementExists);
			this._downButton.setEnabled(elementExists2);
		}

		public override bool close()
		{
			return base.close();
		}

		private TableColumn createTableColumn(int style, string title, int width, string sortByProp, bool sorted)
		{
			TableColumn tableColumn = new TableColumn(this._favoritesTable, style);
			tableColumn.setText(title);
			tableColumn.setResizable(true);
			tableColumn.setWidth(width);
			tableColumn.setData(sortByProp);
			// Marks the header only when the folder is sorted and this column's property equals
			// the folder's sort field. The direction matches the one tableColumnClicked maps to
			// ascending.
			if (sorted && sortByProp.Equals(this._favoriteFolder.getSortByField()))
			{
				this._favoritesTable.setSortColumn(tableColumn);
				this._favoritesTable.setSortDirection(this._favoriteFolder.getSortAscending() ? 128 : 1024);
			}
			return tableColumn;
		}

		private void tableColumnClicked(TableColumn column)
		{
			Table parent = column.getParent();
			// Clicking the current sort column flips its direction; clicking another column makes
			// it the sort column and starts it at the value the next lines treat as ascending.
			if (java.lang.Object.instancehelper_equals(column, parent.getSortColumn()))
			{
				parent.setSortDirection(parent.getSortDirection() != 128 ? 128 : 1024);
			}
			else
			{
				parent.setSortColumn(column);
				parent.setSortDirection(128);
			}
			// The column data holds the property set in createTableColumn, so the comparator sorts
			// by "Title" here.
			this._comperator.setSortByField((string)column.getData());
			this._comperator.setSortAscending(parent.getSortDirection() == 128);
			this.reorder();
		}

		private void addColumnSelectionListener(TableColumn column)
		{
			column.addSelectionListener(new OrganizeFavoritesDialog.ColumnSelectionListener(this));
		}

		private void reorder()
		{
			// Remembers the one selected element, not its row, so it stays selected after sorting
			// moves it elsewhere.
			TableItem[] selection = this._favoritesTable.getSelection();
			object obj = null;
			if (selection != null && selection.Length == 1)
			{
				obj = selection[0].getData();
			}
			java.util.Collections.sort(this._ordered, this._comperator);
			// Passes -1 because refresh requires a negative row whenever an element to find is
			// given.
			this.refresh(-1, obj);
		}

		/// <summary>
		/// Takes either a row to select or an element to look up, never both. For example,
		/// refresh(-1, fav) selects the row now holding fav, and refresh(3, null) selects row 3 if
		/// the table has at least four rows; otherwise nothing is selected.
		/// </summary>
		private void refresh(int newSelection, object sel)
		{
			// Resetting the input makes the content provider drop its cached array, so the table
			// shows the current contents of _ordered.
			this._favoritesViewer.setInput(this._ordered);
			if (sel != null)
			{
				// This check runs only when assertions are enabled and enforces the either-or
				// contract on the arguments.
				if (!OrganizeFavoritesDialog.AssertionsDisabled && newSelection >= 0)
				{
					throw new java.lang.AssertionError();
				}
				TableItem[] items = this._favoritesTable.getItems();
				for (int i = 0; i < items.Length; i++)
				{
					object data = items[i].getData();
					if (java.lang.Object.instancehelper_equals(sel, data))
					{
						newSelection = i;
						break;
					}
				}
			}
			// Stored even when out of range, so a later folder change refreshes at the same index.
			this._selectionIndex = newSelection;
			this._favoritesTable.deselectAll();
			if (newSelection >= 0 && newSelection < this._favoritesTable.getItemCount())
			{
				this._favoritesTable.setSelection(newSelection);
			}
			this._favoritesTable.setFocus();
			this.refreshButtons();
		}

		protected internal override void buttonPressed(int buttonId)
		{
			switch (buttonId)
			{
			// OK: writes the working order and every comparator setting back to the folder, then
			// closes. The return code is set first so the caller sees OK.
			case 0:
				this.setReturnCode(buttonId);
				this._favoriteFolder.setOrder(this._ordered);
				this._favoriteFolder.setSortByField(this._comperator.getSortByField());
				this._favoriteFolder.setFoldersFirst(this._comperator.getFoldersFirst());
				this._favoriteFolder.setSortAscending(this._comperator.getSortAscending());
				this.close();
				return;
			// Cancel: closes without touching the folder, discarding all moves and sort changes.
			case 1:
				this.setReturnCode(buttonId);
				this.close();
				return;
			default:
				return;
			}
		}

		private SideBarViewPart _sidebar;

		private bool _showFollowStatus;

		private ProvisionedFavoriteFolder _favoriteFolder;

		private Table _favoritesTable;

		private TableViewer _favoritesViewer;

		private Button _okButton;

		private Button _cacnelButton;

		private Button _upButton;

		private Button _downButton;

		private Button _sortFoldersFirst;

		/// <summary>
		/// Row last chosen by refresh; FolderChangeListener reuses it to keep the selection in
		/// place.
		/// </summary>
		private int _selectionIndex;

		/// <summary>
		/// The working order edited by sorting and swapping; internal so the nested listeners can
		/// reach it.
		/// </summary>
		internal java.util.List _ordered;

		/// <summary>
		/// Holds the sort field, direction and folders-first flag the dialog edits; a null sort
		/// field is stored after a manual move.
		/// </summary>
		internal ProvisionedFavoriteFolder.CompareFavoritesItems _comperator;

		private static readonly Logger Log = Logger.getLogger(typeof(OrganizeFavoritesDialog).FullName);

		private org.eclipse.ui.views.markers.MnemonicsManager _mnemonicsManager;

		/// <summary>
		/// True when the runtime reports assertions as off for this class, which turns the argument
		/// check in refresh off.
		/// </summary>
		internal static readonly bool AssertionsDisabled = !((java.lang.Class)typeof(OrganizeFavoritesDialog)).desiredAssertionStatus();

		private class FavoritesContentProvider : java.lang.Object, IStructuredContentProvider, IContentProvider
		{
			internal FavoritesContentProvider()
			{
				this.m_elements = null;
			}

			public virtual object[] getElements(object favorites)
			{
				// Caches one array snapshot of the list until the next input change, so repeated
				// viewer queries see the same elements.
				if (this.m_elements == null)
				{
					this.m_elements = ((java.util.List)favorites).toArray();
				}
				return this.m_elements;
			}

			public virtual void dispose()
			{
			}

			public virtual void inputChanged(Viewer arg0, object arg1, object arg2)
			{
				this.m_elements = null;
			}

			private object[] m_elements;
		}

		internal class FoldersFirstListener : SelectionAdapter
		{
			internal FoldersFirstListener(OrganizeFavoritesDialog dialog)
			{
				this._dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent arg0)
			{
				// Copies the check box state into the comparator and re-sorts at once, keeping the
				// selected element selected.
				this._dialog._comperator.setFoldersFirst(this._dialog._sortFoldersFirst.getSelection());
				this._dialog.reorder();
			}

			private readonly OrganizeFavoritesDialog _dialog;
		}

		internal class FolderChangeListener : java.lang.Object, IFavoritesEventListener.AnyChange
		{
			internal FolderChangeListener(OrganizeFavoritesDialog dialog)
			{
				this._dialog = dialog;
			}

			public virtual void onChange(IFavorite fav)
			{
				// Redraws from _ordered at the last row; it does not reread the folder's children.
				this._dialog.refresh(this._dialog._selectionIndex, null);
			}

			private readonly OrganizeFavoritesDialog _dialog;
		}

		internal class TableSelectionListener : SelectionAdapter
		{
			internal TableSelectionListener(OrganizeFavoritesDialog dialog)
			{
				this._dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent arg0)
			{
				this._dialog.refreshButtons();
			}

			private readonly OrganizeFavoritesDialog _dialog;
		}

		internal class FavoritesLabelProvider : java.lang.Object, ITableLabelProvider, IBaseLabelProvider
		{
			internal FavoritesLabelProvider(OrganizeFavoritesDialog dialog)
			{
				this._dialog = dialog;
			}

			public virtual void removeListener(ILabelProviderListener arg0)
			{
			}

			public virtual bool isLabelProperty(object arg0, string arg1)
			{
				return false;
			}

			public virtual void dispose()
			{
			}

			public virtual void addListener(ILabelProviderListener arg0)
			{
			}

			public virtual string getColumnText(object arg0, int index)
			{
				int column = index;
				// Maps the visible column to a fixed layout, 0 follow, 1 name and 2 location. For
				// example, without the follow column, visible index 0 becomes 1 and shows the
				// title.
				if (!this._dialog._showFollowStatus)
				{
					column++;
				}
				switch (column)
				{
				case 1:
					if (arg0 is IFavorite)
					{
						return ((IFavorite)arg0).getTitle();
					}
					if (arg0 is ProvisionedFavoriteFolder)
					{
						return ((ProvisionedFavoriteFolder)arg0).getFolderName();
					}
					// A folder has no location, so it falls through to the empty string, as does
					// any other element type.
					break;
				case 2:
					if (arg0 is IFavorite)
					{
						return ((IFavorite)arg0).getFullUrl();
					}
					break;
				}
				return "";
			}

			public virtual Image getColumnImage(object arg0, int index)
			{
				if (arg0 is IFavorite)
				{
					IFavorite favorite = (IFavorite)arg0;
					int column = index;
					if (!this._dialog._showFollowStatus)
					{
						column++;
					}
					if (column == 0)
					{
						if (!favorite.isFollow())
						{
							return null;
						}
						return FabricImages.NoisyIsFollowedImage.getImage();
					}
					else if (column == 1)
					{
						return Favorite.getImage(favorite);
					}
				}
				else if (arg0 is ProvisionedFavoriteFolder && index == (this._dialog._showFollowStatus ? 1 : 0))
				{
					return FabricImages.FolderImage.getImage();
				}
				return null;
			}

			private readonly OrganizeFavoritesDialog _dialog;
		}

		internal class ColumnSelectionListener : SelectionAdapter
		{
			internal ColumnSelectionListener(OrganizeFavoritesDialog dialog)
			{
				this._dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				this._dialog.tableColumnClicked((TableColumn)e.widget);
			}

			private readonly OrganizeFavoritesDialog _dialog;
		}

		internal class OrderButtonListener : SelectionAdapter
		{
			internal OrderButtonListener(OrganizeFavoritesDialog dialog)
			{
				this._dialog = dialog;
			}

			public override void widgetSelected(SelectionEvent arg0)
			{
				// Swaps the selected row with its neighbour, clamping the target to the list. For
				// example, with three rows, selecting row 2 and pressing down gives target 3,
				// clamped back to 2, which equals the selection, so nothing happens.
				int selectionIndex = this._dialog._favoritesTable.getSelectionIndex();
				int target = (arg0.widget == this._dialog._upButton) ? (selectionIndex - 1) : (selectionIndex + 1);
				if (target < 0)
				{
					target = 0;
				}
				if (target >= this._dialog._ordered.size())
				{
					target = this._dialog._ordered.size() - 1;
				}
				if (selectionIndex == target)
				{
					return;
				}
				java.util.Collections.swap(this._dialog._ordered, selectionIndex, target);
				// A manual move breaks any sort order, so the header indicator and the
				// comparator's sort field are cleared.
				this._dialog._favoritesTable.setSortColumn(null);
				this._dialog._comperator.setSortByField(null);
				// Selects the moved element at its new row so the button can be pressed
				// repeatedly.
				this._dialog.refresh(target, null);
			}

			private readonly OrganizeFavoritesDialog _dialog;
		}

		internal class ButtonKeyListener : KeyAdapter
		{
			internal ButtonKeyListener(OrganizeFavoritesDialog dialog, int buttonIdUp, int buttonIdDown)
			{
				this._dialog = dialog;
				this.buttonIdUp = buttonIdUp;
				this.buttonIdDown = buttonIdDown;
			}

			public override void keyPressed(KeyEvent e)
			{
				Button button = null;
				switch (e.keyCode)
				{
				// Up or left focuses the button whose id is one less, down or right the one whose
				// id is one more. With OK and Cancel next to each other this moves between them,
				// and an id with no button gives null, which the check below skips.
				case SWT.ARROW_UP:
				case SWT.ARROW_LEFT:
					button = this._dialog.getButton(this.buttonIdDown);
					break;
				case SWT.ARROW_DOWN:
				case SWT.ARROW_RIGHT:
					button = this._dialog.getButton(this.buttonIdUp);
					break;
				}
				if (button != null)
				{
					button.setFocus();
				}
			}

			private readonly OrganizeFavoritesDialog _dialog;

			private readonly int buttonIdUp;

			private readonly int buttonIdDown;
		}
	}
}
