/*
 * Lets the user pick people or groups for a field. The dialog stacks a prompt, a search row, a
 * result table and a strip of chosen entries. Typing in the search box enables the Go button.
 * Enter or the button schedules a SearchJob, which fills the table with matches through
 * JUIUtil.syncExec. Double-click, a key action in the table or the Add button merge the table
 * selection into _values, which feeds the chosen strip and is wrapped by getValue. Static
 * forwarders give the nested listener classes access to private members.
 */
using java.lang;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class PersonOrGroupDialog : PropertyDialog
	{
		/// <summary>
		/// Header texts for the five table columns, set in the static constructor; their order must
		/// match the five cell strings built in AddTableItem.
		/// </summary>
		private static string[] _columnNames;

		public PersonOrGroupDialog(Shell parent, string title, Field fieldInfo, BasePropertyUIItem owner) : base(parent, title, true, owner.getValidator(), false)
		{
			this._owner = owner;
			this._fieldInfo = fieldInfo;
		}

		/// <summary>
		/// Forwarder so nested listeners can reach the private AddSelectedItems.
		/// </summary>
		internal static void AddSelectedItems(PersonOrGroupDialog pogd)
		{
			pogd.AddSelectedItems();
		}

		protected internal virtual void CreateTitlePanel(Composite composite)
		{
			Composite composite2 = new Composite(composite, SWT.NONE);
			GridLayout gridLayout = new GridLayout(1, false);
			composite2.setLayout(gridLayout);
			GridData gridData = new GridData(SWT.FILL, SWT.BEGINNING, true, false);
			composite2.setLayoutData(gridData);
			Label label = new Label(composite2, SWT.NONE);
			// The prompt wording depends on whether the field definition allows persons only.
			if (((PersonOrGroupFieldDefinition)this._fieldInfo.getDefinition()).isPersonOnly())
			{
				label.setText(PropertyMessages.PersonOrGroupSelectPersonMsg);
			}
			else
			{
				label.setText(PropertyMessages.PersonOrGroupSelectPersonOrGroupMsg);
			}
		}

		/// <summary>
		/// Adds a full-width label between the title panel and the search row.
		/// </summary>
		private void AddSeparator(Composite parent)
		{
			Label control = new Label(parent, 259);
			control.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, true, false));
		}

		protected internal virtual void CreateSearchPanel(Composite composite)
		{
			Composite composite2 = new Composite(composite, SWT.NONE);
			// Three columns hold the "Find" label, the search text and the Go button in one row.
			GridLayout gridLayout = new GridLayout(3, false);
			composite2.setLayout(gridLayout);
			GridData gridData = new GridData(SWT.FILL, SWT.BEGINNING, true, false);
			composite2.setLayoutData(gridData);
			Label label = new Label(composite2, SWT.CENTER);
			label.setText(PropertyMessages.PersonOrGroupFind);
			label.setLayoutData(new GridData(SWT.BEGINNING, GridData.CENTER, false, false));
			this._text = new Text(composite2, SWT.BORDER);
			this._text.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			this._text.setBounds(100, 50, 70, 20);
			// Keyboard activation on the search text runs Search through SearchKeyAction, the same
			// path as the Go button.
			JUIUtil.addKeyboardActivation(this._text, false, new PersonOrGroupDialog.SearchKeyAction(this));
			this._searchBtn = new Button(composite2, SWT.PUSH);
			this.setButtonLayoutData(this._searchBtn);
			this._searchBtn.setBounds(40, 50, 50, 20);
			this._searchBtn.setSize(new Point(100, this._searchBtn.getSize().y));
			this._searchBtn.setText(PropertyMessages.PersonOrGroupGo);
			this._searchBtn.addSelectionListener(new PersonOrGroupDialog.SearchButtonListener(this));
			// The button starts disabled; SearchTextModifyListener enables it only once the text
			// holds non-whitespace characters.
			this._searchBtn.setEnabled(false);
			this._text.addModifyListener(new PersonOrGroupDialog.SearchTextModifyListener(this));
		}

		/// <summary>
		/// Columns must exist before FillTable runs, because AddTableItem writes five cells per
		/// row.
		/// </summary>
		protected internal virtual void createTable(Composite parent)
		{
			Composite composite = new Composite(parent, SWT.NONE);
			GridLayout gridLayout = new GridLayout(1, false);
			composite.setLayout(gridLayout);
			GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			composite.setLayoutData(gridData);
			int bit = 68352;
			// A multi-user field adds one extra style bit to the table style.
			if (this.isMultiUser())
			{
				bit |= 2;
			}
			this._table = new Table(composite, bit);
			this._table.setHeaderVisible(true);
			this._table.setLinesVisible(false);
			GridData gridData2 = new GridData(SWT.FILL, SWT.FILL, true, true);
			// Size hints are passed through JUIUtil.scale rather than used as raw pixels.
			gridData2.heightHint = JUIUtil.scale(180);
			gridData2.widthHint = JUIUtil.scale(500);
			this._table.setLayoutData(gridData2);
			this.createTableColumns();
			this.registerActivationListeners();
			// Before any search, the table lists every principal the field value returns from
			// getAllPrincipals.
			this.FillTable();
		}

		/// <summary>
		/// Builds the Add button and the SelectedText strip; removing an entry from the strip goes
		/// through ResultRemoveListener to RemoveValue(UserInfo).
		/// </summary>
		protected internal virtual void CreateResultPanel(Composite composite)
		{
			Composite composite2 = new Composite(composite, SWT.NONE);
			GridLayout gridLayout = new GridLayout(2, false);
			composite2.setLayout(gridLayout);
			GridData gridData = new GridData(SWT.FILL, GridData.END, true, false);
			composite2.setLayoutData(gridData);
			Button button = new Button(composite2, SWT.NONE);
			this.setButtonLayoutData(button);
			button.setText(PropertyMessages.PersonOrGroupAdd);
			button.addSelectionListener(new PersonOrGroupDialog.AddButtonListener(this));
			this._resultTxt = new SelectedText(composite2, 2624);
			this._resultTxt.setBackground(JUIUtil.getAppBackground());
			this._resultTxt.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			this._resultTxt.setRemoveItemListener(new PersonOrGroupDialog.ResultRemoveListener(this));
			this.FillTxtResult();
		}

		/// <summary>
		/// Wraps each chosen UserInfo in a UserDataItem, so the strip shows a name but keeps the
		/// UserInfo as the item's data; with two users the strip gets two items joined by ";".
		/// </summary>
		private void SetResultText(SelectedText txt)
		{
			UserInfo[] values = this.getValues();
			SelectedText.IDataItem[] array = new SelectedText.IDataItem[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				UserInfo userInfo = values[i];
				array[i] = new PersonOrGroupDialog.UserDataItem(this, userInfo);
			}
			txt.Set(array, ";");
		}

		private void FillTxtResult()
		{
			this.SetResultText(this._resultTxt);
		}

		/// <summary>
		/// Lazily sets _values on first use: a single-value owner starts from the field's current
		/// principals, a multi-value owner from an empty array. Later calls return whatever the add
		/// and remove methods last stored.
		/// </summary>
		public virtual UserInfo[] getValues()
		{
			if (this._values == null)
			{
				if (!this._owner.isMultiValue())
				{
					this._values = ((PersonOrGroupValue)this._fieldInfo.getValue()).getPrincipals();
				}
				else
				{
					this._values = new UserInfo[0];
				}
			}
			return this._values;
		}

		/// <summary>
		/// Copies every entry except the one at index into an array one shorter; for [A, B, C] and
		/// index 1 the result is [A, C]. Callers pass an index found by matching, so values is
		/// never empty here.
		/// </summary>
		private void RemoveValue(int index)
		{
			UserInfo[] values = this.getValues();
			UserInfo[] remaining = new UserInfo[values.Length - 1];
			int count = 0;
			for (int i = 0; i < values.Length; i++)
			{
				if (i != index)
				{
					UserInfo[] array2 = remaining;
					int slot = count;
					count++;
					array2[slot] = values[i];
				}
			}
			this._values = remaining;
			this.FillTxtResult();
		}

		internal static void FillTable(PersonOrGroupDialog pogd, UserInfo[] uiarr)
		{
			pogd.FillTable(uiarr);
		}

		/// <summary>
		/// Returns an empty array when nothing is selected; rows whose data is null are skipped, so
		/// the result can be shorter than the selection.
		/// </summary>
		private UserInfo[] getSelectedItems()
		{
			UserInfo[] result;
			if (this._table.getSelectionCount() == 0)
			{
				result = new UserInfo[0];
			}
			else
			{
				ArrayList arrayList = new ArrayList();
				TableItem[] selection = this._table.getSelection();
				for (int i = 0; i < selection.Length; i++)
				{
					TableItem tableItem = selection[i];
					object data = tableItem.getData();
					if (data != null)
					{
						arrayList.add((UserInfo)data);
					}
				}
				result = (UserInfo[])arrayList.toArray(new UserInfo[0]);
			}
			return result;
		}

		private bool isMultiUser()
		{
			return ((PersonOrGroupFieldDefinition)this._fieldInfo.getDefinition()).isMulti();
		}

		internal static void RemoveValue(PersonOrGroupDialog pogd, UserInfo ui)
		{
			pogd.RemoveValue(ui);
		}

		/// <summary>
		/// Matches by getUserLocalId, not by reference, so a search result equal in id to a chosen
		/// entry counts as already present.
		/// </summary>
		private bool Exists(UserInfo pr)
		{
			UserInfo[] array = this.getValues();
			int length = array.Length;
			for (int i = 0; i < length; i++)
			{
				UserInfo userInfo = array[i];
				if (pr.getUserLocalId().Equals(userInfo.getUserLocalId()))
				{
					return true;
				}
			}
			return false;
		}

		internal static Table GetTable(PersonOrGroupDialog pogd)
		{
			return pogd._table;
		}

		/// <summary>
		/// Clears the table first, so each search replaces the earlier rows; an empty array leaves
		/// the table empty.
		/// </summary>
		private void FillTable(UserInfo[] users)
		{
			this._table.removeAll();
			for (int i = 0; i < users.Length; i++)
			{
				this.AddTableItem(users[i]);
			}
		}

		private void AddTableItem(UserInfo usrInfo)
		{
			TableItem tableItem = new TableItem(this._table, SWT.NONE);
			// The name column uses the UserFullName property when present, else the display name;
			// a missing JobTitle becomes an empty cell.
			UserProperty jobTitle = usrInfo.getUserProperty("JobTitle");
			UserProperty userProperty = usrInfo.getUserProperty("UserFullName");
			string[] array = new string[]
			{
				(userProperty == null) ? usrInfo.getDisplayName() : ((string)userProperty.getValue()),
				(jobTitle == null) ? "" : ((string)jobTitle.getValue()),
				usrInfo.getDepartment(),
				usrInfo.getEmail(),
				usrInfo.getAccountName()
			};
			tableItem.setText(array);
			// Storing the UserInfo as row data is what lets getSelectedItems map selected rows
			// back to users.
			tableItem.setData(usrInfo);
		}

		private TableColumn createTableColumn(string displayName)
		{
			TableColumn tableColumn = new TableColumn(this._table, SWT.LEFT);
			tableColumn.setText(displayName);
			tableColumn.setResizable(true);
			// Each column starts 100 wide and the user can resize it.
			tableColumn.setWidth(100);
			return tableColumn;
		}

		private void createTableColumns()
		{
			for (int i = 0; i < PersonOrGroupDialog._columnNames.Length; i++)
			{
				this.createTableColumn(PersonOrGroupDialog._columnNames[i]);
			}
		}

		/// <summary>
		/// Mouse double-click and keyboard activation on the table both end in AddSelectedItems.
		/// </summary>
		private void registerActivationListeners()
		{
			this._table.addMouseListener(new PersonOrGroupDialog.TableMouseListener(this));
			JUIUtil.addKeyboardActivation(this._table, false, new PersonOrGroupDialog.TableKeyAction(this));
		}

		private void FillTable()
		{
			this.FillTable(((PersonOrGroupValue)this._fieldInfo.getValue()).getAllPrincipals());
		}

		/// <summary>
		/// Merges the table selection into _values. A multi-user field keeps existing entries in
		/// order and appends only selected users whose local id is not already present. A
		/// single-user field replaces the value instead, after a confirmation when a value is
		/// already set.
		/// </summary>
		private void AddSelectedItems()
		{
			UserInfo[] selectedItems = this.getSelectedItems();
			if (this.isMultiUser())
			{
				ArrayList arrayList = new ArrayList();
				UserInfo[] values = this.getValues();
				for (int i = 0; i < values.Length; i++)
				{
					arrayList.add(values[i]);
				}
				// Example: values [A] and selection [A, B] give [A, B], since A already exists by
				// local id.
				for (int j = 0; j < selectedItems.Length; j++)
				{
					if (!this.Exists(selectedItems[j]))
					{
						arrayList.add(selectedItems[j]);
					}
				}
				this._values = (UserInfo[])arrayList.toArray(this._values);
			}
			else
			{
				if (this._values != null && this._values.Length > 0)
				{
					int answer = JUIUtil.getMsgDialog(groupName, PropertyMessages.PersonOrGroupReplaceUser, JUIUtil.YesNoStrings, 0, this.getShell()).open();
					// Any answer other than the first button leaves the current value unchanged.
					if (answer != 0)
					{
						return;
					}
				}
				// The whole selection becomes the value; an empty selection clears it.
				this._values = selectedItems;
			}
			// Redraws the strip so it matches the updated _values.
			this.FillTxtResult();
		}

		/// <summary>
		/// Removes only the first entry whose local id matches; if none matches, _values is left as
		/// it was.
		/// </summary>
		private void RemoveValue(UserInfo pr)
		{
			UserInfo[] values = this.getValues();
			for (int i = 0; i < values.Length; i++)
			{
				if (pr.getUserLocalId().Equals(values[i].getUserLocalId()))
				{
					this.RemoveValue(i);
					break;
				}
			}
		}

		private void Search()
		{
			string searchText = this._text.getText();
			// Null, empty or whitespace-only text starts no search, which mirrors the button
			// enabling rule.
			if (searchText != null && searchText.Trim() != "")
			{
				new PersonOrGroupDialog.SearchJob(this, true, searchText).schedule();
			}
		}

		static PersonOrGroupDialog()
		{
			PersonOrGroupDialog._columnNames = new string[]
			{
				PropertyMessages.PersonOrGroupName,
				PropertyMessages.PersonOrGroupTitle,
				PropertyMessages.PersonOrGroupDepartment,
				PropertyMessages.PersonOrGroupEMail,
				PropertyMessages.PersonOrGroupAccount
			};
		}

		/// <summary>
		/// Panels are added top to bottom in this order: prompt, divider, search row, table, chosen
		/// strip.
		/// </summary>
		protected internal override void renderPanelContents(Composite panel)
		{
			this.CreateTitlePanel(panel);
			this.AddSeparator(panel);
			this.CreateSearchPanel(panel);
			this.createTable(panel);
			this.CreateResultPanel(panel);
		}

		protected internal override Button createButton(Composite parent, int id, string label, bool defaultButton)
		{
			// Every button the base creates is forced to be non-default, whatever the caller asked
			// for.
			return base.createButton(parent, id, label, false);
		}

		protected internal override object getValue()
		{
			// Wraps the current chosen users, lazily initialised by getValues, as the dialog's
			// result value.
			return new PersonOrGroupPropertyUIItem.MyPersonOrGroupValue(this.getValues());
		}

		internal static Text GetTextField(PersonOrGroupDialog pogd)
		{
			return pogd._text;
		}

		internal static Field GetFieldInfo(PersonOrGroupDialog pogd)
		{
			return pogd._fieldInfo;
		}

		internal static Button GetSearchButton(PersonOrGroupDialog pogd)
		{
			return pogd._searchBtn;
		}

		internal static void Search(PersonOrGroupDialog pogd)
		{
			pogd.Search();
		}

		private SelectedText _resultTxt;

		private UserInfo[] _values;

		private BasePropertyUIItem _owner;

		private string _title;

		private Field _fieldInfo;

		private Table _table;

		private Text _text;

		private Button _searchBtn;

		internal class AddButtonListener : SelectionAdapter
		{
			internal AddButtonListener(PersonOrGroupDialog pogd)
			{
				this._dialog = pogd;
			}

			public override void widgetSelected(SelectionEvent @event)
			{
				PersonOrGroupDialog.AddSelectedItems(this._dialog);
			}

			internal PersonOrGroupDialog _dialog;
		}

		internal class ResultRemoveListener : Object, SelectedText.IRemoveItem
		{
			internal ResultRemoveListener(PersonOrGroupDialog pogd)
			{
				this._dialog = pogd;
			}

			/// <summary>
			/// The cast holds because UserDataItem.getData returns the UserInfo it wraps.
			/// </summary>
			public virtual void Remove(object data)
			{
				PersonOrGroupDialog.RemoveValue(this._dialog, (UserInfo)data);
			}

			internal PersonOrGroupDialog _dialog;
		}

		internal class UserDataItem : Object, SelectedText.IDataItem
		{
			internal UserDataItem(PersonOrGroupDialog pogd, UserInfo ui)
			{
				this._dialog = pogd;
				this._user = ui;
			}

			public virtual object getData()
			{
				return this._user;
			}

			/// <summary>
			/// Uses the same name rule as the table's first column: UserFullName when present, else
			/// the display name.
			/// </summary>
			public virtual string getText()
			{
				UserProperty userProperty = this._user.getUserProperty("UserFullName");
				return (userProperty == null) ? this._user.getDisplayName() : ((string)userProperty.getValue());
			}

			internal PersonOrGroupDialog _dialog;

			private UserInfo _user;
		}

		internal class SearchKeyAction : Object, Runnable
		{
			internal SearchKeyAction(PersonOrGroupDialog pogd)
			{
				this._dialog = pogd;
			}

			public virtual void run()
			{
				PersonOrGroupDialog.Search(this._dialog);
			}

			internal PersonOrGroupDialog _dialog;
		}

		internal class SearchButtonListener : SelectionAdapter
		{
			internal SearchButtonListener(PersonOrGroupDialog pogd)
			{
				this._dialog = pogd;
			}

			public override void widgetSelected(SelectionEvent @event)
			{
				PersonOrGroupDialog.Search(this._dialog);
			}

			internal PersonOrGroupDialog _dialog;
		}

		internal class SearchTextModifyListener : Object, ModifyListener
		{
			internal SearchTextModifyListener(PersonOrGroupDialog pogd)
			{
				this._dialog = pogd;
			}

			public virtual void modifyText(ModifyEvent e)
			{
				// Enables Go only when the text is non-empty both as typed and after trimming.
				PersonOrGroupDialog.GetSearchButton(this._dialog).setEnabled(JTextUtil.notEmpty(PersonOrGroupDialog.GetTextField(this._dialog).getText()) && JTextUtil.notEmpty(PersonOrGroupDialog.GetTextField(this._dialog).getText().Trim()));
			}

			internal PersonOrGroupDialog _dialog;
		}

		/// <summary>
		/// Runs the search through the field's PersonOrGroupValue and passes the results back to
		/// the dialog table.
		/// </summary>
		internal class SearchJob : SecondJob
		{
			internal SearchJob(PersonOrGroupDialog pogd, bool flag, string name) : base(flag)
			{
				this._dialog = pogd;
				this._searchText = name;
			}

			internal static PersonOrGroupDialog GetDialog(PersonOrGroupDialog.SearchJob job)
			{
				return job._dialog;
			}

			protected internal override void run()
			{
				// Queries the field value's search with the text captured when the job was
				// created, not the current text box content.
				UserInfo[] uiarr = ((PersonOrGroupValue)PersonOrGroupDialog.GetFieldInfo(this._dialog).getValue()).search(this._searchText);
				// Table filling is wrapped in FillTableAction and handed to JUIUtil.syncExec
				// instead of touching the table directly from run.
				JUIUtil.syncExec(new PersonOrGroupDialog.SearchJob.FillTableAction(this, uiarr));
			}

			internal PersonOrGroupDialog _dialog;

			private string _searchText;

			internal class FillTableAction : Object, Runnable
			{
				internal FillTableAction(PersonOrGroupDialog.SearchJob job, UserInfo[] uiarr)
				{
					this._job = job;
					this._users = uiarr;
				}

				public virtual void run()
				{
					PersonOrGroupDialog.FillTable(PersonOrGroupDialog.SearchJob.GetDialog(this._job), this._users);
				}

				internal PersonOrGroupDialog.SearchJob _job;

				private UserInfo[] _users;
			}
		}

		internal class TableMouseListener : MouseAdapter
		{
			internal TableMouseListener(PersonOrGroupDialog pogd)
			{
				this._dialog = pogd;
			}

			public override void mouseDown(MouseEvent @event)
			{
				// A click outside any row clears the table selection.
				TableItem item = PersonOrGroupDialog.GetTable(this._dialog).getItem(new Point(@event.x, @event.y));
				if (item == null)
				{
					PersonOrGroupDialog.GetTable(this._dialog).setSelection(new int[0]);
				}
			}

			public override void mouseDoubleClick(MouseEvent @event)
			{
				// Double-clicking a row adds the current selection; double-clicking empty space
				// clears the selection instead.
				TableItem item = PersonOrGroupDialog.GetTable(this._dialog).getItem(new Point(@event.x, @event.y));
				if (item == null)
				{
					PersonOrGroupDialog.GetTable(this._dialog).setSelection(new int[0]);
				}
				else
				{
					PersonOrGroupDialog.AddSelectedItems(this._dialog);
				}
			}

			internal PersonOrGroupDialog _dialog;
		}

		internal class TableKeyAction : Object, Runnable
		{
			internal TableKeyAction(PersonOrGroupDialog pogd)
			{
				this._dialog = pogd;
			}

			/// <summary>
			/// Keyboard activation in the table adds the selected rows, the same as the Add button.
			/// </summary>
			public virtual void run()
			{
				PersonOrGroupDialog.AddSelectedItems(this._dialog);
			}

			internal PersonOrGroupDialog _dialog;
		}
	}
}
