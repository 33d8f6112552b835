/*
 * Edits a taxonomy property cell through a text field that suggests terms, with an optional button
 * that opens a term-set dialog. Values move as ArrayWrapper objects of ITerm. doSetValue pushes a
 * value into the suggested list, applyValue reads the selection back, marks the editor dirty and
 * fires the apply event, and openDialogBox sends dialog results into the same list. Single-value
 * fields use the value passed in, while multi-value fields start from the owner's empty value. The
 * _deactivated flag, set by deactivate and onCancel, stops removeFocusListenerFromButton from
 * showing the control again once editing has ended.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.toolkit;

using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

using System;
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class TermStoreCellEditor : BaseDialogEditor, ISuggestedListOwner
	{
		
		/// <summary>
		/// The edit button shows only when the TermSetPickupDialog setting is on and the field does
		/// not use term suggestion. For a single-value field the suggested list starts from the
		/// field's custom value, and for a multi-value field from the owner's empty value.
		/// _resultValue is then seeded from that initial selection.
		/// </summary>
		internal TermStoreCellEditor(ManagedMetadataUIItem owner, Composite parent, int style, string displayName, TaxonomyFieldDefinition description) : base((BasePropertyUIItem)owner, parent, style,false)
		{
			((Control)_button).setVisible((JTextUtil.isTrue((ISettingsEnum)ViewConfiguration.TermSetPickupDialog) && !description.useTermSuggestion()) ? true : false);
			removeFocusListenerFromButton();
			((Control)_button).getAccessible().addAccessibleListener((AccessibleListener)new TermStoreCellEditor.EditButtonAccessibleAdapter(this));
			_propertyName = displayName;
			_desc = description;
			_suggestedList = new TextWithSuggestedList((ISuggestedListOwner)this, (ISuggestedLabelsProvider)new TermLabelsProvider(_desc, java.lang.Boolean.valueOf(_desc.isPathRendered())), _placeHolder, (object[])(!_owner.isMultiValue() ? (object)((CustomTaxonomyValue)(object)getOwner().getFieldValue()).getCustomValue() : (object)((ArrayWrapper)_owner.getEmptyValue()).arr), (TextWithSuggestedList.Style)new TermStoreCellEditor.SuggestedListStyle(this));
			((Control)_suggestedList.getText()).setFocus();
			((Control)_suggestedList.getText()).getAccessible().addAccessibleListener((AccessibleListener)owner.getPropertyDescriptor());
			_resultValue = new ArrayWrapper(_suggestedList.getSelectedItems());
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void removeFocusListenerFromButton()
		{
			// This calls base.deactivate rather than the override, so _deactivated stays false and
			// the call can repeat. After deactivate or onCancel it returns without doing anything.
			if (_deactivated)
			{
				return;
			}
			base.deactivate();
			this.getControl().setVisible(true);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ArrayWrapper getOriginalValue()
		{
			// Returns null when the field has no value. Otherwise a single-value field gets a new
			// wrapper of the current selection, and a multi-value field gets the owner's empty
			// value.
			return (!getOwner().getFieldValue().hasValue() ? null : (!_owner.isMultiValue()) ? new ArrayWrapper((object[])(ITerm[])_suggestedList.getSelectedItems()) : (ArrayWrapper)_owner.getEmptyValue());
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void deactivate()
		{
			// Set before the base call so that any later removeFocusListenerFromButton call,
			// including the one in fireApplyEditorValue, returns at once.
			this._deactivated = true;
			base.deactivate();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void fireApplyEditorValue()
		{
			base.fireApplyEditorValue();
			// After each apply the control is made visible again, unless the editor has already
			// been deactivated.
			removeFocusListenerFromButton();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Button createButton(Composite parent)
		{
			// Kept in _button so the constructor can set the button's visibility and accessible
			// name.
			_button = base.createButton(parent);
			return _button;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void updateContents(object value)
		{
			if (value == null)
			{
				base.updateContents((object)null);
			}
			else
			{
				// A non-null value must be an ArrayWrapper, and the owner must be a
				// ManagedMetadataUIItem, because getStringValue turns the wrapper into display
				// text.
				base.updateContents((object)((ManagedMetadataUIItem)(object)_owner).getStringValue((ArrayWrapper)value));
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override object openDialogBox(Control cellEditorWindow)
		{
			// The dialog opens with the terms currently selected in the text field.
			TermSetDialog termSetDialog = new TermSetDialog(getShellForEditorDialog(cellEditorWindow), _suggestedList.getSelectedItems(), getOwner(), _propertyName, _desc);
			ArrayWrapper originalValue = this.getOriginalValue();
			ArrayWrapper arrayWrapper = (ArrayWrapper)getValue((PropertyDialog)termSetDialog, originalValue,false);
			// The check compares references, so a returned wrapper that is a new object still
			// updates the list even when its terms are equal. A null result, the deleted value or
			// the original object leave the list as it is, but they are still returned.
			if (arrayWrapper != null && !_owner.getDeletedValue().Equals(arrayWrapper) && (object)arrayWrapper != (object)originalValue)
			{
				_suggestedList.setValue((ITerm[])(object[])arrayWrapper.arr);
			}
			return arrayWrapper;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Control createContents(Composite cell)
		{
			// This container hosts the suggested list that the constructor builds.
			_placeHolder = new TightContainer(cell, SWT.NONE);
			return _placeHolder;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void doSetValue(object value)
		{
			// For a multi-value field the passed value is ignored for display and the list is
			// reset to the owner's empty value. base.doSetValue still receives the value that was
			// passed in.
			_resultValue = (ArrayWrapper)(!_owner.isMultiValue() ? (ArrayWrapper)value : (ArrayWrapper)_owner.getEmptyValue());
			_suggestedList.setValue((ITerm[])(object[])_resultValue.arr);
			base.doSetValue(value);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void onFocusLost()
		{
			// Leaving the editor applies the typed text as an update (reason 0), so leaving an
			// untouched multi-value field sets nothing, while Enter (reason 1) clears it.
			_suggestedList.invokeApplyValue(true, 0);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void onCancel()
		{
			// The cancel event is fired before deactivate, which also sets _deactivated.
			this.fireCancelEditor();
			deactivate();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void dispose()
		{
			// The suggested list is disposed before the base editor.
			_suggestedList.dispose();
			base.dispose();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void applyValue(int reason)
		{
			ITerm[] selectedItems = (ITerm[])(object)_suggestedList.getSelectedItems();
			// Example: reason 1 on a multi-value field with no selected terms gives the owner's
			// deleted value. Reason 0 in the same state gives an empty wrapper, and a single-value
			// field always gets a wrapper of its selection.
			_resultValue=((!(1 == reason && _owner.isMultiValue() && (JColl.isNullOrEmpty(selectedItems) || selectedItems.Length == 0)))?new ArrayWrapper(_suggestedList.getSelectedItems()):(ArrayWrapper)_owner.getDeletedValue());
			this.markDirty();
			// base.doSetValue is called instead of the override, so the suggested list is not
			// reset from the value just read out of it.
			base.doSetValue(_resultValue);
			fireApplyEditorValue();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void doSetFocus()
		{
			((Control)_suggestedList.getText()).setFocus();
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		internal class EditButtonAccessibleAdapter : AccessibleAdapter
		{
			
			internal TermStoreCellEditor editor;
	
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal EditButtonAccessibleAdapter(TermStoreCellEditor tsce)
			{
				editor = tsce;
			}
	
		
			public override void getName(AccessibleEvent e)
			{
				// Gives the edit button an accessible name: the Edit message with its mnemonic
				// markers removed.
				e.result = JTextUtil.stripMnemonics(SideBarMessages.Edit);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal class SuggestedListStyle : TextWithSuggestedList.Style
		{
		
			
			internal TermStoreCellEditor editor;
		
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal SuggestedListStyle(TermStoreCellEditor tsce)
			{
				editor = tsce;
			}
		
			
			public override int getTextStyle()
			{
				return 1<<14;
			}
		}
		
		private TextWithSuggestedList _suggestedList;

		/// <summary>
		/// Holds the last value set or applied; doSetValue and applyValue replace it.
		/// </summary>
		private ArrayWrapper _resultValue;

		private bool _deactivated = false;
		
		private TaxonomyFieldDefinition _desc = null;

		private string _propertyName = null;

		private Composite _placeHolder = null;
	}
}
