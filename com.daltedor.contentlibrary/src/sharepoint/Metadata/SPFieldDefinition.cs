/*
 * Turns one row of a SharePoint list schema table into a field definition. The constructor reads
 * each column with a fallback for nulls, then derives the display name, hidden state, category,
 * default value, dependent field names and validator from the values already read. Some values
 * come from an XML fragment in the row's extra-data column, which SelectNode parses. Subclasses
 * override the value type, empty test, default and formatting hooks to build CAML field/value
 * fragments. Equality and hashing rest only on the field id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.utils.validation;
using com.daltedor.obvaro.bridge;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
	abstract class SPFieldDefinition : VFFieldDefinition, FieldDefinition {
        /// <summary>
        /// Placeholders are the field name, the value type and the value text, for example "Title",
        /// "Text" and "abc".
        /// </summary>
        protected const String FieldAndValueFormat = "<FieldRef Name=\"{0}\"/><Value Type=\"{1}\">{2}</Value>";
        /// <summary>
        /// Same fragment shape as the format above, but the reference is marked LookupId and the
        /// value type is always Integer.
        /// </summary>
        protected const String FieldAndLooupIdFormat = "<FieldRef Name=\"{0}\" LookupId=\"True\"/><Value Type=\"Integer\">{1}</Value>";

		readonly String _internalName;
		/// <summary>
		/// Ids of fields forced hidden whatever the schema says. Keys carry braces and are matched
		/// ignoring case, so only ids in braced form match.
		/// </summary>
		private static readonly Hashtable _hiddendIds;
		readonly String _displayName;
		readonly String _displayNameSrcField;
		bool _isReadOnly;
		private bool _showInDisplayForm;
		private bool _showInEditForm;
		private bool _showInNewForm;
		private bool _showInViewForms;
		readonly bool _isRequired;
		bool _isHidden;
		readonly bool _isCalculated;
		readonly String _group;
		readonly String _sourceId;
		readonly String _defaultValue;
		readonly FieldTypeEnum _fieldType;
		String _categoryName;
		readonly String _authoringInfo;
        protected bool? _isFilterable;
        protected bool? _isSortable;

        protected readonly String _id;
		protected readonly String _name;
        protected readonly String _description;
		
		protected List<String> _dependentFieldsNames;
		[NonSerialized]protected readonly VFContentLibrary _library; 
        
        [NonSerialized]
        protected readonly Validator _validator = new Validator();

		static SPFieldDefinition() {
            _hiddendIds = new Hashtable(StringComparer.OrdinalIgnoreCase) {
                {"{7ebf72ca-a307-4c18-9e5b-9d89e1dae74f}", null}, // freeform_guid
                {"{6e4d832b-f610-41a8-b3e0-239608efda41}", null}, // OData_Title_Field
                {"{b1996002-9167-45e5-a4df-b2c41c6723c7}", null}, // LinkTitle
            };
            // The two item counter fields are hidden only when the view configuration turns their
            // display off.
            if (ViewConfiguration.ShowItemCounterFields.isFalse()) {
                _hiddendIds.Add("{b824e17e-a1b3-426e-aecf-f0184d900485}", null); // ItemChildCount
                _hiddendIds.Add("{960ff01f-2b6d-4f1b-9c3f-e19ad8927341}", null); // FolderChildCount
            }
		}
		
		public SPFieldDefinition(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, ContentType contentType) {

			_name = GetStringValue(row, tbl.NameColumn);
		    // The library's own definition of the same field name, used for the localized display
		    // name and passed to getHidden.
		    var libraryFieldDefinition = library.getNIFieldDefinition(_name);

		    _internalName = GetStringValue(row, tbl.StaticNameColumn);
			_id =GetStringValue(row,tbl.IdColumn);
			_isRequired =  GetBooleanValue(row, tbl.RequiredColumn, false);
            _isReadOnly = GetBooleanValue(row, tbl.ReadOnlyColumn, false);
            _displayName = getLocalizedDisplayName(library, libraryFieldDefinition, tbl, row);
            _displayNameSrcField = GetStringValue(row, tbl.DisplayNameSrcFieldColumn); // for lookup columns
            _fieldType = FieldInfoTypesFactory.GetFieldTypeEnum(tbl, row);
            _isCalculated = FieldInfoTypesFactory.IsCalculated(tbl, row);
			_sourceId = GetStringValue(row, tbl.SourceIDColumn);
            _group = GetStringValue(row, tbl.GroupColumn);
            _description = GetStringValue(row, tbl.DescriptionColumn);
            // getHidden reads _id, _isReadOnly, _group and _name, so it must stay after those
            // assignments.
            _isHidden = getHidden(libraryFieldDefinition, tbl, row);
            _showInDisplayForm = GetBooleanValue(row, tbl.ShowInDisplayFormColumn, true);
            _showInEditForm = GetBooleanValue(row, tbl.ShowInEditFormColumn, true);
            _showInNewForm = GetBooleanValue(row, tbl.ShowInNewFormColumn, true);
            _showInViewForms = GetBooleanValue(row, tbl.ShowInViewFormsColumn, true);
            _authoringInfo = GetStringValue(row, tbl.AuthoringInfoColumn);
            // A null Filterable or Sortable cell leaves the nullable unset, so isFilterable and
            // isSortable fall back to false and true respectively.
            if (!row.IsNull(tbl.FilterableColumn)) _isFilterable = GetBooleanValue(row, tbl.FilterableColumn, false);
            if (!row.IsNull(tbl.SortableColumn)) _isSortable= GetBooleanValue(row, tbl.SortableColumn, true);
            
            // Reads _fieldType and _sourceId, which are assigned above.
            calculateCategoryName(library, contentType);
           		
			var extraDataNode = SelectNode(tbl, row, "Default");
            // A Default node with empty text leaves _defaultValue null, which makes
            // applyDefaultValue do nothing.
            if (extraDataNode != null && extraDataNode.InnerText.NotEmpty()) _defaultValue = extraDataNode.InnerText;

            InitDependentFieldsNames(tbl, row);
			_library = library;
		    // Runs last because it depends on isRequired, which subclasses may override.
		    InitValidator();
		}

        private String getLocalizedDisplayName(VFContentLibrary library, FieldDefinition libraryFieldDefinition, SharePointListSchemaTable tbl, DataRow row) {
            // The library's display name wins only when the language header is enabled; otherwise
            // the name comes from the schema row.
            if (libraryFieldDefinition != null && WebHelpers.isLanguageHeaderEnabled()) return libraryFieldDefinition.getDisplayName();
            return FieldInfoHelper.GetDisplayName(tbl, row);
        }

	    private bool getHidden(FieldDefinition libraryFieldDefinition, SharePointListSchemaTable tbl, DataRow row) {
	        bool isHidden = GetBooleanValue(row, tbl.HiddenColumn, false);
	        bool isStandardField = false;
	        // Hidden if the Hidden column is true, if the id is in the forced list, or if the
	        // field is read-only and in the "_hidden" group (compared ignoring case).
	        bool hidden = isHidden || isStandardField || _hiddendIds.ContainsKey(_id) || _isReadOnly && "_hidden".EqualsIgnoreCase(_group);
	        // For example, the ContentType field with Hidden true still comes out visible.
	        if (hidden && isContentType) hidden = false; // cannot hide content type field as it will not be posted otherwise.
	        return hidden;
	    }

	    private void calculateCategoryName(VFContentLibrary library, ContentType contentType) {
            // Checked in order: a workflow status field, then a field whose source is this list
            // (named after the library), then the content type's name. If none matches, the
            // category stays null.
            if(_fieldType == FieldTypeEnum.WorkflowStatus) _categoryName = DisplayStrings.RunningWorkflowCategoryName;
            else if (SPUtils.OrdinalNoCaseEquals(_sourceId, library.getListUUID())) _categoryName = library.getName();
            else if (contentType != null) _categoryName = contentType.getName();
	    }

	    private void InitValidator() {
            if (isRequired()) _validator.Add(new RequiredValidator(this));
        }

        protected bool isDocumentApprovalDisabled() {
            return _library.isFalse("library.schema.EnableModeration");
        }

        private bool isContentType {
            get { return _name=="ContentType"; }
        }

        private void InitDependentFieldsNames(SharePointListSchemaTable tbl, DataRow row) {
            if (_dependentFieldsNames == null) _dependentFieldsNames = new List<string>();
            InitCalculatedDependentFields(tbl, row);
            InitDependentFieldsByAttribute(tbl, row);
        }

        private void InitCalculatedDependentFields(SharePointListSchemaTable tbl, DataRow row) {
            if (_isCalculated) InitDependentFields(tbl, row, "FieldRefs");
        }

		private void InitDependentFields(SharePointListSchemaTable tbl, DataRow row, string nodeName) {
			XmlNode fieldRefsNode = SelectNode(tbl, row, nodeName);
			// A missing node or one with no children adds nothing. Otherwise each child's Name
			// attribute becomes a dependent field name.
			if (fieldRefsNode == null || fieldRefsNode.ChildNodes.Count == 0) return;
			foreach (XmlNode fieldRef in fieldRefsNode.ChildNodes)
				_dependentFieldsNames.Add(fieldRef.Attributes.GetNamedItem("Name").Value);
		}

        private void InitDependentFieldsByAttribute(SharePointListSchemaTable tbl, DataRow row) {
            // A lookup-style FieldRef column adds one more dependent name on top of any from the
            // calculated formula.
            String fieldRef = GetStringValue(row, tbl.FieldRefColumn);
            if (fieldRef.NotEmpty())
                _dependentFieldsNames.Add(fieldRef);
        }

		public String getName() {
			return _name;
		}
		
		public String getInternalName() {
		    return _internalName;
		}

		public String getID() {
			return _id;
		}

		public virtual String getDisplayName() {
			return _displayName;
		}

        public String getDisplayNameSrcField() {
            return _displayNameSrcField;
        }

        public virtual bool isReadOnly() {
            return _isReadOnly;
        }

        public virtual bool isEditable() {
            // Read-only always blocks editing. A Rating field stays editable even when it is not
            // shown in the edit form.
            return !isReadOnly() && (_showInEditForm || _fieldType == FieldTypeEnum.Rating);
        }

        public virtual bool isRequired() {
			return _isRequired;
		}

		public virtual bool isHidden() {
			return _isHidden;
		}


        public virtual bool isAscending() {
            // Sorting is descending only for the FileSizeDisplay field.
            return !(_name == "FileSizeDisplay");
        }

        public bool showInDisplayForm() {
            return _showInDisplayForm;
        }

        public virtual bool showInEditForm() {
            return _showInEditForm;
        }

        public virtual bool showInNewForm() {
            return _showInNewForm;
        }

        public virtual bool showInViewForms() {
            return _showInViewForms;
        }

        public virtual bool isFilterable() {
            return _isFilterable.GetValueOrDefault(false);
        }

        public virtual bool isSortable() {
            return _isSortable.GetValueOrDefault(true);
	    }

	    public void setHidden(bool isHidden) {
	        _isHidden = isHidden;
	    }

        public FieldTypeEnum getFieldType() {
			return _fieldType;
		}

		public string getCategoryName() {
			return _categoryName;
		}
		
		public virtual IValidator getValidator() {
			return _validator; 
		}

        public String getDescription() {
		    return _description;
		}

		public bool hasName(String fieldName) {
			return SPUtils.OrdinalNoCaseEquals(getName(), fieldName);
		}

        public virtual object getDefaultValue() {
            return _defaultValue;
        }

        internal virtual void applyDefaultValue(MetadataItemImpl meta) {
            // Writes the value under the field's name, and only when a default exists.
            if (getDefaultValue() != null)
                meta.setValue(_name, getDefaultValue());
        }

        public String getAuthoringInfo() {
            return _authoringInfo;
        }

        public virtual void resolve() { }

	    internal void setReadOnly(bool isReadOnly) {
	        _isReadOnly = isReadOnly;
	    }

	    internal void setIsEditable(bool isEditable) {
	        _showInEditForm = isEditable;
	    }

	    internal void setCategoryName(string categoryName) {
	        _categoryName = categoryName;
	    }

        protected static XmlNode SelectNode(SharePointListSchemaTable tbl, DataRow row, String childNodeName) {
            // A null extra-data cell, or text that does not contain the node name at all, skips
            // XML parsing entirely.
            if (row.IsNull(tbl.ExtraDataColumn)) return null;
            string extraDataString = (string)row[tbl.ExtraDataColumn];
            if (extraDataString.IndexOf(childNodeName) == -1) return null;

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the fragment does not fetch external entities or DTDs.
            doc.XmlResolver = null;
            doc.LoadXml(extraDataString);

            // Searches only the direct children of the document's first node, and returns the
            // first child whose name matches exactly.
            foreach (XmlNode node in doc.FirstChild.ChildNodes) {
                if (node.Name == childNodeName) return node;
            }

            return null;
        }
        internal virtual bool useDotJsonValue() {
	        return false;
	    }

	    internal virtual object getJsonValue(IDictionary<String, object> json, object value) {
	        return value;
	    }

	    #region Data Conversion Helper Functions

        /// <summary>
        /// Returns empty string if value is null.
        /// </summary>
        internal static String GetStringValue(DataRow row, DataColumn col) {
        	// A cell that is not null must already hold a string; the cast throws for any other
        	// type.
        	if (row.IsNull(col)) return String.Empty;
			return (string)row[col];
        }

        protected static bool GetBooleanValue(DataRow row, DataColumn col, bool defaultValue) {
			if (row.IsNull(col)) return defaultValue;
			return (bool)row[col];
        }

		protected static Int32 GetIntValue(DataRow row, DataColumn col, Int32 defValue) {
			if (row.IsNull(col)) return defValue;
			return (Int32)row[col];
		}

		internal static string normalizeId(string id) {
			// Strips braces from both ends, so "{abc}" becomes "abc". Null and empty ids are
			// returned unchanged.
			return string.IsNullOrEmpty(id) ? id : id.Trim(new[] { '{', '}' });
		}

	    #endregion

		#region Equality

		public override String ToString() {
			return getDisplayName();
		}

		public override bool Equals(object obj) {
			var another = obj as SPFieldDefinition;
			// Two definitions are equal when their ids match exactly (case-sensitive), whatever
			// their names or types.
			return (another != null) && (getID() == another.getID());
		}

		public override int GetHashCode() {
			return getID().GetHashCode();
		}
		#endregion

	    public virtual bool IsEmpty(object value) {
	        var str = value as string;
	        // Any value that is not a string counts as empty, for example the integer 5. So
	        // subclasses holding other value types must override this.
	        return str == null || str.Trim() == string.Empty;
	    }

	    protected virtual String getValueType() {
	        return "Text";
	    }

	    protected virtual string getValueAsString(object value) {
	        return value.ToString();
	    }

	    public virtual String formatFieldAndValue(object value) {
	        // getName and not the internal name fills the FieldRef, and subclasses choose the type
	        // and value text through the two hooks above.
	        return MiscExts.xmlFormat(FieldAndValueFormat, getName(), getValueType(), getValueAsString(value));
	    }
	}
}
