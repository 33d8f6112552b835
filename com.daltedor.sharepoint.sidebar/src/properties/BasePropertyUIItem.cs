namespace com.daltedor.sharepoint.sidebar.properties
{
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using Field = com.daltedor.contentlibrary.metadata.Field;
	using FieldDefinition = com.daltedor.contentlibrary.metadata.FieldDefinition;
	using FieldValue = com.daltedor.contentlibrary.metadata.FieldValue;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using IValidator = com.daltedor.utils.validation.IValidator;
	using LabelProvider = org.eclipse.jface.viewers.LabelProvider;
	using Control = org.eclipse.swt.widgets.Control;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;

	/// <summary>
	/// Presentation model of one metadata field of one item: reads and writes the field's value,
	/// creates the descriptor the property panel shows, and reports changes to the owning item
	/// properties.
	/// </summary>
	public abstract class BasePropertyUIItem : java.lang.Object
	{
		private static readonly Logger Log = Logger.getLogger(typeof(BasePropertyUIItem).FullName);

		/// <summary>Internal name of the content type field.</summary>
		public const string ContentType = "ContentType";

		protected internal readonly Field _fieldInfo;
		protected internal readonly FieldDefinition _fieldDefinition;
		protected internal readonly FieldValue _fieldValue;
		protected internal readonly ViewItemProperties _owner;
		internal FieldPropertyDescriptor _descriptor;

		protected internal BasePropertyUIItem(Field fieldInfo, ViewItemProperties owner)
		{
			_fieldInfo = fieldInfo;
			_fieldDefinition = fieldInfo.getDefinition();
			_fieldValue = fieldInfo.getValue();
			_owner = owner;
		}

		protected internal abstract FieldPropertyDescriptor createPropertyDescriptor();

		/// <summary>The value in the form the descriptor and editors work with.</summary>
		public abstract object getPropertyValue();

		/// <summary>Stores an already decoded value into the field.</summary>
		public abstract void setValue(object value);

		/// <summary>The field value as display text.</summary>
		public abstract string getDisplayName(ValueFormatter formatter);

		/// <summary>The field's display name (not its value).</summary>
		public virtual string getDisplayName()
		{
			return _fieldDefinition.getDisplayName();
		}

		public virtual Field getField()
		{
			return _fieldInfo;
		}

		public virtual FieldValue getFieldValue()
		{
			return _fieldInfo.getValue();
		}

		public virtual ViewItemProperties getParentCollection()
		{
			return _owner;
		}

		public virtual ViewItem getItem()
		{
			return _owner.getItem();
		}

		public virtual SideBarViewPart getSideBarViewPart()
		{
			UIOperationContext ctx = _owner.getUIOperationContext();
			return ctx == null ? null : ctx.getViewPart();
		}

		/// <summary>
		/// The descriptor is made once; items of several selected documents share the first one's.
		/// </summary>
		public virtual FieldPropertyDescriptor getPropertyDescriptor()
		{
			if (_descriptor == null)
			{
				_descriptor = createPropertyDescriptor();
			}
			return _descriptor;
		}

		public virtual LabelProvider getDefaultLabelProvider()
		{
			return new LabelProvider();
		}

		/// <summary>
		/// True while the field shows the "multiple values" notice, i.e. the selected items
		/// differ in this field.
		/// </summary>
		public virtual bool isMultiValue()
		{
			FieldPropertyDescriptor d = getPropertyDescriptor();
			return d != null && d.getState() != FieldPropertyDescriptor.MultiState.SingleValue;
		}

		/// <summary>Value shown while the selected items differ; setting it changes nothing.</summary>
		public virtual object getEmptyValue()
		{
			return "";
		}

		/// <summary>Marker a cleared multi-value editor returns, meaning "clear on every item".</summary>
		protected internal virtual object getDeletedValue()
		{
			return getEmptyValue();
		}

		protected internal virtual bool isEmptyValue(object val)
		{
			return val == null || JTextUtil.nullEquals(getEmptyValue(), val);
		}

		/// <summary>
		/// An editor value turned into what setValue takes: null when nothing is to be set,
		/// the empty value when the field is to be cleared.
		/// </summary>
		public virtual object decodeValueWithoutDeleted(object val)
		{
			object deleted = getDeletedValue();
			if (val != null && deleted != getEmptyValue() && JTextUtil.nullEquals(deleted, val))
			{
				return getEmptyValue();
			}
			if (isEmptyValue(val) && isMultiValue())
			{
				return null;
			}
			return val;
		}

		/// <summary>
		/// A value chosen in a dialog, with an emptied multi-value field turned into the deleted
		/// marker so it is told apart from the untouched "multiple values" placeholder.
		/// </summary>
		public virtual object encodeValueWithDeleted(object val)
		{
			if (isMultiValue() && isEmptyValue(val))
			{
				return getDeletedValue();
			}
			return val;
		}

		/// <summary>The field definition's validator (null when the field takes any value).</summary>
		public virtual IValidator getValidator()
		{
			return _fieldDefinition.getValidator();
		}

		public virtual bool isUIModified()
		{
			return false;
		}

		public virtual void postSetValueUIOperation(object value)
		{
			postHandleContentType();
		}

		public virtual void handleFailure(object value, System.Exception ex)
		{
			Log.log(Level.WARNING, "Setting " + _fieldDefinition.getName() + " failed", ex);
			fireEvent(new PropertyChangedEvent(getItem(), _fieldDefinition, PropertyChangedEventType.ItemError, value));
		}

		/// <summary>A changed content type changes the item's whole field set.</summary>
		protected internal virtual void postHandleContentType()
		{
			if (ContentType.Equals(_fieldDefinition.getName()))
			{
				fireItemChangedEvent();
			}
		}

		protected internal virtual void fireItemChangedEvent()
		{
			fireEvent(new PropertyChangedEvent(getItem(), _fieldDefinition, PropertyChangedEventType.ItemChanged, null));
		}

		protected internal virtual void fireEvent(PropertyChangedEvent e)
		{
			_owner.firePropertyChanged(e);
		}

		/// <summary>Gives the editor back its focus once a value was applied.</summary>
		public virtual void enableWithFocus()
		{
			FieldPropertyDescriptor d = getPropertyDescriptor();
			Control c = d == null ? null : d.getEditorContorl();
			if (JUIUtil.notDisposed(c))
			{
				c.setEnabled(true);
				c.setFocus();
			}
		}
	}
}
