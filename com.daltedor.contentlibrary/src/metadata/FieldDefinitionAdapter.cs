/*
 * Describes a field from fixed constructor values rather than from a server definition. The name
 * doubles as the internal name and the ID. The field never comes from a base type, has no source,
 * group, category, default or authoring info, and shows in every form. Only the hidden flag can
 * change after construction, through setHidden; DateTimeFieldDefinitionAdapter adds a
 * date-and-time variant that is always filterable and never ascending.
 */
using System;
using com.daltedor.utils.validation;

using com.daltedor.utils;

namespace com.daltedor.contentlibrary.metadata
{
	public class FieldDefinitionAdapter : FieldDefinition
	{
		private readonly string _name;
		private readonly string _displayName;
		private readonly bool _isReadOnly;
		private readonly bool _isRequired;
		private bool _isHidden;
		private readonly bool _isFromBaseType;
		private readonly bool _isAscending;
		private readonly String _sourceId;
		private readonly String _group;
		private readonly FieldTypeEnum _fieldType;
		private readonly String _categoryName;
		private readonly String _description;
		private IValidator _validator;

		private readonly String _authoringInfo;

		private readonly bool _showInEditForm;
		private readonly bool _showInDisplayForm;
		private readonly bool _showInNewForm;
		private readonly bool _showInViewForms;
		private readonly bool _isFilterable;

		/// <summary>
		/// Shorter overload; fields built with it are not filterable.
		/// </summary>
		public FieldDefinitionAdapter(string name, string displayName, bool isReadOnly, bool isRequired, bool isHidden,
			bool isAscending, FieldTypeEnum fieldType, String description )
			: this(name, displayName, isReadOnly, isRequired, isHidden, isAscending, fieldType, description, false) {
		}

		public FieldDefinitionAdapter(string name, string displayName, bool isReadOnly, bool isRequired, bool isHidden,
									  bool isAscending, FieldTypeEnum fieldType, String description, bool isFilterable)
		{
			_name = name;
			_displayName = displayName;
			_isReadOnly = isReadOnly;
			_isRequired = isRequired;
			_isHidden = isHidden;
			_isAscending = isAscending;
			_isFromBaseType = false; //for root libraries
			_sourceId = null;
			_group = null;
			_fieldType = fieldType;
			_categoryName = null;
			_description = description;
			_authoringInfo = null;

			// Every form-visibility flag is fixed to true, so isEditable depends only on
			// isReadOnly.
			_showInEditForm = true;
			_showInDisplayForm = true;
			_showInNewForm = true;
			_showInViewForms = true;
			_isFilterable = isFilterable;
		}

		public String getName()
		{
			return _name;
		}

        public String getInternalName() {
            return _name;
        }

		/// <summary>
		/// Returns the same value as getName and getInternalName, so a field's ID, internal name
		/// and name cannot differ.
		/// </summary>
		public String getID()
		{
			return _name;
		}

		public object getDefaultValue()
		{
			return null;
		}

		public String getDisplayName()
		{
			return _displayName;
		}

		public bool isEditable() {
			return !isReadOnly() && _showInEditForm;
		}

		public bool isReadOnly()
		{
			return _isReadOnly;
		}

		public bool isRequired()
		{
			return _isRequired;
		}

		/// <summary>
		/// Virtual, so a subclass may decide visibility regardless of setHidden.
		/// </summary>
		public virtual bool isHidden()
		{
			return _isHidden;
		}

		/// <summary>
		/// This is the only setter in the class; it changes what isHidden returns for every holder
		/// of this instance.
		/// </summary>
		public void setHidden(bool isHidden)
		{
			_isHidden = isHidden;
		}

        public bool isFromBaseType() {
            return _isFromBaseType;
        }

		public String getSourceId()
		{
			return _sourceId;
		}

		public String getGroup()
		{
			return _group;
		}

		public bool isAscending()
		{
			return _isAscending;
		}

		public FieldTypeEnum getFieldType()
		{
			return _fieldType;
		}

		public String getCategoryName()
		{
			return _categoryName;
		}

		public virtual IValidator getValidator()
		{
			return _validator;
		}

		public String getDescription()
		{
			return _description;
		}

        /// <summary>
        /// Matches getName ignoring case, so "Title" matches "TITLE".
        /// </summary>
        public virtual bool hasName(string fieldName) {
			return getName().EqualsIgnoreCase(fieldName);
		}

		public String getAuthoringInfo()
		{
			return _authoringInfo;
		}

		/// <summary>
		/// Does nothing, because every value is fixed at construction.
		/// </summary>
		public void resolve()
		{
		}

	    public bool showInDisplayForm()
		{
			return _showInDisplayForm;
		}

		public bool showInEditForm()
		{
			return _showInEditForm;
		}

		public bool showInNewForm()
		{
			return _showInNewForm;
		}

		public bool showInViewForms()
		{
			return _showInViewForms;
		}

        public bool isFilterable() {
            return _isFilterable;
        }

        /// <summary>
        /// Every field of this type reports itself as sortable.
        /// </summary>
        public bool isSortable() {
            return true;
        }
	}

	/// <summary>
	/// Date-and-time field, passed to the base with isAscending false, type DateAndTime and
	/// isFilterable true.
	/// </summary>
	public class DateTimeFieldDefinitionAdapter : FieldDefinitionAdapter, DateTimeFieldDefinition
	{
		private readonly bool _pastEvent;

		public DateTimeFieldDefinitionAdapter(string name, string displayName, bool isReadOnly, bool isRequired, bool isHidden,
			bool pastEvent, string description )
			: base( name, displayName, isReadOnly, isRequired, isHidden, false, FieldTypeEnum.DateAndTime, description, true)
		{
			_pastEvent = pastEvent;
		}

        /// <summary>
        /// Always false here; subclasses can override it for date-only fields.
        /// </summary>
        public virtual bool isDateOnly() {
            return false;
        }

		/// <summary>
		/// Returns the pastEvent constructor argument unchanged.
		/// </summary>
		public bool isWellKnownPastEvent()
		{
			return _pastEvent;
		}
	}
}
