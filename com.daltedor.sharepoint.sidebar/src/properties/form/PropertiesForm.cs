namespace com.daltedor.sharepoint.sidebar.properties.form
{
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using OperationBase = com.daltedor.common.OperationBase;
	using ITab = com.daltedor.sharepoint.sidebar.tabs.ITab;
	using TableVisibleColumn = com.daltedor.sharepoint.view.TableVisibleColumn;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	using CellEditor = org.eclipse.jface.viewers.CellEditor;
	using ICellEditorListener = org.eclipse.jface.viewers.ICellEditorListener;
	using SWT = org.eclipse.swt.SWT;
	using ScrolledComposite = org.eclipse.swt.custom.ScrolledComposite;
	using SelectionAdapter = org.eclipse.swt.events.SelectionAdapter;
	using SelectionEvent = org.eclipse.swt.events.SelectionEvent;
	using Font = org.eclipse.swt.graphics.Font;
	using GridData = org.eclipse.swt.layout.GridData;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using Button = org.eclipse.swt.widgets.Button;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using Label = org.eclipse.swt.widgets.Label;

	/// <summary>
	/// The full properties form of one or more items. The model says what the header, body and
	/// footer hold: field names get a label and the field's value (an editor when the mode and
	/// the field allow editing), "--ListVisibleColumn--" names a list column shown with the
	/// item's value, "--StringKey--" / "--StringValue--" entries are shown as text, and
	/// "--PanelStart--N" / "--PanelEnd--" group entries in N cells a row (all in one row without
	/// N). The other marks shape what follows them: the next panel (AlignLeft, AlignRight,
	/// PanelBottomMargin), the current panel (UserNoticeBackground, AccessibleName) or the next
	/// entry (ValueOnly, MaxValueLines, NoWrap). The model's actions become the buttons at the
	/// bottom.
	/// </summary>
	public class PropertiesForm : Composite, PropertiesFormModel.View, ITab, IUIWidgetsHandler
	{
		private static readonly Logger Log = Logger.getLogger(typeof(PropertiesForm).FullName);

		private readonly PropertiesTabContainer _container;
		private readonly PropertiesFormModel _model;
		private readonly UIOperationContext _uiCtx;
		private readonly java.util.List _editors = new java.util.ArrayList();
		private readonly java.util.List _buttons = new java.util.ArrayList();
		private ScrolledComposite _scroll;
		private Composite _content;
		private bool _modified;
		private bool _reopening;

		public PropertiesForm(Composite parent, int style, PropertiesFormModel model, UIOperationContext uiCtx)
			: base(parent is PropertiesTabContainer ? ((PropertiesTabContainer)parent).getTopContainer() : parent, style)
		{
			_container = parent as PropertiesTabContainer;
			_model = model;
			_uiCtx = uiCtx;
			GridLayout layout = new GridLayout(1, false);
			layout.marginWidth = JUIUtil.scale(4);
			layout.marginHeight = JUIUtil.scale(4);
			setLayout(layout);
			JUIUtil.setCssClassName(this, "PropertiesForm");
			_model.setView(this);
			createHeader();
			createBody();
			createButtons();
		}

		/// <summary>Scrolls the form so control is shown and gives it the focus.</summary>
		public static void showFrameAndFocus(Control control)
		{
			if (JUIUtil.isDisposedOrNull(control))
			{
				return;
			}
			for (Control c = control.getParent(); c != null; c = c.getParent())
			{
				if (c is ScrolledComposite)
				{
					((ScrolledComposite)c).showControl(control);
					break;
				}
			}
			control.setFocus();
		}

		private void createHeader()
		{
			Composite header = new Composite(this, SWT.NONE);
			header.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, true, false));
			GridLayout layout = new GridLayout(2, false);
			layout.marginWidth = 0;
			layout.marginHeight = 0;
			header.setLayout(layout);
			Label image = new Label(header, SWT.NONE);
			if (_model.getHeaderImage() != null)
			{
				image.setImage(_model.getHeaderImage());
			}
			Label title = new Label(header, SWT.WRAP);
			title.setText(JTextUtil.nullToEmpty(_model.getHeaderTitle()));
			title.setToolTipText(_model.getHeaderTitleTooltip(false));
			title.setFont(JUIUtil.resizeFont(getFont(), 2, SWT.BOLD));
			title.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
			title.getAccessible().addAccessibleListener(new TitleAccessibleListener(this));
			Composite entries = createEntriesPanel(this);
			renderEntries(entries, _model.getHeaderEntries());
		}

		private void createBody()
		{
			_scroll = new ScrolledComposite(this, SWT.V_SCROLL);
			_scroll.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			_scroll.setExpandHorizontal(true);
			_scroll.setExpandVertical(true);
			_content = createEntriesPanel(_scroll);
			renderEntries(_content, _model.getBodyEntries());
			renderEntries(_content, _model.getFooterEntries());
			_scroll.setContent(_content);
			_scroll.addListener(SWT.Resize, new ScrollResizeListener(this));
			updateScrollSize();
		}

		internal virtual void updateScrollSize()
		{
			if (!_scroll.isDisposed())
			{
				int width = System.Math.Max(_scroll.getClientArea().width, 1);
				_scroll.setMinSize(_content.computeSize(width, SWT.DEFAULT));
			}
		}

		private static Composite createEntriesPanel(Composite parent)
		{
			return createEntriesPanel(parent, 2);
		}

		private static Composite createEntriesPanel(Composite parent, int columns)
		{
			Composite panel = new Composite(parent, SWT.NONE);
			GridLayout layout = new GridLayout(columns, false);
			layout.marginWidth = 0;
			layout.marginHeight = 0;
			panel.setLayout(layout);
			panel.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, true, false));
			return panel;
		}

		private void renderEntries(Composite parent, string[] entries)
		{
			if (entries == null)
			{
				return;
			}
			Composite panel = parent;
			bool oneRow = false;
			int panelAlign = SWT.FILL;
			int panelBottomMargin = 0;
			bool valueOnly = false;
			bool noWrap = false;
			int maxLines = 0;
			foreach (string entry in entries)
			{
				if (JTextUtil.IsNullOrEmpty(entry))
				{
					continue;
				}
				PropertiesFormModel.LayoutOptions option = PropertiesFormModel.LayoutOptions.parse(entry);
				if (option == null || option == PropertiesFormModel.LayoutOptions.ListVisibleColumn || option == PropertiesFormModel.LayoutOptions.StringKey || option == PropertiesFormModel.LayoutOptions.StringValue)
				{
					Control[] cells = option == null ? renderField(panel, entry, valueOnly) : option == PropertiesFormModel.LayoutOptions.ListVisibleColumn ? renderColumn(panel, option.getValue(entry), valueOnly) : new Control[] { createText(panel, option.getValue(entry), option == PropertiesFormModel.LayoutOptions.StringValue) };
					limitValue(cells, noWrap, maxLines);
					valueOnly = noWrap = false;
					maxLines = 0;
				}
				else if (option == PropertiesFormModel.LayoutOptions.PanelStart)
				{
					int columns = option.getValue(entry, 0);
					oneRow = columns <= 0;
					panel = createEntriesPanel(parent, oneRow ? 1 : columns);
					panel.setLayoutData(new GridData(panelAlign, SWT.BEGINNING, panelAlign == SWT.FILL, false));
					((GridLayout)panel.getLayout()).marginBottom = panelBottomMargin;
					panelAlign = SWT.FILL;
					panelBottomMargin = 0;
				}
				else if (option == PropertiesFormModel.LayoutOptions.PanelEnd)
				{
					if (oneRow)
					{
						((GridLayout)panel.getLayout()).numColumns = System.Math.Max(panel.getChildren().Length, 1);
					}
					panel = parent;
					oneRow = false;
				}
				else if (option == PropertiesFormModel.LayoutOptions.AlignLeft || option == PropertiesFormModel.LayoutOptions.AlignRight)
				{
					panelAlign = option == PropertiesFormModel.LayoutOptions.AlignLeft ? SWT.BEGINNING : SWT.END;
				}
				else if (option == PropertiesFormModel.LayoutOptions.PanelBottomMargin)
				{
					panelBottomMargin = JUIUtil.scale(option.getValue(entry, 8));
				}
				else if (option == PropertiesFormModel.LayoutOptions.UserNoticeBackground)
				{
					panel.setBackground(com.daltedor.common.FabricColors.YellowHighlight.getColor());
				}
				else if (option == PropertiesFormModel.LayoutOptions.AccessibleName)
				{
					panel.getAccessible().addAccessibleListener(new PanelAccessibleListener(option.getValue(entry)));
				}
				else if (option == PropertiesFormModel.LayoutOptions.ValueOnly)
				{
					valueOnly = true;
				}
				else if (option == PropertiesFormModel.LayoutOptions.NoWrap)
				{
					noWrap = true;
				}
				else if (option == PropertiesFormModel.LayoutOptions.MaxValueLines)
				{
					maxLines = option.getValue(entry, 1);
				}
			}
		}

		private static Label createText(Composite panel, string text, bool grab)
		{
			Label label = new Label(panel, SWT.WRAP);
			label.setText(text);
			label.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, grab, false));
			return label;
		}

		/// <summary>The value cell (the last one) keeps to one line, or to maxLines lines.</summary>
		private void limitValue(Control[] cells, bool noWrap, int maxLines)
		{
			if (cells.Length == 0 || !(cells[cells.Length - 1].getLayoutData() is GridData))
			{
				return;
			}
			GridData data = (GridData)cells[cells.Length - 1].getLayoutData();
			if (noWrap)
			{
				data.grabExcessHorizontalSpace = false;
				data.horizontalAlignment = SWT.BEGINNING;
			}
			if (maxLines > 0)
			{
				data.heightHint = maxLines * JUIUtil.getTextHeight(cells[cells.Length - 1]);
			}
		}

		/// <summary>A list column (Name, Created, Modified ...) with the single item's value.</summary>
		private Control[] renderColumn(Composite panel, string columnName, bool valueOnly)
		{
			ViewItem[] items = getViewItems();
			TableVisibleColumn column = new TableVisibleColumn(columnName);
			string value = items.Length == 1 ? items[0].getValueForColumn(column) : "";
			if (valueOnly)
			{
				return new Control[] { createText(panel, value, true) };
			}
			Label key = createText(panel, column.getDisplayName(), false);
			return new Control[] { key, createText(panel, value, true) };
		}

		private Control[] renderField(Composite panel, string fieldName, bool valueOnly)
		{
			MultiViewItemsProperties props = _model.getItemProps();
			FieldPropertyDescriptor desc = props == null ? null : props.get(fieldName);
			if (desc == null)
			{
				return new Control[0];
			}
			Label key = null;
			if (!valueOnly)
			{
				key = new Label(panel, SWT.NONE);
				key.setText(desc.getDisplayName() + (desc.getDefinition().isRequired() && !_model.getMode().isReadOnly() ? " *" : ""));
				key.setLayoutData(new GridData(SWT.BEGINNING, SWT.BEGINNING, false, false));
			}
			object value = props.getPropertyValue(fieldName);
			Control valueControl = null;
			if (!_model.getMode().isReadOnly() && desc.isEditable())
			{
				CellEditor editor = desc.createPropertyEditor(panel);
				if (editor != null && editor.getControl() != null)
				{
					editor.setValue(value);
					editor.addListener(new EditorListener(this, desc, editor));
					editor.activate();
					_editors.add(new object[] { desc, editor });
					valueControl = editor.getControl();
				}
			}
			if (valueControl == null)
			{
				valueControl = desc.createValueControl(panel, value, this);
			}
			valueControl.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, true, false));
			return key == null ? new Control[] { valueControl } : new Control[] { key, valueControl };
		}

		private void createButtons()
		{
			PropertiesFormModel.BaseAction[] actions = _model.getActions();
			if (actions == null || actions.Length == 0)
			{
				return;
			}
			Composite bar = new Composite(this, SWT.NONE);
			bar.setLayoutData(new GridData(SWT.END, SWT.END, true, false));
			GridLayout layout = new GridLayout(actions.Length, true);
			layout.marginWidth = 0;
			bar.setLayout(layout);
			foreach (PropertiesFormModel.BaseAction action in actions)
			{
				if (action == null || !action.isVisible())
				{
					continue;
				}
				Button button = new Button(bar, SWT.PUSH);
				button.setText(JTextUtil.nullToEmpty(action.getText()));
				button.setToolTipText(action.getToolTipText());
				button.setEnabled(action.isEnabled());
				button.setData(action);
				button.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
				button.addSelectionListener(new ActionButtonListener(this, action));
				_buttons.add(button);
			}
		}

		internal virtual void runAction(PropertiesFormModel.BaseAction action)
		{
			try
			{
				action.run();
			}
			catch (System.Exception e)
			{
				Log.log(Level.WARNING, "Properties form action failed", e);
			}
		}

		/// <summary>Sets the editor's value on the items; false when the value is refused.</summary>
		internal virtual bool applyEditor(FieldPropertyDescriptor desc, CellEditor editor)
		{
			if (!editor.isValueValid() || !editor.isDirty())
			{
				return true;
			}
			bool applied = _model.getItemProps().directSetPropertyValue(desc, editor.getValue());
			if (applied)
			{
				_modified = true;
			}
			return applied;
		}

		public virtual void close(OperationBase afterClose)
		{
			if (_container != null)
			{
				_container.close(this, afterClose);
			}
			else
			{
				dispose();
			}
		}

		public virtual SideBarViewPart getSidebarViewPart()
		{
			return _uiCtx.getViewPart();
		}

		public virtual PropertiesFormModel getModel()
		{
			return _model;
		}

		public virtual ViewItem[] getViewItems()
		{
			return _model.getItemProps() == null ? new ViewItem[0] : _model.getItemProps().getViewItems();
		}

		public virtual Control getControl()
		{
			return this;
		}

		/// <summary>Whether values edited in the form are not submitted yet (a save submits the items' metadata).</summary>
		public virtual bool isModified()
		{
			foreach (ViewItem item in getViewItems())
			{
				if (_modified && item.getMetadata() != null && item.getMetadata().isDirty())
				{
					return true;
				}
			}
			return false;
		}

		public virtual bool verifyClose()
		{
			return _model.verifyClose();
		}

		/// <summary>
		/// Applies the values typed in the open editors; false when one is not valid or is refused. Unless all fields
		/// are validated, an editor the user left untouched is not checked.
		/// </summary>
		public virtual bool applyEditorValues(bool validateAll)
		{
			bool allValid = true;
			java.util.Iterator it = _editors.iterator();
			while (it.hasNext())
			{
				object[] pair = (object[])it.next();
				FieldPropertyDescriptor desc = (FieldPropertyDescriptor)pair[0];
				CellEditor editor = (CellEditor)pair[1];
				if (editor.getControl() == null || editor.getControl().isDisposed())
				{
					continue;
				}
				if (!editor.isValueValid())
				{
					if (!validateAll && !editor.isDirty())
					{
						continue;
					}
					allValid = false;
					if (editor.getErrorMessage() != null)
					{
						JUIUtil.openErrorMessageBox(PropertyMessages.PropertyEditingTitle, editor.getErrorMessage(), getShell());
					}
					continue;
				}
				allValid = applyEditor(desc, editor) && allValid;
			}
			return allValid;
		}

		public virtual bool isReopening()
		{
			return _reopening;
		}

		/// <summary>Opens the items in another mode in place of this form.</summary>
		public virtual void reopenMode(PropertiesTabContainer.PropertiesMode mode, ViewItem[] items, params object[] args)
		{
			if (_container == null || _container.isDisposed())
			{
				return;
			}
			_reopening = true;
			_container.createTabs(mode, items, _model.getBreadCrumbs(), args);
			dispose();
		}

		public virtual void enableUIWidgets(bool enabled)
		{
			foreach (Button button in (Button[])_buttons.toArray(new Button[0]))
			{
				if (!button.isDisposed())
				{
					button.setEnabled(enabled && ((PropertiesFormModel.BaseAction)button.getData()).isEnabled());
				}
			}
			if (!_content.isDisposed())
			{
				_content.setEnabled(enabled);
			}
		}

		public virtual string getTabId()
		{
			return "PropertiesForm." + _model.getMode().name();
		}

		public virtual string getTabName()
		{
			return _model.getHeaderTitle();
		}

		public virtual void onSelect()
		{
			setFocus();
		}

		public virtual void onActivate()
		{
		}

		public virtual bool onDeselect()
		{
			return true;
		}

		public virtual bool hasUpdates()
		{
			return false;
		}

		public virtual bool shouldHide()
		{
			return false;
		}

		public virtual bool selectOnStartup()
		{
			return false;
		}

		public override void dispose()
		{
			if (!_model.isDisposed())
			{
				_model.dispose();
			}
			base.dispose();
		}

		internal class EditorListener : java.lang.Object, ICellEditorListener
		{
			private readonly PropertiesForm _form;
			private readonly FieldPropertyDescriptor _desc;
			private readonly CellEditor _editor;

			internal EditorListener(PropertiesForm form, FieldPropertyDescriptor desc, CellEditor editor)
			{
				_form = form;
				_desc = desc;
				_editor = editor;
			}

			public virtual void applyEditorValue()
			{
				_form.applyEditor(_desc, _editor);
			}

			public virtual void cancelEditor()
			{
			}

			public virtual void editorValueChanged(bool oldValidState, bool newValidState)
			{
			}
		}

		internal class ActionButtonListener : SelectionAdapter
		{
			private readonly PropertiesForm _form;
			private readonly PropertiesFormModel.BaseAction _action;

			internal ActionButtonListener(PropertiesForm form, PropertiesFormModel.BaseAction action)
			{
				_form = form;
				_action = action;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				_form.runAction(_action);
			}
		}

		internal class ScrollResizeListener : java.lang.Object, org.eclipse.swt.widgets.Listener
		{
			private readonly PropertiesForm _form;

			internal ScrollResizeListener(PropertiesForm form)
			{
				_form = form;
			}

			public virtual void handleEvent(org.eclipse.swt.widgets.Event e)
			{
				_form.updateScrollSize();
			}
		}

		internal class PanelAccessibleListener : org.eclipse.swt.accessibility.AccessibleAdapter
		{
			private readonly string _name;

			internal PanelAccessibleListener(string name)
			{
				_name = name;
			}

			public override void getName(org.eclipse.swt.accessibility.AccessibleEvent e)
			{
				e.result = _name;
			}
		}

		internal class TitleAccessibleListener : org.eclipse.swt.accessibility.AccessibleAdapter
		{
			private readonly PropertiesForm _form;

			internal TitleAccessibleListener(PropertiesForm form)
			{
				_form = form;
			}

			public override void getName(org.eclipse.swt.accessibility.AccessibleEvent e)
			{
				string forReader = _form._model.getHeaderTitleTooltip(true);
				e.result = JTextUtil.IsNullOrEmpty(forReader) ? _form._model.getHeaderTitle() : forReader;
			}
		}
	}
}
