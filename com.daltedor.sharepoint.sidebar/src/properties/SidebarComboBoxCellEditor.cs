namespace com.daltedor.sharepoint.sidebar.properties
{
	using JTextUtil = com.daltedor.common.JTextUtil;
	using ChoiceFieldDefinition = com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition;
	using CellEditor = org.eclipse.jface.viewers.CellEditor;
	using SWT = org.eclipse.swt.SWT;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;

	/// <summary>
	/// Cell editor for choice fields shown as a drop-down. Its value is a DropDownValue: the
	/// index of the chosen entry, or -1 with the typed text when the field takes fill-in values.
	/// </summary>
	public class SidebarComboBoxCellEditor : CellEditor
	{
		/// <summary>Index of the chosen entry (-1 for none) and the text shown for it.</summary>
		public class DropDownValue : java.lang.Object
		{
			public int selection;
			public string customValue;

			public DropDownValue() : this(-1, "")
			{
			}

			public DropDownValue(int selection, string customValue)
			{
				this.selection = selection;
				this.customValue = customValue;
			}

			public override bool equals(object obj)
			{
				if (!(obj is DropDownValue))
				{
					return false;
				}
				DropDownValue other = (DropDownValue)obj;
				return selection == other.selection && JTextUtil.nullEquals(customValue, other.customValue);
			}

			public override int hashCode()
			{
				return selection * 31 + (customValue == null ? 0 : customValue.GetHashCode());
			}

			public override string toString()
			{
				return customValue;
			}
		}

		private readonly ChoiceFieldDefinition _desc;
		private readonly ChoicePropertyUIItem _owner;
		private string _customValue;
		private int _selection;
		private DropDownCombo _combo;

		public SidebarComboBoxCellEditor(Composite parent, ChoiceFieldDefinition desc, string customValue, int selection, ChoicePropertyUIItem owner)
			: base()
		{
			_desc = desc;
			_owner = owner;
			_customValue = JTextUtil.nullToEmpty(customValue);
			_selection = selection;
			create(parent);
		}

		protected internal override Control createControl(Composite parent)
		{
			_combo = new DropDownCombo(parent, _desc.getFillInChoice() ? SWT.NONE : SWT.READ_ONLY);
			_combo.setFont(parent.getFont());
			foreach (string choice in _owner.getChoicesWrapperValue(_desc, _customValue))
			{
				_combo.add(choice);
			}
			_owner.customizeEditorControl(_combo);
			ComboListener listener = new ComboListener(this);
			_combo.addListener(SWT.Selection, listener);
			_combo.addListener(SWT.DefaultSelection, listener);
			_combo.addListener(SWT.Modify, listener);
			_combo.addListener(SWT.KeyDown, listener);
			_combo.addListener(SWT.FocusOut, listener);
			showValue();
			return _combo;
		}

		private void showValue()
		{
			if (_combo == null || _combo.isDisposed())
			{
				return;
			}
			if (_selection >= 0 && _selection < _combo.getItemCount())
			{
				_combo.select(_selection);
			}
			else if ((_combo.getStyle() & SWT.READ_ONLY) == 0)
			{
				_combo.setText(_customValue);
			}
			else
			{
				_combo.deselectAll();
			}
		}

		public virtual int getSelection()
		{
			return _selection;
		}

		public virtual string getCustomValue()
		{
			return _customValue;
		}

		public virtual void setCustomValue(string value)
		{
			_customValue = JTextUtil.nullToEmpty(value);
			_selection = _combo == null || _combo.isDisposed() ? -1 : _combo.indexOf(_customValue);
			showValue();
		}

		protected internal override object doGetValue()
		{
			return new DropDownValue(_selection, _customValue);
		}

		protected internal override void doSetFocus()
		{
			_combo.setFocus();
		}

		protected internal override void doSetValue(object value)
		{
			DropDownValue v = value as DropDownValue;
			if (v == null)
			{
				return;
			}
			_selection = v.selection;
			_customValue = JTextUtil.nullToEmpty(v.customValue);
			showValue();
		}

		private void readCombo()
		{
			_selection = _combo.getSelectionIndex();
			_customValue = _combo.getText();
		}

		internal class ComboListener : java.lang.Object, Listener
		{
			private readonly SidebarComboBoxCellEditor _editor;

			internal ComboListener(SidebarComboBoxCellEditor editor)
			{
				_editor = editor;
			}

			public virtual void handleEvent(Event e)
			{
				switch (e.type)
				{
					case SWT.Modify:
						_editor.readCombo();
						_editor.markDirty();
						_editor.fireEditorValueChanged(true, true);
						break;
					case SWT.Selection:
					case SWT.DefaultSelection:
						_editor.readCombo();
						_editor.markDirty();
						_editor.fireApplyEditorValue();
						break;
					case SWT.KeyDown:
						if (e.character == '\r')
						{
							_editor.readCombo();
							_editor.fireApplyEditorValue();
						}
						else if (e.character == (char)27)
						{
							_editor.fireCancelEditor();
						}
						break;
					case SWT.FocusOut:
						_editor.focusLost();
						break;
				}
			}
		}
	}
}
