/*
 * Presents a choice field as a drop-down combo and converts between the stored ChoiceValue in
 * _fieldValue and the DropDownValue the combo editor works with, which holds a selection index and
 * custom text. getPropertyValue builds a DropDownValue from the stored value and pushes the text
 * to the descriptor as its custom value. decodeValueWithoutDeleted turns an editor value back into
 * either real choice indexes or a one-element string array. setValue writes that result into the
 * ChoiceValue only when isValueChanged reports a difference from the current value. _currentValue
 * caches the real index of the shown choice, and _inCheckoutProcess suppresses custom-value pushes
 * while it is set.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary.metadata;
using ikvm.@internal;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.properties {

	public class DropDownPropertyUIItem : ChoicePropertyUIItem {
		/// <summary>Class initialisation hook called by dependent classes' static constructors.</summary>
		internal static void ClassInit()
		{
		}


		/// <summary>
		/// When assertions are enabled for this class, decodeValueWithoutDeleted checks the decoded
		/// type.
		/// </summary>
		internal static bool s_assertionsDisabled = !ClassLiteral<DropDownPropertyUIItem>.Value
			.desiredAssertionStatus();

		/// <summary>
		/// The empty sentinel has selection -1 and empty text, and isEmptyValue compares against
		/// it.
		/// </summary>
		public static SidebarComboBoxCellEditor.DropDownValue s_emptyValue = new SidebarComboBoxCellEditor.DropDownValue(-1
			, "");
		/// <summary>
		/// The deleted sentinel also has selection -1 and differs from the empty sentinel only in
		/// its text.
		/// </summary>
		public static SidebarComboBoxCellEditor.DropDownValue s_deleteValue = new SidebarComboBoxCellEditor.DropDownValue
			(-1, "\r\r");
		
		internal bool _inCheckoutProcess;
		/// <summary>
		/// This is the real (not UI) index of the current choice, or -1 when it is unknown or there
		/// is no editor.
		/// </summary>
		internal int _currentValue;

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=34*/]
		public override object getPropertyValue()
		{
			return getPropertyValue(getWrapperValue((ChoiceValue)_fieldValue));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual object getPropertyValue(string[] vals)
		{
			ChoiceFieldDefinition fieldDef = (ChoiceFieldDefinition)_fieldDefinition;
			SidebarComboBoxCellEditor.DropDownValue @ref = new SidebarComboBoxCellEditor.DropDownValue
				();
			// With no stored value, the selection falls back to whatever the editor currently
			// shows, or -1 when there is no editor.
			if (JColl.isNullOrEmpty((object[])vals))
			{
				setCustomValue("");
				@ref.selection = getCustomValueIndex().intValue();
				@ref.customValue = "";
				return @ref;
			}
			setCustomValue(vals[0]);
			@ref.customValue = vals[0];
			string[] wrapperChoices = getChoicesWrapperValue(fieldDef, vals[0]);
			// The search is an exact string match against the UI choice list. For example, a match
			// at position 2 gives selection 2 and stores the real index mapped from 2.
			for (int i = 0; i < wrapperChoices.Length; i++)
			{
				if (wrapperChoices[i].Equals(vals[0]))
				{
					_currentValue = getRealIndexFromUiIndex(i);
					@ref.selection = i;
					return @ref;
				}
			}
			// When nothing matches, the value is treated as custom text, and the selection again
			// comes from the editor.
			@ref.selection = getCustomValueIndex().intValue();
			return @ref;
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=117*/]
		protected internal virtual void checkoutSucceeded()
		{
			_inCheckoutProcess = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=123*/]
		protected internal virtual void setCustomValue(string value)
		{
			if (!_inCheckoutProcess)
			{
				getActualDescriptor().setCustomValue(value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=126*/]
		private java.lang.Integer getCustomValueIndex()
		{
			SidebarComboBoxCellEditor editor = getActualDescriptor().getEditor
				();
			// The editor may not exist yet, so -1 is both returned and cached.
			if (editor == null)
			{
				_currentValue = -1;
				return java.lang.Integer.valueOf(-1);
			}
			_currentValue = getRealIndexFromUiIndex(editor.getSelection());
			return java.lang.Integer.valueOf(editor.getSelection());
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=85*/]
		public override object decodeValueWithoutDeleted(object val)
		{
			object decoded = base.decodeValueWithoutDeleted(val);
			if (decoded == null)
			{
				return null;
			}
			if (!s_assertionsDisabled && (!(decoded
				 is SidebarComboBoxCellEditor.DropDownValue)))
			{
				throw new java.lang.AssertionError();
			}
			SidebarComboBoxCellEditor.DropDownValue dd = (SidebarComboBoxCellEditor.DropDownValue
				)decoded;
			int index = dd.selection;
			// A non-negative selection maps to real choice indexes, for example 1 becomes
			// getRealIndexesFromUiIndexes([1]). A negative selection yields the custom text, for
			// example ["foo"].
			if (index >= 0)
			{
				return getRealIndexesFromUiIndexes(new int[] { index });
			}
			else
			{
				return new string[] { dd.customValue };
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=89*/]
		private SidebarComboBoxPropertyDescriptor getActualDescriptor()
		{
			return (SidebarComboBoxPropertyDescriptor)getPropertyDescriptor
				();
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=93*/]
		private bool isValueChanged(object value)
		{
			// An int[] is compared by its first element with the cached real index. A string[] is
			// compared with the first stored wrapper value, or with "" when there is no stored
			// value.
			if (value is int[])
			{
				if (_currentValue != ((int[])value)[0])
				{
					return true;
				}
				return false;
			}
			string currentValueString = "";
			if (((FieldValue)(ChoiceValue)_fieldValue).hasValue())
			{
				currentValueString = getWrapperValue((ChoiceValue)_fieldValue)[0];
			}
			if (((string[])value)[0].Equals(currentValueString))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=106*/]
		public override void setValue(object value)
		{
			// Unchanged values return early, so the ChoiceValue is not rewritten.
			if (!isValueChanged(value))
			{
				return;
			}
			ChoiceValue cv = (ChoiceValue)_fieldValue;
			if (value is int[])
			{
				cv.setValueByIndex((int[])value);
			}
			else
			{
				cv.setValue((string[])value);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=133*/]
		public override void postSetValueUIOperation(object value)
		{
			// Only the ContentType field fires an item-changed event after a set.
			if (_fieldInfo.getDefinition().getName().Equals(ContentType))
			{
				fireItemChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=136*/]
		public override string getDisplayName(ValueFormatter formatter)
		{
			return formatter.getChoiceDisplayName(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=141*/]
		public override LabelProvider getDefaultLabelProvider()
		{
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=146*/]
		public override object getEmptyValue()
		{
			return s_emptyValue;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=151*/]
		protected internal override object getDeletedValue()
		{
			return s_deleteValue;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=155*/]
		protected internal override bool isEmptyValue(object val)
		{
			return s_emptyValue.equals(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=34*/]
		public DropDownPropertyUIItem(Field fieldInfo, ViewItemProperties owner) : base(fieldInfo
			, owner)
		{
			_inCheckoutProcess = false;
			// -1 means no choice is known until getPropertyValue or getCustomValueIndex fills the
			// cache in.
			_currentValue = -1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)/*sourceLine=46*/]
		protected internal override FieldPropertyDescriptor createPropertyDescriptor()
		{
			ChoiceFieldDefinition fieldDef = (ChoiceFieldDefinition)_fieldDefinition;
				
			return new SidebarComboBoxPropertyDescriptor(this, fieldDef, _fieldValue);
		}
	}
}
