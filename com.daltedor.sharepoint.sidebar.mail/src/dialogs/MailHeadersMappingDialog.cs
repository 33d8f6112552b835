/*
 * Shows a modal dialog for editing the list of mail header to field mappings as a two-column table
 * of header and fields. The table is filled from the mapping list passed in, and each row keeps
 * its mapping object as item data; rows added in the dialog have no data. Add, edit and remove
 * actions, reached through buttons, a double click and small listener classes, change only the
 * table rows and a pending-deletion list. Only okPressed writes the rows and deletions back to the
 * mapping list, so cancelling leaves that list untouched.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.settings;
using java.lang;
using java.text;
using java.util;
using List = java.util.List;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.mail.dialogs
{
	
	public class MailHeadersMappingDialog : org.eclipse.jface.dialogs.Dialog
	{
		
		/// <summary>
		/// The caller's mapping list: initMappingTable only reads it, and okPressed is the only
		/// method here that adds to it or removes from it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ProvisionedMailHeaderMappingList _mapping;
		
		/// <summary>
		/// Provisioned mappings whose rows were removed. They are kept here and removed from
		/// _mapping only in okPressed, so a cancelled dialog removes nothing.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/mail/ProvisionedMailHeaderMapping;>;")]
		private List _deletedMapping;
		
		private Table _mappingTable;
		
		private Button _btnEdit;
		
		private Button _btnRemove;
		
		[Signature("Ljava/util/List<Lorg/eclipse/swt/widgets/TableItem;>;")]
		private List items;
		
		/// <summary>
		/// Forwards to the private addNewMapping so that AddButtonListener can reach it.
		/// </summary>
		[LineNumberTable(232)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void accessAddNewMapping(MailHeadersMappingDialog mhmd, string header, string fields)
		{
			mhmd.addNewMapping(header, fields);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 92, 98, 109, 109, 119, 108, 110, 104, 119,
				108, 108, 136, 245, 75, 123, 116, 127, 1, 233,
				61, 233, 70, 105
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initMappingTable()
		{
			_mappingTable.setHeaderVisible(true);
			_mappingTable.setLinesVisible(false);
			TableColumn tableColumn = new TableColumn(_mappingTable, SWT.LEFT);
			tableColumn.setText(MailDialogsMessages.MailHeadersMappingDialogHeaderHeader);
			tableColumn.setWidth(JUIUtil.scale(100));
			tableColumn.setResizable(true);
			TableColumn tableColumn2 = new TableColumn(_mappingTable, SWT.LEFT);
			tableColumn2.setText(MailDialogsMessages.MailHeadersMappingDialogHeaderFields);
			// This width is only the starting value; ColumnResizeListener resets it on the table's
			// first resize.
			tableColumn2.setWidth(250);
			tableColumn2.setResizable(true);
			_mappingTable.addListener(SWT.Resize, new MailHeadersMappingDialog.ColumnResizeListener(this, tableColumn2));
			Iterator iterator = _mapping.iterator();
			while (iterator.hasNext())
			{
				IMailHeaderMapping mailHeaderMapping = (IMailHeaderMapping)iterator.next();
				TableItem tableItem = new TableItem(_mappingTable, SWT.NONE);
				tableItem.setText(new string[]
					{
						mailHeaderMapping.getDisplayName(),
						mailHeaderMapping.getFields()
					});
				tableItem.setData(mailHeaderMapping);
			}
			// The rows are created in the list's own order, so they are sorted by header text
			// afterwards.
			sortMappingTable();
		}
		
		[LineNumberTable(new byte[]
			{
				159, 82, 98, 110, 162, 111, 105, 105, 105
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateCurrentMapping(string header, string fields)
		{
			if (_mappingTable.getSelectionCount() == 0)
			{
				return;
			}
			TableItem tableItem = _mappingTable.getSelection()[0];
			tableItem.setText(0, header);
			tableItem.setText(1, fields);
			sortMappingTable();
		}
		
		[LineNumberTable(new byte[]
			{
				159, 75, 130, 109, 108, 104, 106, 105, 108, 112,
				127, 2, 107, 105, 118, 106, 106, 109, 227, 54,
				15, 237, 80
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sortMappingTable()
		{
			TableItem[] items = _mappingTable.getItems();
			Collator instance = Collator.getInstance(Locale.getDefault());
			for (int i = 1; i < items.Length; i++)
			{
				string header = items[i].getText();
				for (int j = 0; j < i; j++)
				{
					string otherHeader = items[j].getText();
					if (instance.compare(header, otherHeader) < 0)
					{
						string[] strArray = new string[]
							{
								items[i].getText(0),
								items[i].getText(1)
							};
						object data = items[i].getData();
						// SWT rows cannot be moved, so the row is disposed and a new one is
						// created at index j with the same texts and data.
						items[i].dispose();
						TableItem tableItem = new TableItem(_mappingTable, SWT.NONE, j);
						tableItem.setText(strArray);
						tableItem.setData(data);
						// Re-read because disposing and inserting shifted every index between j
						// and i.
						items = _mappingTable.getItems();
						break;
					}
				}
			}
		}
		
		[LineNumberTable(new byte[]
			{
				159, 84, 130, 115, 117, 105
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addNewMapping(string header, string fields)
		{
			TableItem tableItem = new TableItem(_mappingTable, SWT.NONE);
			tableItem.setText(new string[]
				{
					header,
					fields
				});
			sortMappingTable();
		}
		
		[LineNumberTable(new byte[]
			{
				159, 98, 162, 110, 162, 111, 105, 105, 109, 114,
				101, 162, 108, 40, 136, 106, 151
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void actionEditItem()
		{
			if (_mappingTable.getSelectionCount() == 0)
			{
				return;
			}
			TableItem tableItem = _mappingTable.getSelection()[0];
			string header = tableItem.getText(0);
			string fields = tableItem.getText(1);
			IMailHeaderMapping mailHeaderMapping = (IMailHeaderMapping)tableItem.getData();
			int canEdit;
			if (mailHeaderMapping != null && mailHeaderMapping.isReadOnly())
			{
				canEdit = 0;
			}
			else
			{
				canEdit = 1;
			}
			if (canEdit == 0)
			{
				return;
			}
			EditMailHeaderMappingDialog editMailHeaderMappingDialog = new EditMailHeaderMappingDialog(this.getShell(), MailDialogsMessages.EditMailHeaderMappingDialogEditTitle, header, fields);
			// On cancel the row is left unchanged.
			if (editMailHeaderMappingDialog.open() == Window.OK)
			{
				updateCurrentMapping(editMailHeaderMappingDialog.getHeader(), editMailHeaderMappingDialog.getFields());
			}
		}
		
		[LineNumberTable(new byte[]
			{
				159, 79, 98, 110, 162, 111, 109, 100, 174, 121
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void removeCurrentMapping()
		{
			if (_mappingTable.getSelectionCount() == 0)
			{
				return;
			}
			TableItem tableItem = _mappingTable.getSelection()[0];
			ProvisionedMailHeaderMapping provisionedMailHeaderMapping = (ProvisionedMailHeaderMapping)tableItem.getData();
			ProvisionedMailHeaderMapping provisionedMailHeaderMapping2 = provisionedMailHeaderMapping;
			if (provisionedMailHeaderMapping2 != null)
			{
				_deletedMapping.add(provisionedMailHeaderMapping2);
			}
			// Uses the selection index rather than the item, since Table.remove takes an index.
			_mappingTable.remove(_mappingTable.getSelectionIndex());
		}
		
		[LineNumberTable(new byte[]
			{
				159, 131, 98, 234, 160, 221, 236, 159, 36, 104,
				108
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MailHeadersMappingDialog(ProvisionedMailHeaderMappingList mapping, Shell shell) : base(shell)
		{
			items = new ArrayList();
			_mapping = mapping;
			_deletedMapping = new ArrayList();
		}
		
		[LineNumberTable(new byte[]
			{
				159, 129, 66, 104, 108, 106
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(MailDialogsMessages.MailHeadersMappingDialogTitle);
			newShell.setImage(null);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 128, 162, 110
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void setShellStyle(int style)
		{
			// The style passed in is ignored and this fixed style value is always used.
			base.setShellStyle(67680);
		}
		
		[LineNumberTable(new byte[]
			{
				159, 126, 66, 110, 103, 104, 109, 110, 104, 110,
				168, 114, 103, 104, 104, 113, 113, 104, 104, 173,
				105, 104, 105, 110, 110, 105, 111, 105, 112, 105,
				108, 207, 104, 106, 109, 106, 238, 73, 110, 113,
				110, 109, 146, 104, 110, 113, 110, 109, 210, 242,
				78, 146, 103
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			GridLayout layout = new GridLayout();
			layout.numColumns = 2;
			layout.marginTop = JUIUtil.scale(7);
			layout.marginLeft = JUIUtil.scale(10);
			layout.marginRight = 0;
			layout.verticalSpacing = JUIUtil.scale(10);
			composite.setLayout(layout);
			_mappingTable = new Table(composite, SWT.FULL_SELECTION | SWT.BORDER | SWT.H_SCROLL | SWT.V_SCROLL);
			GridData layoutData = new GridData();
			layoutData.grabExcessVerticalSpace = true;
			layoutData.grabExcessHorizontalSpace = true;
			layoutData.minimumHeight = JUIUtil.scale(177);
			layoutData.minimumWidth = JUIUtil.scale(300);
			layoutData.horizontalAlignment = SWT.FILL;
			layoutData.verticalAlignment = SWT.FILL;
			_mappingTable.setLayoutData(layoutData);
			Composite composite2 = new Composite(composite, SWT.NONE);
			GridLayout layout2 = new GridLayout();
			layout2.numColumns = 1;
			layout2.marginHeight = JUIUtil.scale(5);
			layout2.marginLeft = JUIUtil.scale(5);
			layout2.marginRight = 0;
			layout2.verticalSpacing = JUIUtil.scale(10);
			composite2.setLayout(layout2);
			GridData layoutData2 = new GridData(SWT.FILL, SWT.TOP, true, true);
			composite2.setLayoutData(layoutData2);
			// One layout data object is shared by all buttons so they get the same width hint.
			GridData layoutData3 = new GridData(SWT.FILL, SWT.FILL, true, true);
			layoutData3.widthHint = JUIUtil.scale(80);
			// In an embedded window no Add or Remove button is created, so _btnRemove stays null
			// and the selection listener must check it.
			if (!JUIUtil.EMBEDDED_WINDOW)
			{
				Button button = new Button(composite2, SWT.PUSH);
				button.setText(MailDialogsMessages.MailHeadersMappingDialogAdd);
				button.setLayoutData(layoutData3);
				button.addSelectionListener(new MailHeadersMappingDialog.AddButtonListener(this));
			}
			_btnEdit = new Button(composite2, SWT.PUSH);
			_btnEdit.setText(MailDialogsMessages.MailHeadersMappingDialogEdit);
			_btnEdit.setLayoutData(layoutData3);
			_btnEdit.setEnabled(false);
			_btnEdit.addSelectionListener(new MailHeadersMappingDialog.EditButtonListener(this));
			if (!JUIUtil.EMBEDDED_WINDOW)
			{
				_btnRemove = new Button(composite2, SWT.PUSH);
				_btnRemove.setText(MailDialogsMessages.MailHeadersMappingDialogRemove);
				_btnRemove.setLayoutData(layoutData3);
				_btnRemove.setEnabled(false);
				_btnRemove.addSelectionListener(new MailHeadersMappingDialog.RemoveButtonListener(this));
			}
			_mappingTable.addSelectionListener(new MailHeadersMappingDialog.TableSelectionListener(this));
			_mappingTable.addMouseListener(new MailHeadersMappingDialog.TableDoubleClickListener(this));
			// Called last, so the rows are built after the table and its listeners exist.
			initMappingTable();
			return composite;
		}
		
		[LineNumberTable(new byte[]
			{
				159, 105, 130, 123, 106, 110, 104, 127, 1, 106,
				127, 6, 171, 236, 70, 106, 244, 47, 236, 85,
				126, 47, 170, 105
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void okPressed()
		{
			TableItem[] items;
			int count;
			int i;
			TableItem tableItem;
			string fields;
			IMailHeaderMapping mailHeaderMapping;
			ProvisionedMailHeaderMapping provisionedMailHeaderMapping;
			for (count = ((items = _mappingTable.getItems()).Length), i = 0; i < count; i++)
			{
				tableItem = items[i];
				fields = tableItem.getText(1);
				mailHeaderMapping = (IMailHeaderMapping)tableItem.getData();
				if (mailHeaderMapping != null)
				{
					if (!java.lang.String.instancehelper_equals(fields, mailHeaderMapping.getFields()) && !mailHeaderMapping.isReadOnly())
					{
						if (mailHeaderMapping is DefaultMailHeaderMapping)
						{
							provisionedMailHeaderMapping = _mapping.addNewMapping(mailHeaderMapping.getHeader(), mailHeaderMapping.getDisplayName(), fields, mailHeaderMapping.getVersion());
							provisionedMailHeaderMapping.setRemoveable(false);
						}
						else
						{
							mailHeaderMapping.setFields(fields);
						}
					}
				}
				else
				{
					// A row with no data was added in this dialog; its header text is used as both
					// header and display name, with version 0.
					string header = tableItem.getText(0);
					_mapping.addNewMapping(header, header, fields, 0);
				}
			}
			// Deletions are applied after the rows are processed, with false as removeItem's
			// second argument.
			Iterator iterator = _deletedMapping.iterator();
			while (iterator.hasNext())
			{
				ProvisionedMailHeaderMapping listItem = (ProvisionedMailHeaderMapping)iterator.next();
				_mapping.removeItem(listItem, false);
			}
			// Closing through the base class comes last, after every change has been written.
			base.okPressed();
		}
		
		[LineNumberTable(177)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void accessEditItem(MailHeadersMappingDialog mhmd)
		{
			mhmd.actionEditItem();
		}
		
		[LineNumberTable(251)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static void accessRemoveMapping(MailHeadersMappingDialog mhmd)
		{
			mhmd.removeCurrentMapping();
		}
		
		/// <summary>
		/// Gives the nested listener classes read access to private widgets.
		/// </summary>
		[LineNumberTable(39)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static Table accessMappingTable(MailHeadersMappingDialog mhmd)
		{
			return mhmd._mappingTable;
		}
		
		[LineNumberTable(40)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static Button accessEditButton(MailHeadersMappingDialog mhmd)
		{
			return mhmd._btnEdit;
		}
		
		[LineNumberTable(41)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static Button accessRemoveButton(MailHeadersMappingDialog mhmd)
		{
			return mhmd._btnRemove;
		}
		
		[EnclosingMethod("", "createDialogArea", "(Lorg/eclipse/swt/widgets/Composite;)Lorg/eclipse/swt/widgets/Control;")]
		[SpecialName]
		internal class AddButtonListener : SelectionAdapter
		{
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal MailHeadersMappingDialog dialog;
			
			[LineNumberTable(new byte[]
				{
					159, 142, 98, 232, 160, 103
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal AddButtonListener(MailHeadersMappingDialog mhmd)
			{
				dialog = mhmd;
			}
			
			[LineNumberTable(new byte[]
				{
					159, 116, 130, 113, 48, 135, 105, 122
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(SelectionEvent e)
			{
				EditMailHeaderMappingDialog editMailHeaderMappingDialog = new EditMailHeaderMappingDialog(this.dialog.getShell(), MailDialogsMessages.EditMailHeaderMappingDialogAddNewTitle, "", "");
				if (editMailHeaderMappingDialog.open() == Window.OK)
				{
					MailHeadersMappingDialog.accessAddNewMapping(this.dialog, editMailHeaderMappingDialog.getHeader(), editMailHeaderMappingDialog.getFields());
				}
			}
		}
		
		[EnclosingMethod("", "createDialogArea", "(Lorg/eclipse/swt/widgets/Composite;)Lorg/eclipse/swt/widgets/Control;")]
		[SpecialName]
		internal class EditButtonListener : SelectionAdapter
		{
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal MailHeadersMappingDialog dialog;
			
			[LineNumberTable(new byte[]
				{
					159, 142, 98, 232, 160, 116
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EditButtonListener(MailHeadersMappingDialog mhmd)
			{
				dialog = mhmd;
			}
			
			[LineNumberTable(118)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(SelectionEvent e)
			{
				MailHeadersMappingDialog.accessEditItem(dialog);
			}
		}
		
		[EnclosingMethod("", "createDialogArea", "(Lorg/eclipse/swt/widgets/Composite;)Lorg/eclipse/swt/widgets/Control;")]
		[SpecialName]
		internal class RemoveButtonListener : SelectionAdapter
		{
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal MailHeadersMappingDialog dialog;
			
			[LineNumberTable(new byte[]
				{
					159, 142, 98, 232, 160, 123
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal RemoveButtonListener(MailHeadersMappingDialog mhmd)
			{
				dialog = mhmd;
			}
			
			[LineNumberTable(125)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(SelectionEvent e)
			{
				MailHeadersMappingDialog.accessRemoveMapping(dialog);
			}
		}
		
		[EnclosingMethod("", "createDialogArea", "(Lorg/eclipse/swt/widgets/Composite;)Lorg/eclipse/swt/widgets/Control;")]
		[SpecialName]
		internal class TableSelectionListener : SelectionAdapter
		{
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal MailHeadersMappingDialog dialog;
			
			[LineNumberTable(new byte[]
				{
					159, 142, 98, 232, 160, 127
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TableSelectionListener(MailHeadersMappingDialog mhmd)
			{
				dialog = mhmd;
			}
			
			[LineNumberTable(new byte[]
				{
					159, 110, 130, 118, 116, 109, 113, 114, 100, 53,
					130, 110, 180
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void widgetSelected(SelectionEvent arg0)
			{
				if (MailHeadersMappingDialog.accessMappingTable(this.dialog).getSelectionCount() != 0)
				{
					TableItem tableItem = MailHeadersMappingDialog.accessMappingTable(this.dialog).getSelection()[0];
					IMailHeaderMapping mailHeaderMapping = (IMailHeaderMapping)tableItem.getData();
					int canEdit;
					if (mailHeaderMapping != null && mailHeaderMapping.isReadOnly())
					{
						canEdit = 0;
					}
					else
					{
						canEdit = 1;
					}
					MailHeadersMappingDialog.accessEditButton(this.dialog).setEnabled(canEdit != 0);
					int canRemove;
					if (mailHeaderMapping != null && (mailHeaderMapping is DefaultMailHeaderMapping || !mailHeaderMapping.isRemoveable()))
					{
						canRemove = 0;
					}
					else
					{
						canRemove = 1;
					}
					// Null when the dialog runs in an embedded window, because no Remove button
					// was made.
					if (MailHeadersMappingDialog.accessRemoveButton(this.dialog) != null)
					{
						MailHeadersMappingDialog.accessRemoveButton(this.dialog).setEnabled(canRemove != 0);
					}
				}
			}
		}
		
		[EnclosingMethod("", "createDialogArea", "(Lorg/eclipse/swt/widgets/Composite;)Lorg/eclipse/swt/widgets/Control;")]
		[SpecialName]
		internal class TableDoubleClickListener : MouseAdapter
		{
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal MailHeadersMappingDialog dialog;
			
			[LineNumberTable(new byte[]
				{
					159, 142, 98, 232, 160, 141
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal TableDoubleClickListener(MailHeadersMappingDialog mhmd)
			{
				dialog = mhmd;
			}
			
			[LineNumberTable(143)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseDoubleClick(MouseEvent e)
			{
				MailHeadersMappingDialog.accessEditItem(dialog);
			}
		}
		
		[EnclosingMethod("", "initMappingTable", "()V")]
		[SpecialName]
		internal class ColumnResizeListener : java.lang.Object, Listener
		{
			
			internal bool _resized;
			
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal MailHeadersMappingDialog dialog;
			
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private TableColumn fieldsColumn;
			
			[LineNumberTable(new byte[]
				{
					159, 142, 98, 239, 160, 211, 105
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ColumnResizeListener(MailHeadersMappingDialog mhmd, TableColumn tc)
			{
				dialog = mhmd;
				fieldsColumn = tc;
				_resized = false;
			}
			
			[LineNumberTable(new byte[]
				{
					159, 89, 162, 105, 119, 117, 136
				})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void handleEvent(Event e)
			{
				if (!_resized)
				{
					int width = MailHeadersMappingDialog.accessMappingTable(this.dialog).getClientArea().width;
					fieldsColumn.setWidth(width - JUIUtil.scale(100));
					_resized = true;
				}
			}
		}
	}
}
