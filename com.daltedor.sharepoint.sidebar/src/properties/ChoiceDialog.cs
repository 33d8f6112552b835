/*
 * Shows a dialog where the user picks one or more of a choice field's values, plus an optional
 * free-text value, and returns the result as a semicolon-joined string or as an IndexValueWrapper.
 * renderPanelContents builds a filter box and one button per choice, and selects buttons from the
 * current semicolon-separated value. A FilterKeyListener hides buttons whose labels do not match
 * the typed filter. When OK is pressed, calculateValue reads the button states into _value and
 * _valueIndexs, and getValue then packages them, so getValue depends on okPressed having run
 * first.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	using global::com.daltedor.contentlibrary.metadata;
	using global::com.daltedor.utils.validation;
	using global::com.daltedor.common;
	using global::java.util;
	using global::org.eclipse.swt;
	using global::org.eclipse.swt.layout;
	using global::org.eclipse.swt.events;
	using global::org.eclipse.swt.widgets;
	using global::org.eclipse.swt.graphics;


	public class ChoiceDialog : PropertyDialog
	{
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}

		private readonly ChoiceFieldDefinition _desc;
		private string _value;
		private Button[] _buttons;
		private Button _userDefinedChoice;
		private Text _userDefinedValue;

		/// <summary>
		/// Positions in _buttons of the choices selected when OK was pressed; stays null until
		/// calculateValue runs.
		/// </summary>
		private java.lang.Integer[] _valueIndexs;
		/// <summary>
		/// Set by calculateValue when the free-text option is selected; once true, getValue returns
		/// the plain string instead of an index wrapper, and nothing here clears it.
		/// </summary>
		private bool _customValueHasBeenSet;
		private ChoicePropertyUIItem _owner;
		private Text _userFilter;
		private Font _origFont;
		private Font _italicFont;
		private Color _origFG;
		private Color _watermarkFG;

		/// <summary>
		/// The last base-constructor argument is true only when the field defines more than 1500
		/// choices.
		/// </summary>
		public ChoiceDialog(Shell parent, ChoiceFieldDefinition description, string title, object value, IValidator validator, ChoicePropertyUIItem
			 owner) : base(parent, title, true, validator, true, 1500 < description.getChoices(true).Length)
		{
			_buttons = null;
			_userDefinedChoice = null;
			_userDefinedValue = null;
			_userFilter = null;
			_desc = description;
			// _value keeps the incoming value's string form; renderPanelContents later splits it
			// on semicolons to decide which buttons start selected.
			_value = java.lang.Object.instancehelper_toString(value);
			_owner = owner;
		}

		private void setFilterWatermark()
		{
			if (_userFilter.getForeground() != _watermarkFG)
			{
				((Control)_userFilter).setForeground(_watermarkFG);
			}
			if (_userFilter.getFont() != _italicFont)
			{
				_userFilter.setFont(_italicFont);
			}
			// The watermark text is assigned only when the current text is not that same string
			// instance, which avoids a redundant setText.
			if ((object)_userFilter.getText() != (object)PropertyMessages.ChoiceDialogRefine)
			{
				_userFilter.setText(PropertyMessages.ChoiceDialogRefine);
			}
		}

		/// <summary>
		/// Splits _value on semicolons into a set and skips empty parts, so "A;;B" gives {A, B}; a
		/// null value gives an empty set.
		/// </summary>
		private HashSet getValuesAsHashSet()
		{
			HashSet hashSet = new HashSet();
			if ((object)_value != null)
			{
				string[] array = java.lang.String.instancehelper_split(_value, ";");
				for (int i = 0; i < array.Length; i++)
				{
					if (!JTextUtil.IsNullOrEmpty(array[i]))
					{
						hashSet.add(array[i]);
					}
				}
			}
			return hashSet;
		}

		private int getButtonStyle(ChoiceFormat format)
		{
			// Checkbox fields get one SWT button style, and all other formats share a second one.
			if ((object)format == ChoiceFormat.Checkbox)
			{
				return 32;
			}
			return 16;
		}

		/// <summary>
		/// Rebuilds _value and _valueIndexs from the button states. Each selected label is appended
		/// after a semicolon and the leading one is cut off: with buttons A, B, C and A and C
		/// checked, text becomes ";A;C", _value becomes "A;C" and the indexes become [0, 2]. A
		/// checked free-text option holding "X" adds ";X" but no index, and with nothing selected
		/// _value becomes empty.
		/// </summary>
		private void calculateValue()
		{
			ArrayList arrayList = new ArrayList();
			string text = "";
			for (int i = 0; i < _buttons.Length; i++)
			{
				Button button = _buttons[i];
				if (button.getSelection())
				{
					text = text + ";" + button.getText();
					arrayList.add(java.lang.Integer.valueOf(i));
				}
			}
			if (_userDefinedChoice != null && _userDefinedChoice.getSelection())
			{
				text = text + ";" + _userDefinedValue.getText();
				_customValueHasBeenSet = true;
			}
			if (0 < java.lang.String.instancehelper_length(text))
			{
				_value = java.lang.String.instancehelper_substring(text, 1);
			}
			else
			{
				_value = text;
			}
			_valueIndexs = (java.lang.Integer[])arrayList.toArray(new java.lang.Integer[arrayList.size()]);
		}

		/// <summary>
		/// Unboxes _valueIndexs; it needs calculateValue to have run, since the array is null
		/// before then.
		/// </summary>
		private int[] getValueIndexes()
		{
			int[] array = new int[_valueIndexs.Length];
			for (int i = 0; i < _valueIndexs.Length; i++)
			{
				array[i] = _valueIndexs[i].intValue();
			}
			return array;
		}

		private void resetButtonsVisibility(Composite parent)
		{
			for (int i = 0; i < _buttons.Length; i++)
			{
				((GridData)_buttons[i].getLayoutData()).exclude = false;
				((Control)_buttons[i]).setVisible(true);
			}
		}

		/// <summary>
		/// Restores the filter box's original colour and font once the user types real text;
		/// _origFG is captured lazily if it was never recorded.
		/// </summary>
		private void setFilterRegular()
		{
			if (_origFG == null)
			{
				_origFG = ((Control)_userFilter).getForeground();
			}
			if (_userFilter.getForeground() != _origFG)
			{
				((Control)_userFilter).setForeground(_origFG);
			}
			if (_userFilter.getFont() != _origFont)
			{
				_userFilter.setFont(_origFont);
			}
		}

		protected internal override void renderPanelContents(Composite parent)
		{
			_userFilter = new Text(parent, SWT.SINGLE | SWT.BORDER);
			((Control)_userFilter).setLayoutData(new GridData(SWT.FILL, SWT.FILL, grabExcessHorizontalSpace: true, grabExcessVerticalSpace: false));
			// The original colour and font are captured before the watermark styling replaces
			// them, so setFilterRegular can restore them.
			_origFG = ((Control)_userFilter).getForeground();
			_origFont = ((Control)_userFilter).getFont();
			_watermarkFG = JUIUtil.getGrayTextColor();
			_italicFont = JUIUtil.getItalicFont();
			setFilterWatermark();
			((Control)_userFilter).addKeyListener(new FilterKeyListener(this, parent));
			HashSet valuesAsHashSet = getValuesAsHashSet();
			// The array is sized from the definition's choices, while the labels come from
			// getChoicesWrapperValue with a null current value. That skips content-type filtering,
			// so both have the same length.
			_buttons = new Button[_desc.getChoices(true).Length];
			string[] array = _owner.getChoicesWrapperValue(_desc, null);
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				_buttons[i] = new Button(parent, getButtonStyle(_desc.getFormat()));
				_buttons[i].setText(text);
				// remove both tests for and consumes a matching value, so after the loop the set
				// holds only values that match no choice label.
				_buttons[i].setSelection(valuesAsHashSet.remove(text));
				((Control)_buttons[i]).setLayoutData(new GridData(SWT.FILL, SWT.FILL, grabExcessHorizontalSpace: true, grabExcessVerticalSpace: false));
			}
			if (_desc.getFillInChoice())
			{
				_userDefinedChoice = new Button(parent, getButtonStyle(_desc.getFormat()));
				_userDefinedChoice.setText(PropertyMessages.ChoiceDialogSpecifyValues);
				_userDefinedValue = new Text(parent, SWT.BORDER);
				((Control)_userDefinedValue).setLayoutData(new GridData(SWT.FILL, SWT.FILL, grabExcessHorizontalSpace: true, grabExcessVerticalSpace: false));
				((Control)_userDefinedValue).setBounds(100, 50, 70, 20);
				// The free-text option starts selected only when exactly one unmatched value is
				// left, and that value fills its text box. With value "A;Other" and choices A and
				// B, A is checked and the box shows "Other"; two or more unmatched values select
				// nothing.
				_userDefinedChoice.setSelection(valuesAsHashSet.size() == 1);
				if (valuesAsHashSet.size() == 1)
				{
					_userDefinedValue.setText(java.lang.Object.instancehelper_toString(valuesAsHashSet.iterator().next()));
				}
			}
		}

		protected internal override void okPressed()
		{
			// The button state must be read before base.okPressed so that getValue sees the
			// computed fields.
			calculateValue();
			base.okPressed();
		}

		/// <summary>
		/// Returns the plain string when a free-text value was used or no listed choice was
		/// selected; otherwise it wraps the selected positions together with the display string.
		/// </summary>
		protected internal override object getValue()
		{
			if (_customValueHasBeenSet)
			{
				return _value;
			}
			int[] valueIndexes = getValueIndexes();
			if (0 == valueIndexes.Length)
			{
				return _value;
			}
			return new IndexValueWrapper(valueIndexes, _value);
		}

		/// <summary>
		/// Filters the choice buttons as the user types in the filter box; it never hides the
		/// free-text option.
		/// </summary>
		private class FilterKeyListener : java.lang.Object, KeyListener
		{
			private readonly ChoiceDialog _dialog;
			private readonly Composite _parent;

			internal FilterKeyListener(ChoiceDialog dialog, Composite parent)
			{
				_dialog = dialog;
				_parent = parent;
			}

			public virtual void keyReleased(KeyEvent e)
			{
				string text = _dialog._userFilter.getText();
				if (java.lang.String.instancehelper_length(text) == 0)
				{
					_dialog.setFilterWatermark();
					_dialog.resetButtonsVisibility(_parent);
				}
				else
				{
					_dialog.setFilterRegular();
					for (int i = 0; i < _dialog._buttons.Length; i++)
					{
						string label = java.lang.String.instancehelper_toLowerCase(_dialog._buttons[i].getText());
						// Matching is case-insensitive and accepts a match at the label start or
						// at any word start after a space: filter "doc" keeps "Document" and
						// "Legal doc" but hides "Undocumented".
						bool visible = java.lang.String.instancehelper_startsWith(label, java.lang.String.instancehelper_toLowerCase(text))
							|| label.Contains(" " + java.lang.String.instancehelper_toLowerCase(text));
						JUIUtil.setVisibleAndExclude(_dialog._buttons[i], visible, false);
					}
				}
				// The relayout lets excluded buttons give up their space and lets shown ones
				// reappear.
				_parent.layout(true, true);
			}

			public virtual void keyPressed(KeyEvent e)
			{
				string text = _dialog._userFilter.getText();
				// Clears the watermark text on the first key press so typed characters are not
				// appended to it.
				if (java.lang.String.instancehelper_equals(text, PropertyMessages.ChoiceDialogRefine))
				{
					_dialog._userFilter.setText("");
				}
			}
		}

		/// <summary>
		/// Carries the selected choice positions together with their joined display string;
		/// equality and hash code cover both, and the index arrays are compared by content.
		/// </summary>
		public class IndexValueWrapper : java.lang.Object
		{
			internal readonly int[] _indexes;
			internal readonly string _displayString;

			internal IndexValueWrapper(int[] indexes, string displayValue)
			{
				_indexes = indexes;
				_displayString = displayValue;
			}

			public override string toString()
			{
				return _displayString;
			}

			public virtual int[] getIndexes()
			{
				return _indexes;
			}

			public override int hashCode()
			{
				int result = 1;
				result = 31 * result + ((object)_displayString != null ? java.lang.String.instancehelper_hashCode(_displayString) : 0);
				result = 31 * result + Arrays.hashCode(_indexes);
				return result;
			}

			public override bool equals(object obj)
			{
				if ((object)this == obj)
				{
					return true;
				}
				if (obj == null)
				{
					return false;
				}
				if (GetType() != obj.GetType())
				{
					return false;
				}
				IndexValueWrapper other = (IndexValueWrapper)obj;
				if ((object)_displayString == null)
				{
					if ((object)other._displayString != null)
					{
						return false;
					}
				}
				else if (!java.lang.String.instancehelper_equals(_displayString, other._displayString))
				{
					return false;
				}
				return Arrays.equals(_indexes, other._indexes);
			}
		}
	}
}
