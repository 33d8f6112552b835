/*
 * Describes one metadata field of a BasePropertyUIItem to an Eclipse property sheet. The field and
 * its definition are read once from the owner, and the display name, category, description and
 * form visibility come from that definition. A MultiState value, SingleValue when unset, decides
 * the shown text: any other state swaps the value for a shared "multiple values" text, and that
 * text makes createValueControl build a read-only text control instead of calling the subclass's
 * createValueControlImpl. Editing needs the definition's editable flag, the enabled flag and no
 * suppression, and then createPropertyEditor keeps the subclass's cell editor for getEditor. Each
 * value control it creates also reports this descriptor's accessible name and description.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public abstract class FieldPropertyDescriptor : org.eclipse.ui.views.properties.PropertyDescriptor, org.eclipse.swt.accessibility.AccessibleListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
	{
		/// <summary>
		/// Enum-style type with three instances at ordinals 0, 1 and 2, created once in the static
		/// constructor.
		/// </summary>
		[Serializable]
		public sealed class MultiState : java.lang.Enum
		{
			internal static FieldPropertyDescriptor.MultiState multiValues;

			internal static FieldPropertyDescriptor.MultiState multiWithEmpty;

			internal static FieldPropertyDescriptor.MultiState singleValue;

			private static FieldPropertyDescriptor.MultiState[] allValues;

			private MultiState(string str, int i) : base(str, i)
			{
			}

			static MultiState()
			{
				FieldPropertyDescriptor.MultiState.multiValues = new FieldPropertyDescriptor.MultiState("MultiValues", 0);
				FieldPropertyDescriptor.MultiState.multiWithEmpty = new FieldPropertyDescriptor.MultiState("MultiWithEmpty", 1);
				FieldPropertyDescriptor.MultiState.singleValue = new FieldPropertyDescriptor.MultiState("SingleValue", 2);
				FieldPropertyDescriptor.MultiState.allValues = new FieldPropertyDescriptor.MultiState[]
				{
					FieldPropertyDescriptor.MultiState.multiValues,
					FieldPropertyDescriptor.MultiState.multiWithEmpty,
					FieldPropertyDescriptor.MultiState.singleValue
				};
			}

			/// <summary>
			/// Returns a copy of the array, so changes by a caller never reach the shared instances
			/// list.
			/// </summary>
			public static FieldPropertyDescriptor.MultiState[] values()
			{
				return (FieldPropertyDescriptor.MultiState[])FieldPropertyDescriptor.MultiState.allValues.Clone();
			}

			/// <summary>
			/// Matches by name through java.lang.Enum.valueOf, so only "MultiValues",
			/// "MultiWithEmpty" and "SingleValue" resolve.
			/// </summary>
			public static FieldPropertyDescriptor.MultiState valueOf(string str)
			{
				return (FieldPropertyDescriptor.MultiState)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FieldPropertyDescriptor.MultiState>.Value, str);
			}

			public static FieldPropertyDescriptor.MultiState MultiValues
			{
				get
				{
					return FieldPropertyDescriptor.MultiState.multiValues;
				}
			}

			public static FieldPropertyDescriptor.MultiState MultiWithEmpty
			{
				get
				{
					return FieldPropertyDescriptor.MultiState.multiWithEmpty;
				}
			}

			public static FieldPropertyDescriptor.MultiState SingleValue
			{
				get
				{
					return FieldPropertyDescriptor.MultiState.singleValue;
				}
			}
		}

		public const int ViewControlLinesHeight = 5;
		
		private const int maxViewTextLength = 1000;

		protected internal readonly BasePropertyUIItem _owner;

		protected internal readonly com.daltedor.contentlibrary.metadata.Field _fieldInfo;

		protected internal readonly com.daltedor.contentlibrary.metadata.FieldDefinition _definition;

		
		/// <summary>
		/// Set by suppressPropertyEditor; while true, isEditable is false whatever the definition
		/// allows.
		/// </summary>
		private bool _supressEditor;

		
		/// <summary>
		/// Null until createPropertyEditor runs while editing is allowed and with a non-null
		/// parent.
		/// </summary>
		private org.eclipse.jface.viewers.CellEditor _editor;

		
		private bool _isMultiSelected;

		
		/// <summary>
		/// Null until setState is called; getState reads null as SingleValue.
		/// </summary>
		private FieldPropertyDescriptor.MultiState _state;

		
		private bool _isEnabled;

		public virtual bool isMultiSelected()
		{
			return this._isMultiSelected;
		}

		/// <summary>
		/// Base version has no multi-selected text; it is reached only from getMultiValueAsString
		/// in SingleValue state after setMultiSelected(true).
		/// </summary>
		public virtual string getMultiSelectedValueAsString()
		{
			return null;
		}

		/// <summary>
		/// Null means "show the field's own value". Any state other than SingleValue gives the
		/// configured multiple-values text when it is non-empty, else
		/// PropertyMessages.MultipleValues. In SingleValue state a multi-selected descriptor asks
		/// getMultiSelectedValueAsString, and an unselected one returns null.
		/// </summary>
		public virtual string getMultiValueAsString()
		{
			if (this.getState() != FieldPropertyDescriptor.MultiState.SingleValue)
			{
				return (!com.daltedor.configurations.UploadConfiguration.SetMultipleValuesText.notEmpty()) ? PropertyMessages.MultipleValues : com.daltedor.configurations.UploadConfiguration.SetMultipleValuesText.getValue();
			}
			if (this.isMultiSelected())
			{
				return this.getMultiSelectedValueAsString();
			}
			return null;
		}

		/// <summary>
		/// Prefers the label provider's text; without a provider it uses the value's toString, and
		/// a null result becomes an empty string.
		/// </summary>
		protected internal virtual string getSingleValueAsString(object propVal)
		{
			string text = null;
			if (this.getLabelProvider() != null)
			{
				text = this.getLabelProvider().getText(propVal);
			}
			else
			{
				if (propVal != null)
				{
					text = java.lang.Object.instancehelper_toString(propVal);
				}
			}
			return com.daltedor.common.JTextUtil.nullToEmpty(text);
		}

		/// <summary>
		/// An empty multi-value text counts as absent here, so the field's own value is shown
		/// instead.
		/// </summary>
		protected internal org.eclipse.swt.widgets.Text createTextControl(org.eclipse.swt.widgets.Composite parent, object propVal, bool isMulti)
		{
			string text = this.getMultiValueAsString();
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(text))
			{
				text = this.getSingleValueAsString(propVal);
			}
			// Adds a vertical scrollbar for text over 80 characters or over 5 lines; for example,
			// a value with six "\n"-separated lines splits into 6 parts and scrolls.
			bool isLong = java.lang.String.instancehelper_length(text) > 80 || java.lang.String.instancehelper_split(text, "\n").Length > 5;
			org.eclipse.swt.widgets.Text textControl = new org.eclipse.swt.widgets.Text(parent, org.eclipse.swt.SWT.READ_ONLY | org.eclipse.swt.SWT.WRAP | (isMulti ? org.eclipse.swt.SWT.MULTI : 0) | (isLong ? org.eclipse.swt.SWT.V_SCROLL : 0));
			textControl.setText(com.daltedor.common.JTextUtil.shorten(text, 1000));
			return textControl;
		}

		/// <summary>
		/// Default control for the single-value case: a read-only, single-line text. Subclasses
		/// override it for other kinds of fields.
		/// </summary>
		protected internal virtual org.eclipse.swt.widgets.Control createValueControlImpl(org.eclipse.swt.widgets.Composite parent, object propVal, com.daltedor.sharepoint.sidebar.properties.form.PropertiesFormModel.View view)
		{
			return this.createTextControl(parent, propVal, false);
		}

		/// <summary>
		/// All three conditions must hold; setEnable(false) or suppressPropertyEditor(true) turns
		/// editing off even for an editable definition.
		/// </summary>
		public virtual bool isEditable()
		{
			return this._definition.isEditable() && this._isEnabled && !this._supressEditor;
		}

		public override string getDisplayName()
		{
			return this._definition.getDisplayName();
		}

		public virtual com.daltedor.contentlibrary.metadata.FieldDefinition getDefinition()
		{
			return this._definition;
		}

		/// <summary>
		/// Gives null when the event source is not an Accessible, and getAddValueToAccessible then
		/// treats null as not being a Text.
		/// </summary>
		private static org.eclipse.swt.widgets.Control getSourceControl(org.eclipse.swt.accessibility.AccessibleEvent e)
		{
			if (e.getSource() is org.eclipse.swt.accessibility.Accessible)
			{
				return ((org.eclipse.swt.accessibility.Accessible)e.getSource()).getControl();
			}
			return null;
		}

		/// <summary>
		/// Text controls get false, so getName leaves the value out of the accessible name for
		/// them.
		/// </summary>
		protected internal virtual bool getAddValueToAccessible(org.eclipse.swt.widgets.Control source)
		{
			return !(source is org.eclipse.swt.widgets.Text);
		}

		/// <summary>
		/// The base descriptor gets the definition's name as id and its display name as label. The
		/// owner, its field and the field's definition must all be non-null.
		/// </summary>
		public FieldPropertyDescriptor(BasePropertyUIItem owner) : base(owner.getField().getDefinition().getName(), owner.getField().getDefinition().getDisplayName())
		{
			this._supressEditor = false;
			this._isEnabled = true;
			this._owner = owner;
			this._fieldInfo = this._owner.getField();
			this._definition = this._fieldInfo.getDefinition();
		}

		public BasePropertyUIItem getOwner()
		{
			return this._owner;
		}

		/// <summary>
		/// Unlike createTextControl, only a null multi-value text falls back to the single value,
		/// so an empty multi text gives "".
		/// </summary>
		public virtual string getValueAsString(object propVal)
		{
			string text = this.getMultiValueAsString();
			if (text == null)
			{
				text = this.getSingleValueAsString(propVal);
			}
			return com.daltedor.common.JTextUtil.nullToEmpty(text);
		}

		/// <summary>
		/// A non-empty multi-value text always gives the plain text control. Registering as
		/// AccessibleListener makes getName and getDescription answer for the new control.
		/// </summary>
		public org.eclipse.swt.widgets.Control createValueControl(org.eclipse.swt.widgets.Composite parent, object propVal, com.daltedor.sharepoint.sidebar.properties.form.PropertiesFormModel.View view)
		{
			org.eclipse.swt.widgets.Control control;
			if (com.daltedor.common.JTextUtil.notEmpty(this.getMultiValueAsString()))
			{
				control = this.createTextControl(parent, propVal, false);
			}
			else
			{
				control = this.createValueControlImpl(parent, propVal, view);
			}
			control.getAccessible().addAccessibleListener(this);
			return control;
		}

		/// <summary>
		/// Sealed so every editor passes the isEditable check. When editing is not allowed, the
		/// editor from an earlier call, or null, is returned.
		/// </summary>
		public sealed override org.eclipse.jface.viewers.CellEditor createPropertyEditor(org.eclipse.swt.widgets.Composite parent)
		{
			if (this.isEditable() && parent != null)
			{
				this._editor = this.createPropertyEditorImpl(parent);
			}
			return this._editor;
		}

		public override string getCategory()
		{
			return this._definition.getCategoryName();
		}

		/// <summary>
		/// Gives the raw definition description, with no fallback to the display name as in
		/// getDescription().
		/// </summary>
		public virtual void getDescription(org.eclipse.swt.accessibility.AccessibleEvent e)
		{
			e.result = this._definition.getDescription();
		}

		/// <summary>
		/// Builds display name, then PropertyMessages.Required if the field is required, then the
		/// value text. For example, required "Title" with value "Report" on a non-Text control
		/// gives "Title &lt;Required&gt; Report". The value text is the multi-value text, or else
		/// the owner's display name through ColumnValueFormatter.
		/// </summary>
		public virtual void getName(org.eclipse.swt.accessibility.AccessibleEvent e)
		{
			string text = this.getMultiValueAsString();
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(text))
			{
				text = this._owner.getDisplayName(com.daltedor.sharepoint.view.ColumnValueFormatter.GetFormatter());
			}
			e.result = this.getDisplayName();
			if (this.getDefinition().isRequired())
			{
				e.result = new java.lang.StringBuilder().append(e.result).append(" ").append(PropertyMessages.Required).toString();
			}
			if (com.daltedor.common.JTextUtil.notEmpty(text) && this.getAddValueToAccessible(FieldPropertyDescriptor.getSourceControl(e)))
			{
				e.result = new java.lang.StringBuilder().append(e.result).append(" ").append(text).toString();
			}
		}

		/// <summary>
		/// Leaves e.result unchanged, so no help text is reported.
		/// </summary>
		public virtual void getHelp(org.eclipse.swt.accessibility.AccessibleEvent e)
		{
		}

		/// <summary>
		/// Leaves e.result unchanged, so no shortcut is reported.
		/// </summary>
		public virtual void getKeyboardShortcut(org.eclipse.swt.accessibility.AccessibleEvent e)
		{
		}

		/// <summary>
		/// Falls back to the display name when the definition has no description.
		/// </summary>
		public override string getDescription()
		{
			return com.daltedor.common.JTextUtil.valOrDefault(this._definition.getDescription(), this.getDisplayName());
		}

		public virtual void suppressPropertyEditor(bool value)
		{
			this._supressEditor = value;
		}

		public virtual com.daltedor.contentlibrary.metadata.Field getField()
		{
			return this._fieldInfo;
		}

		public virtual org.eclipse.swt.widgets.Control getEditorContorl()
		{
			if (this._editor != null)
			{
				return this._editor.getControl();
			}
			return null;
		}

		public virtual org.eclipse.jface.viewers.CellEditor getEditor()
		{
			return this._editor;
		}

		/// <summary>
		/// True by default; subclasses may override it to hide the field when several items are
		/// selected.
		/// </summary>
		public virtual bool showForMultipleItems()
		{
			return true;
		}

		public virtual bool showInDisplayForm()
		{
			return this._definition.showInDisplayForm();
		}

		public virtual bool showInEditForm()
		{
			return this._definition.showInEditForm();
		}

		public virtual bool showInNewForm()
		{
			return this._definition.showInNewForm();
		}

		/// <summary>
		/// Null state is reported as SingleValue, so a fresh descriptor shows its own value.
		/// </summary>
		public virtual FieldPropertyDescriptor.MultiState getState()
		{
			return (FieldPropertyDescriptor.MultiState)com.daltedor.common.JTextUtil.valOrDefault((object)this._state, (object)FieldPropertyDescriptor.MultiState.SingleValue);
		}

		public virtual void setState(FieldPropertyDescriptor.MultiState state)
		{
			this._state = state;
		}

		public virtual void setMultiSelected(bool @set)
		{
			this._isMultiSelected = @set;
		}

		public virtual bool isEnabled()
		{
			return this._isEnabled;
		}

		/// <summary>
		/// Changes only what isEditable reports; an editor that was already created is left as it
		/// is.
		/// </summary>
		public virtual void setEnable(bool @set)
		{
			this._isEnabled = @set;
		}

		/// <summary>
		/// No-op hook for work after submission; subclasses override it.
		/// </summary>
		public virtual void onAfterSubmit(MultiViewItemsProperties itemProps, com.daltedor.common.OperationBase callingOp)
		{
		}

		/// <summary>
		/// Called only from createPropertyEditor, and only when isEditable is true and parent is
		/// non-null.
		/// </summary>
		protected internal abstract org.eclipse.jface.viewers.CellEditor createPropertyEditorImpl(org.eclipse.swt.widgets.Composite c);
	}
}
