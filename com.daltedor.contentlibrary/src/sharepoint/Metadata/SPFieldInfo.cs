/*
 * Turns rows of a SharePoint list schema table into typed field definitions, attaches validators
 * to them, and saves field values back to an Exchange item. SPFieldInfoFactory.Create picks the
 * field class from the row's field type, and each class's constructor reads its settings from the
 * row's columns and adds validators to the inherited _validator list. The validators report
 * problems through isValid and getErrorMessage, and DateTimeValidator keeps its message as state
 * between those two calls. DescriptiveLabel gathers the mail-editable field values of a library
 * item and sends them to Exchange Web Services through updateProperties when submit is called.
 */
using com.daltedor.sharepoint.services;
using com.daltedor.settings;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.social;

using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    /// <summary>
    /// A metadata item whose values are saved as properties of the Exchange item that _ewsId
    /// identifies, with the library's field definitions deciding which values go out.
    /// </summary>
    internal class DescriptiveLabel : MetadataItemImpl
    {
        /// <summary>
        /// Identifies the Exchange item that submit updates; it is set once in the constructor.
        /// </summary>
        private com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID _ewsId;
        /// <summary>
        /// True until the first successful submit; while it is set, every field with a value is
        /// sent, not only dirty ones.
        /// </summary>
        private bool _isNew;
        
        internal DescriptiveLabel(com.daltedor.sharepoint.services.EWS.ExchangeWebServices.EWSID ewsId, ContentNode node, SPLibrary library, Hashtable metaData, String owner, String contentTypeId, String contentTypeName, bool isNew) :
            base(node, library, metaData, owner, contentTypeId, contentTypeName)
        {
            _ewsId = ewsId;
            _isNew = isNew;

            // A new item gets its creation date and author stamped at construction, before any
            // caller sets other values.
            if(_isNew)
                markCurrentChange("Created", "Author");
        }

        /// <summary>
        /// Writes the current local time under dateKey and the connected user of the library's site
        /// under userKey, as a person value built by SPPersonOrGroupValue.
        /// </summary>
        private void markCurrentChange(String dateKey, String userKey)
        {
            setValue(dateKey, DateTime.Now);
            setValue(userKey, SPPersonOrGroupValue.BuildServerValue(new com.daltedor.contentlibrary.UserInfo[] {_library.getSite().getConnectionInfo().getUserInfo()}));
        }

        public override bool submit()
        {
            // Nothing is sent for an existing item with no changes, and false tells the caller
            // that no save took place.
            if (!isDirty() && !_isNew)
                return false;
            // Modified and Editor are stamped before the values are gathered, so they are dirty
            // and part of the update.
            markCurrentChange("Modified", "Editor");
            Dictionary<String, Object> propertyValues = getItemProperties();
            List<com.daltedor.obvaro.data.MailProperty> properties = new List<com.daltedor.obvaro.data.MailProperty>();
            foreach (String name in propertyValues.Keys)
            {
                // The item name becomes the Exchange Subject with its file extension removed, so
                // "Report.docx" is sent as "Report"; a null name is sent as an empty string.
                if(name == _itemNameKey)
                    properties.Add(new com.daltedor.obvaro.data.MailProperty { Name = "Subject", Value = System.IO.Path.GetFileNameWithoutExtension((propertyValues[name] ?? String.Empty).ToString()), Type = "String" });
                else
                {
                    // A null value, which getItemProperties records for a cleared field, is sent
                    // as an empty string.
                    properties.Add(com.daltedor.obvaro.bridge.outlook.EWSProperties.CreateProperty(name, (propertyValues[name] ?? String.Empty).ToString()));
                }
            }
            // The Exchange update happens first; only then is the item marked as saved and
            // applyValues called, so if the update throws, _isNew keeps its value.
            com.daltedor.sharepoint.services.EWS.ExchangeWebServices.updateProperties(_ewsId, properties.ToArray());
            _isNew = false;
            return applyValues();
        }

        /// <summary>
        /// Builds a map from property name to value of the changed mail-editable fields; it returns
        /// an empty map when the library is not an SPLibraryBase.
        /// </summary>
        Dictionary<String, Object> getItemProperties()
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            SPLibraryBase splibraryBase = getLibrary() as SPLibraryBase;
            if (splibraryBase == null)
                return result;

            // Only mail-editable fields are considered, read from the library definitions with
            // false passed to getFieldsDefinition.
            foreach (FieldDefinition field in getLibrary().getFieldsDefinition(false))
            {
                if (!field.isMailEditableProperty())
                    continue;
                VFFieldValue fieldValue = getFieldValue(field.getName(), true) as VFFieldValue;
                // A value is used only if the field has one and the item is new or the field is
                // dirty; otherwise val is null.
                Object val = fieldValue != null && fieldValue.hasValue() && (_isNew || fieldValue.isDirty()) ? fieldValue.getNodeValue() : null;
                // Fields with a value are added; a dirty field without a value is added with null
                // so that submit clears it in Exchange.
                if (val != null)
                {
                    // Query fields also send their query value, under the property name that
                    // PropertyUtils derives from the field name.
                    VFQueryFieldDefinition queryField = field as VFQueryFieldDefinition;
                    if (queryField != null)
                    {
                        Object queryValue = fieldValue.getQueryValue();
                        // For multi-valued query fields both the query value and the display value
                        // are wrapped in ";#" separators.
                        if (queryField.isMulti() && queryValue != null)
                        {
                            queryValue = encloseWithSeparator((queryValue ?? String.Empty).ToString());
                            val = encloseWithSeparator((val ?? String.Empty).ToString());
                        }
                        com.daltedor.utils.Coll.push(result, com.daltedor.utils.PropertyUtils.getPropertyValueName(queryField.getName()), queryValue);
                    }
                    else if (field.getFieldType() == FieldTypeEnum.MultipleChoice)
                        val = encloseWithSeparator((val ?? String.Empty).ToString());
                    // The display value is always stored under the field name, after any ";#"
                    // wrapping for query or multiple-choice fields.
                    com.daltedor.utils.Coll.push(result, field.getName(), val);
                }
                else if (fieldValue != null && fieldValue.isDirty())
                    com.daltedor.utils.Coll.push(result, field.getName(), null);
            }
            return result;
        }

        /// <summary>
        /// Makes sure a multi-value string starts and ends with ";#", so "A;#B" becomes ";#A;#B;#"
        /// and ";#A;#" stays as it is; values that CultureUtils.isEmpty reports as empty come back
        /// unchanged.
        /// </summary>
        static String encloseWithSeparator(String val)
        {
            if (com.daltedor.utils.CultureUtils.isEmpty(val))
                return val;
            if (!val.StartsWith(";#"))
                val = ";#" + val;
            if (!val.EndsWith(";#"))
                val = val + ";#";
            return val;
        }
    }

    /// <summary>
    /// An immutable pair of a value and the type it is meant to have, both fixed by the
    /// constructor.
    /// </summary>
    class MetaDataValue
    {
        readonly Object _value;
        readonly Type _type;

        public MetaDataValue(Type type, Object value)
        {
            _type = type;
            _value = value;
        }

        public Type ValueType
        {
            get
            {
                return _type;
            }
        }

        public Object Value
        {
            get
            {
                return _value;
            }
        }
    }

    /// <summary>
    /// Checks that no single line of a multi-line text is longer than c_maxLineLength characters,
    /// and can cut an invalid value down to fit.
    /// </summary>
    class LineLengthValidator : com.daltedor.utils.validation.IFixValidator
    {
        const int c_maxLineLength = 255;
        
        #region IValidator Members

        public bool isValid(object value, com.daltedor.utils.IAskUser askUser, com.daltedor.utils.IProperties context)
        {
            // With Multiline, ^ and $ match at each line break, and since . does not match \n each
            // match is one line; a \r before \n is counted as part of the line.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^.*$", System.Text.RegularExpressions.RegexOptions.Multiline);
            String str = value.ToString();
            System.Text.RegularExpressions.MatchCollection matches = regex.Matches(str);
            foreach (System.Text.RegularExpressions.Match m in matches)
            {
                // One line longer than 255 characters makes the whole value invalid, however short
                // the other lines are.
                if (m.Length > c_maxLineLength)
                    return false;
            }
            return true;
        }

        public string getErrorMessage()
        {
            return string.Format(com.daltedor.contentlibrary.Properties.ErrorMessages.MultiLineFieldLengthError, c_maxLineLength);
        }

        #endregion

        #region IFixValidator Members

        /// <summary>
        /// An invalid value has a line over 255 characters, so it is longer than 255 and Substring
        /// cannot fail; the result is the first 255 characters of the whole text, which can end in
        /// the middle of a line, and every line in it passes.
        /// </summary>
        public object getFixedValue(object value)
        {
            return isValid(value, null, null) ? value : value.ToString().Substring(0, c_maxLineLength);
        }

        #endregion
    }

    /// <summary>
    /// Checks the total length of a single-line value against a maximum taken from the field
    /// schema.
    /// </summary>
    class SingleLineValidator : com.daltedor.utils.validation.IValidator
    {
        /// <summary>
        /// Marks a field with no maximum; with it isValid accepts any length.
        /// </summary>
        internal const int UNLIMITED = -1;
        readonly int _maxLength;


        internal SingleLineValidator(int maxLength)
        {
            _maxLength = maxLength;
        }

        #region IValidator Members

        /// <summary>
        /// For example, with a maximum of 255 a value of 256 characters fails, and with UNLIMITED
        /// the length is not checked.
        /// </summary>
        public bool isValid(object value, com.daltedor.utils.IAskUser askUser, com.daltedor.utils.IProperties context)
        {
            return _maxLength == UNLIMITED || value.ToString().Length <= _maxLength;
        }

        public string getErrorMessage()
        {
            return string.Format(com.daltedor.contentlibrary.Properties.ErrorMessages.SingleLineMaxLength, _maxLength);
        }

        #endregion

    }

    /// <summary>
    /// Rejects values that the owning field definition considers empty, so the meaning of empty
    /// comes from that definition's IsEmpty override.
    /// </summary>
    class RequiredValidator : com.daltedor.utils.validation.IValidator
    {
        readonly SPFieldDefinition _fieldDefinition;

        public RequiredValidator(SPFieldDefinition fieldDefinition)
        {
            _fieldDefinition = fieldDefinition;
        }

        #region IValidator Members

        public bool isValid(object value, com.daltedor.utils.IAskUser askUser, com.daltedor.utils.IProperties context)
        {
            return !_fieldDefinition.IsEmpty(value);
        }

        public string getErrorMessage()
        {
            return string.Format(com.daltedor.contentlibrary.Properties.ErrorMessages.RequiredValueMissing, _fieldDefinition.getDisplayName());
        }

        #endregion
    }

    class SPFieldInfoFactory
    {
        /// <summary>
        /// Maps a schema row to the field definition class for its type; the ContentType column
        /// check comes first and wins over the row's type, several types (File, Computed,
        /// Attachments, UnKnown) share the single-line class, and types not handled here give null.
        /// </summary>
        public static SPFieldDefinition Create(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
        {
            // The type is read before the content-type check, even though a content-type row
            // ignores it.
            FieldTypeEnum type = FieldInfoTypesFactory.GetFieldTypeEnum(tbl, row);
            if(IsContentTypeRow(tbl, row))
                return new SPContentTypeFieldInfo(tbl, row, library, contentType);
            else
            if ((FieldTypeEnum.SingleString == type)
                || (FieldTypeEnum.File == type)
                || (FieldTypeEnum.Computed == type))
                return new SPFieldInfoSingleLine(tbl, row, library, contentType, type);
            else
            if (FieldTypeEnum.MulitLineString == type)
                return new SPFieldInfoMultiLine(tbl, row, library, contentType);
            else
            if ((FieldTypeEnum.Choice == type)
                || (FieldTypeEnum.MultipleChoice == type))
                return new SPFieldInfoChoice(tbl, row, library, contentType);
            else
            if ((FieldTypeEnum.YesNo == type) || (FieldTypeEnum.AllDayEvent == type))
                return new SPFieldInfoBoolean(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.DateAndTime == type)
                return new SPFieldInfoDateTime(tbl, row, library, contentType);
            else
            if ((FieldTypeEnum.Number == type) || (FieldTypeEnum.Rating == type) || (FieldTypeEnum.RatingsNumber == type))
                return new SPFieldInfoNumber(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.Currency == type)
                return new SPFieldInfoCurrency(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.Lookup == type)
                return new SPFieldInfoLookup(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.TaxonomyFieldType == type)
                return new SPFieldInfoTaxonomy(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.PersonOrGroup == type)
                return new SPFieldPersonOrGroup(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.HyperlinkOrPicture == type)
                return new SPFieldInfoURL(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.WorkflowStatus == type)
                return new SPWorkFlowStatusFieldInfo(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.ModerationStatus == type)
                return new SPModerateField(tbl, row, library, contentType);
            else
            if (FieldTypeEnum.CrossProjectLink == type)
                return new SPWorkspaceLinkFieldInfo(tbl, row, library, contentType);
            else
                if (type == FieldTypeEnum.Recurrence)
                    return new SPRecurrenceFieldInfo(tbl, row, library, contentType);
            else
            if(type == FieldTypeEnum.Attachments)
                return new SPFieldInfoSingleLine(tbl, row, library, contentType, type);
            else
            if (type == FieldTypeEnum.UnKnown)
                return new SPFieldInfoSingleLine(tbl, row, library, contentType, type);
            else
                return null;
        }

        /// <summary>
        /// A row is the content-type column when its name column holds exactly "ContentType"; a
        /// null name never matches.
        /// </summary>
        public static bool IsContentTypeRow(SharePointListSchemaTable tbl, DataRow row)
        {
            return !row.IsNull(tbl.NameColumn) && row[tbl.NameColumn].ToString() == "ContentType";
        }

    }

    /// <summary>
    /// A hyperlink or picture field, whose display format comes from the schema.
    /// </summary>
    class SPFieldInfoURL : SPFieldDefinition, URLFieldDefinition
    {
        readonly URLFormat _format;

        public SPFieldInfoURL(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, ContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // A missing format falls back to a plain hyperlink; any other value is parsed by
            // URLFormat.parse.
            if (row.IsNull(tbl.FormatColumn))
                _format = URLFormat.Hyperlink;
            else
                _format = URLFormat.parse((String)row[tbl.FormatColumn]);
            _validator.Add(new URLValidator());
        }

        public URLFormat getFormat()
        {
            return _format;
        }
        
        // append full site name
        internal override object getJsonValue(IDictionary<string, object> json, object oValue)
        {
            // Example: "/docs/a.pdf" becomes the root site of the library URL followed by
            // "/docs/a.pdf"; absolute addresses are kept as they are.
            string value = oValue as string;
            if (com.daltedor.utils.CultureUtils.NotEmpty(value) && value.StartsWith("/"))
                value = com.daltedor.utils.WebHelpers.getRootSite(_library.getUrl()) + value;
            // The description stored in the JSON under the field name plus ".desc" is appended
            // after ", ", giving "address, description"; an empty address is returned unchanged
            // without a description.
            if (com.daltedor.utils.CultureUtils.NotEmpty(value))
                return value + ", " + com.daltedor.utils.ExtJson.getString(json, _name + ".desc", false);
            return value;
        }
    }

    /// <summary>
    /// A cross-project link field, handled like a URL field but never editable.
    /// </summary>
    class SPWorkspaceLinkFieldInfo : SPFieldInfoURL
    {
        public SPWorkspaceLinkFieldInfo(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
            : base(tbl, row, library, contentType)
        {
        }

        public override bool isEditable()
        {
            return false;
        }
    }

    /// <summary>
    /// A single-line text field; it is also used for files, computed, attachment, recurrence and
    /// unknown types.
    /// </summary>
    class SPFieldInfoSingleLine : SPFieldDefinition, SingleLineFieldDefinition
    {
        readonly int _maxLengh;

        public SPFieldInfoSingleLine(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType, FieldTypeEnum type)
            : base(tbl, row, library, contentType)
        {
            // A row without a maximum length gets UNLIMITED, which turns off the length check in
            // SingleLineValidator.
            _maxLengh = GetIntValue(row, tbl.MaxLengthColumn, SingleLineValidator.UNLIMITED);
            _validator.Add(new SingleLineValidator(_maxLengh));
            // Fields of unknown type are shown but cannot be edited.
            if (type == FieldTypeEnum.UnKnown)
                setIsEditable(false);
            // When the base has not already decided filterability, the type decides it, except for
            // a computed field with a display-name source field, which is left open for
            // isFilterable.
            if (!_isFilterable.HasValue)
            {
                if (type != FieldTypeEnum.Computed || String.IsNullOrEmpty(getDisplayNameSrcField()))
                    _isFilterable = (type == FieldTypeEnum.SingleString || type == FieldTypeEnum.Computed);
            }
        }

        /// <summary>
        /// Resolves the open case on first call: the field is filterable only when its display-name
        /// source field exists in the library and is a single-line string, and the result is cached
        /// in _isFilterable.
        /// </summary>
        public override bool isFilterable()
        {
            if (!_isFilterable.HasValue)
            {
                FieldDefinition fd = _library.getFieldDefinition(getDisplayNameSrcField());
                _isFilterable = fd != null && fd.getFieldType() == FieldTypeEnum.SingleString;
            }
            return _isFilterable.Value;
        }

        /// <summary>
        /// The ID field is described as an integer for queries; every other single-line field is
        /// text.
        /// </summary>
        protected override String getValueType()
        {
            return com.daltedor.utils.CultureUtils.EqualsIgnoreCase(getName(),"ID") ? "Integer" : "Text";
        }
        
        public override string formatFieldAndValue(object value)
        {
            // Filters by file-size range or on FileSizeDisplay are refused with an exception, not
            // turned into a query.
            if (value is com.daltedor.utils.FileSizeRange || hasName("FileSizeDisplay"))
                throw new ViewIsNotSupportedException(string.Format(com.daltedor.contentlibrary.Properties.ErrorMessages.FilterForFieldNotSupported, getDisplayName()));
            return base.formatFieldAndValue(value);
        }

        #region SingleLineFieldDefinition Members

        public int getMaxLength()
        {
            return _maxLengh;
        }        

        #endregion
    }

    /// <summary>
    /// The recurrence field; because its type is Recurrence, the single-line constructor leaves it
    /// non-filterable unless the base already set it.
    /// </summary>
    class SPRecurrenceFieldInfo : SPFieldInfoSingleLine
    {
        public SPRecurrenceFieldInfo(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
            : base(tbl, row, library, contentType, FieldTypeEnum.Recurrence)
        {
        }
    }

    /// <summary>
    /// A date and time field that may be date-only, with default values and filter ranges rewritten
    /// for SharePoint queries.
    /// </summary>
    class SPFieldInfoDateTime : SPFieldDefinition, DateTimeFieldDefinition
    {
        const string DateOnly = "DateOnly";
        bool _isDateOnly = false;
        const string TodayFormat = "<Today OffsetDays=\"{0}\"/>";

        public SPFieldInfoDateTime(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // Only the exact format "DateOnly" makes the field date-only; a missing format leaves
            // it false.
            _isDateOnly = GetStringValue(row, tbl.FormatColumn) == DateOnly;
            _validator.Add(new DateTimeValidator(this));
        }

        /// <summary>
        /// Converts the schema default into a DateTime: "[Today]" in any letter case gives the
        /// current time, and other text is parsed with the invariant culture and converted with
        /// ToLocalTime.
        /// </summary>
        public override object getDefaultValue()
        {
            String strValue = base.getDefaultValue() as String;
            if (strValue == null)
                return null;
            if(com.daltedor.utils.CultureUtils.EqualsIgnoreCase(strValue, "[Today]"))
                return DateTime.Now;
            try
            {
                // ToLocalTime treats a parsed value whose Kind is Unspecified as UTC, so such a
                // default is shifted by the local offset.
                return Convert.ToDateTime(strValue, System.Globalization.CultureInfo.InvariantCulture).ToLocalTime();
            }
            catch { }
            // Both an unparseable default and a non-string default give null.
            return null;
        }

        internal override object getJsonValue(IDictionary<string, object> json, object value)
        {
            return com.daltedor.utils.CultureUtils.ParseJsonDate(value as string);
        }

        #region DateTimeFieldDefinition Members

        public bool isDateOnly()
        {
            return _isDateOnly;
        }

        public bool isWellKnownPastEvent()
        {
            return hasName("Created") || hasName("Modified");
        }

        #endregion

        /// <summary>
        /// Date fields report descending as their default sort order.
        /// </summary>
        public override bool isAscending()
        {
            return false;
        }

        /// <summary>
        /// Date fields are filterable unless the base has set _isFilterable to false.
        /// </summary>
        public override bool isFilterable()
        {
            return _isFilterable.GetValueOrDefault(true);
        }

        /// <summary>
        /// Turns a date range into a query condition using FieldAndValueFormat with value type
        /// DateTime; other values go to the base formatting.
        /// </summary>
        public override string formatFieldAndValue(object value)
        {
            com.daltedor.utils.DateTimeRange range = value as com.daltedor.utils.DateTimeRange;
            // Anytime becomes a fixed date at the start of 1900, and any other range becomes a
            // Today element, so a range of -7 days gives <Today OffsetDays="-7"/>.
            if (range != null)
                return String.Format(FieldAndValueFormat, getName(), "DateTime", range == com.daltedor.utils.DateTimeRange.Anytime ? "1900-01-01T00:00:00Z" : string.Format(TodayFormat, range.getDaysFromToday()));
            return base.formatFieldAndValue(value);
        }

        /// <summary>
        /// Accepts empty values and dates whose year lies between 1900 and 8900, and builds its
        /// error message during isValid.
        /// </summary>
        internal class DateTimeValidator : com.daltedor.utils.validation.IValidator
        {
            SPFieldInfoDateTime _field;
            /// <summary>
            /// Set by each isValid call, so getErrorMessage reports on the last value checked by
            /// this instance.
            /// </summary>
            string _message;

            public DateTimeValidator(SPFieldInfoDateTime field)
            {
                _field = field;
            }

            #region IValidator Members

            public bool isValid(object value, com.daltedor.utils.IAskUser askUser, com.daltedor.utils.IProperties context)
            {
                _message = string.Empty;
                // An empty value is valid here; whether a value is required is checked by
                // RequiredValidator.
                if (value == null || string.IsNullOrEmpty(value.ToString()))
                    return true;
                bool res = false;
                try
                {
                    int year = 0;
                    // A DateTime is checked by its own year, a string is parsed as local time and
                    // checked by its UTC year, and any other type keeps year 0 and fails.
                    if (value is DateTime)
                    {
                        year = ((DateTime)value).Year;
                    }
                    else if (value is string)
                    {
                        DateTime dt = com.daltedor.utils.Utils.parseDateTime(value.ToString(), System.Globalization.DateTimeStyles.AssumeLocal).ToUniversalTime();
                        year = dt.Year;
                    }
                    // For example, "2024-05-01" passes, while "1899-12-31" or a parse error, which
                    // the empty catch swallows, leaves res false.
                    res = year >= 1900 && year <= 8900;
                }
                catch{}

                // The message shows the date part of a DateTime or the text as entered; for other
                // types a general value error is used.
                if (!res)
                {
                    if (value is DateTime)
                        _message = String.Format(com.daltedor.contentlibrary.Properties.ErrorMessages.DateTimeDateError, ((DateTime)value).Date);
                    else if (value is string)
                        _message = String.Format(com.daltedor.contentlibrary.Properties.ErrorMessages.DateTimeDateError, value);
                    else
                        _message = com.daltedor.contentlibrary.Properties.ErrorMessages.DateTimeValueError;
                    return false;
                }
                return true;
            }

            public string getErrorMessage()
            {
                return _message;
            }

            #endregion
        }
    }

    /// <summary>
    /// A multi-line text field with rich-text, append-only and line-count settings read from the
    /// schema.
    /// </summary>
    class SPFieldInfoMultiLine : SPFieldDefinition, MultiLineFieldDefinition
    {
        private const String COMPATIBLE_RICHTEXT = "Compatible";
        private const String FULL_RICHTEXT = "FullHtml";
        
        bool _isRichText;
        bool _isEnhancedRichText;
        bool _isAppendMode;
        bool _unlimitedLineLength;
        int _numLines;

        public SPFieldInfoMultiLine(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // The 255-character line check is added only when the schema does not allow unlimited
            // length and the library is not a CustomList.
            _unlimitedLineLength = GetBooleanValue(row, tbl.UnlimitedLengthInDocumentLibraryColumn, false);
            if (!_unlimitedLineLength && !(library is CustomList))
                _validator.Add(new LineLengthValidator());
            _isRichText = GetBooleanValue(row, tbl.RichTextColumn, false);
            String richTextMode = GetStringValue(row, tbl.RichTextModeColumn);
            // Only the mode "FullHtml" marks enhanced rich text; "Compatible" or no mode leaves it
            // false.
            if (!String.IsNullOrEmpty(richTextMode) && richTextMode.Equals(FULL_RICHTEXT))
                _isEnhancedRichText = true;
            else
                _isEnhancedRichText = false;

            _isAppendMode = GetBooleanValue(row, tbl.AppendOnlyColumn, false);
            // Without a value in the schema, the editor height is 6 lines for rich or enhanced
            // rich text and 3 otherwise.
            _numLines = GetIntValue(row, tbl.NumLinesColumn, (_isEnhancedRichText || _isRichText) ? 6 : 3);
        }

        public override bool isHidden()
        {
            // && binds tighter than ||: the moderation comments field is hidden when document
            // approval is disabled, and any field is hidden when the base says so.
            return _name == "_ModerationComments" && isDocumentApprovalDisabled() || base.isHidden();
        }

        #region MultiLineFieldDefinition Members

        public bool isRichText()
        {
            return _isRichText;
        }

        public bool isEnhancedRichText()
        {
            return _isEnhancedRichText;
        }
        
        public bool isAppendMode()
        {
            return _isAppendMode;
        }

        public bool unlimitedLineLength()
        {
            return _unlimitedLineLength;
        }
        public int getNumLines()
        {
            return _numLines;
        }

        #endregion
    }

    /// <summary>
    /// Shared base for choice fields; it adds a check that refuses entries outside the choice list
    /// when fill-in is not allowed.
    /// </summary>
    abstract class SPFieldInfoChoiceBase : SPFieldDefinition, ChoiceFieldDefinition
    {
        public SPFieldInfoChoiceBase(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, ContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // The validator holds this field and asks for the fill-in setting and choices during
            // each check, so it sees the subclass overrides.
            _validator.Add(new NoFillInValidator(this));
        }

        /// <summary>
        /// Maps an entered value to the form that is compared against the choice list; here it is
        /// left unchanged.
        /// </summary>
        public virtual string GetChoiceValue(string val)
        {
            return val;
        }

        private class NoFillInValidator : com.daltedor.utils.validation.IValidator
        {
            readonly SPFieldInfoChoiceBase _owner;
            public NoFillInValidator(SPFieldInfoChoiceBase owner)
            {
                _owner = owner;
            }

            #region IValidator Members

            public bool isValid(object value, com.daltedor.utils.IAskUser askUser, com.daltedor.utils.IProperties context)
            {
                // A single string is wrapped into an array so that it is checked the same way as a
                // multiple selection.
                if (value is String)
                    value = new String[] { (String)value };
                // Values pass when fill-in is allowed, when null, when given as int[], or when
                // every string is among the choices; any other type, such as Object[], fails.
                return _owner.getFillInChoice() || value == null || value is int[] || ((value is String[] ) && isInChoices((String[])value)) ;
            }

            private bool isInChoices(String[] values)
            {
                // Choices are compared as strings, so non-string choice objects are matched by
                // their ToString text.
                Array choices = _owner.getChoices(true);
                String[] strChoices = new String[choices.Length];
                for (int i = 0; i < strChoices.Length; i++)
                    strChoices[i] = choices.GetValue(i).ToString();
                foreach (String val in values)
                {
                    // Empty entries are skipped; one non-empty value missing from the choices,
                    // after GetChoiceValue, fails the whole selection.
                    if (com.daltedor.utils.CultureUtils.NotEmpty(val) && Array.IndexOf(strChoices, _owner.GetChoiceValue(val)) == -1)
                        return false;
                }
                return true;
            }

            public string getErrorMessage()
            {
                return com.daltedor.contentlibrary.Properties.ErrorMessages.InvalidChoiceEntered;
            }

            #endregion
        }

        #region ChoiceFieldDefinition Members

        /// <summary>
        /// Choice fields are filterable unless the base has set _isFilterable to false.
        /// </summary>
        public override bool isFilterable()
        {
            return _isFilterable.GetValueOrDefault(true);
        }
        public abstract String getDefaultChoice();

        public abstract Object[] getChoices(bool allowNone);

        public abstract bool getFillInChoice();

        public abstract ChoiceFormat getFormat();

        #endregion
    }

    /// <summary>
    /// A choice field whose default, choice list and fill-in setting come from the schema row.
    /// </summary>
    class SPFieldInfoChoice : SPFieldInfoChoiceBase
    {
        String _defaultChoice;
        String[] _choices;
        bool _fillInChoice;
        protected ChoiceFormat _format;

        public SPFieldInfoChoice(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // The format is worked out from the row before the XML nodes are read; subclasses may
            // replace it in their constructors.
            _format = getFormat(tbl, row);
            XmlNode node = SelectNode(tbl, row, "Default");
            if (node != null)
                _defaultChoice = node.InnerText;
            List<String> list = new List<String>();
            // Each child of the CHOICES node gives one choice by its inner text, in schema order;
            // a missing node gives an empty list.
            XmlNode choices = SelectNode(tbl, row, "CHOICES");
            if (choices != null)
            {
                foreach (XmlNode child in choices.ChildNodes)
                    list.Add(child.InnerText);
            }
            _choices = list.ToArray();
            _fillInChoice = GetBooleanValue(row, tbl.FillInChoiceColumn, false);
        }

        /// <summary>
        /// Multiple selections are joined with ";#" and no separator at the ends, so {"A","B"}
        /// becomes "A;#B".
        /// </summary>
        internal override object getJsonValue(IDictionary<string, object> json, object value)
        {
            if (value is Object[])
                return com.daltedor.utils.MiscExts.join<object>((Object[])value, ";#");
            return value;
        }
        
        /// <summary>
        /// Uses the schema's format attribute only when the row has one and the
        /// UseChoiceFormatAttribute setting is on.
        /// </summary>
        private static ChoiceFormat getFormat(SharePointListSchemaTable tbl, DataRow row)
        {
            String format = GetStringValue(row, tbl.FormatColumn);
            if (com.daltedor.utils.CultureUtils.NotEmpty(format) && configurations.ViewConfiguration.UseChoiceFormatAttribute.isTrue())
                return ChoiceFormat.parse(format);
            else
            {
                // Otherwise a MultiChoice column is shown as checkboxes and every other column as
                // a dropdown.
                String type = GetStringValue(row, tbl.TypeColumn);
                if (type == "MultiChoice")
                    return ChoiceFormat.Checkbox;
            }
            return ChoiceFormat.Dropdown;
        }

        #region ChoiceFieldDefinition Members

        public override string getDefaultChoice()
        {
            return _defaultChoice;
        }

        /// <summary>
        /// allowNone is not used; the same array parsed from the schema is returned every time.
        /// </summary>
        public override Object[] getChoices(bool allowNone)
        {
            return _choices;
        }

        public override bool getFillInChoice()
        {
            return _fillInChoice;
        }

        public override ChoiceFormat getFormat()
        {
            return _format;
        }

        #endregion
        
        /// <summary>
        /// Emptiness depends on the form of the value: an int[] is empty when it has no items, and
        /// a String[] is empty when it has no items or its first item is empty by the base rule.
        /// </summary>
        public override bool IsEmpty(object value)
        {
            int[] ids = value as int[];
            if (null != ids)
                return ids.Length == 0;
            String[] values = value as String[];
            // Any other value, including a single string or null, counts as empty.
            return values == null || values.Length == 0 || base.IsEmpty(values[0]);
        }
    }

    /// <summary>
    /// The content type column, whose choices are the library's content types of the same kind,
    /// folders or non-folders, as this field's own content type.
    /// </summary>
    class SPContentTypeFieldInfo : SPFieldInfoChoice
    {
        const string c_documentId = "0x0101";
        const string c_folderId = "0x0120";
        bool _isFolder;

        public SPContentTypeFieldInfo(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // A content type whose ID starts with "0x0120" counts as a folder type; a null content
            // type counts as a non-folder.
            _isFolder = contentType != null && contentType.getID().StartsWith(c_folderId);
            // Overrides the format chosen by the SPFieldInfoChoice constructor so that content
            // types always appear as a dropdown.
            _format = ChoiceFormat.Dropdown;
        }

        #region ContentTypeFieldDefinition Members

        public override bool isRequired()
        {
            return true;
        }

        public override bool isSortable()
        {
            return true;
        }

        /// <summary>
        /// For Choice and MultipleChoice types the base setting is replaced: the field is read-only
        /// exactly when only one content type can be chosen.
        /// </summary>
        public override bool isReadOnly()
        {
            bool readOnly = base.isReadOnly();
            if (getFieldType() == FieldTypeEnum.Choice || getFieldType() == FieldTypeEnum.MultipleChoice)
                readOnly = getChoices(true).Length == 1;
            return readOnly;
        }

        #endregion

        public override Object[] getChoices(bool allowNone)
        {
            ContentType[] contentTypes = _library.getContentTypes(null);
            // Content types marked as virtual are left out, along with those of the other kind,
            // and the rest are returned by name.
            return com.daltedor.utils.Coll.ConvertAll(Array.FindAll<ContentType>(contentTypes, ct => com.daltedor.utils.PropsExt.isFalse(ct, "com.daltedor.contentlibrary.ContentType.IsVirtualContentType") && _isFolder == ct.isFolder()), ct => ct.getName());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two content-type fields are equal only when the base comparison holds and both are for
        /// folders or both are not; GetHashCode stays the base hash, which this still matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            SPContentTypeFieldInfo fi = obj as SPContentTypeFieldInfo;
            return base.Equals(obj) && _isFolder == fi._isFolder;
        }
    }

    /// <summary>
    /// The workflow status column, a choice field always shown as a dropdown.
    /// </summary>
    class SPWorkFlowStatusFieldInfo : SPFieldInfoChoice
    {
        public SPWorkFlowStatusFieldInfo(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType)
            : base(tbl, row, library, contentType)
        {
            // Replaces the format that the base constructor derived from the schema row.
            _format = ChoiceFormat.Dropdown;
        }
    }
}
