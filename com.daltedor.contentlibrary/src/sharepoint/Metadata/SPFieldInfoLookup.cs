/*
 * A lookup field whose choices come from another list, or from its own list, and are cached
 * together with the row ids they came from. The constructor reads the target list id, the shown
 * field, the join field, the multi-value flag and the field ref. getLibraryForLookup and resolve
 * find the target library lazily. getChoices refills _choicesCache and _choiceDocs in parallel, so
 * index i in one matches index i in the other. GetFileSelected, GetChoiceValueByRowID and IsEmpty
 * call getChoices(true) before reading the two lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
internal class SPFieldInfoLookup : SPFieldInfoChoiceBase, LookupFieldDefinition
{
    internal static readonly string NO_CHOICE = "(" + Properties.DisplayStrings.None + ")";

    /// <summary>
    /// Set in the constructor when the target is this field's own list, and otherwise on the first
    /// getLibraryForLookup call.
    /// </summary>
    private ContentLibrary _libraryForLookup;
    private readonly string _libraryForLookupId;
    private readonly string _lookupField;
    private readonly string _lookupJoinField;
    /// <summary>
    /// Parallel to _choiceDocs: the display value at index i belongs to the row id at the same
    /// index.
    /// </summary>
    private object[] _choicesCache;
    private readonly bool _multValues;
    private readonly string _fieldRef;
    private FieldDefinition _valueFieldDefinition;

    const string FILE_ID = "ID";

    // id of the choices for documents
    private ArrayList _choiceDocs = new ArrayList();
    /// <summary>
    /// Only EmptyChoices sets this, and nothing shown clears it, so it stays true even if a later
    /// getChoices call finds values.
    /// </summary>
    private bool _hasEmptyChoices = false;

    public SPFieldInfoLookup(
           SharePointListSchemaTable tbl, DataRow row,
           VFContentLibrary library, ContentType contentType): base(tbl, row, library, contentType)
	{
		_lookupField = GetStringValue( row, tbl.ShowFieldColumn);
        _lookupJoinField = GetStringValue(row, tbl.JoinColNameColumn);
		_libraryForLookupId = GetStringValue( row, tbl.ListColumn );
        _libraryForLookupId = GetStringValue(row, tbl.ListColumn);
        // "self" is matched case-insensitively and replaced with this library's id.
        if (string.Compare(_libraryForLookupId,"self",true) == 0)
            _libraryForLookupId = library.getId();
        // When the target list UUID matches this library's, the library is reused, which makes
        // isSelf true without a site lookup.
        if (CultureUtils.EqualsIgnoreCase(_library.getListUUID(), _libraryForLookupId))
		    _libraryForLookup = _library;
		_multValues = GetBooleanValue( row, tbl.MultColumn, false );
        // Must run after _lookupField is read, since it registers that field as a dependent field.
        InitLookupDependentField();
		_fieldRef = GetStringValue(row, tbl.FieldRefColumn);
	}

    public bool isSelf()
    {
        return _library == _libraryForLookup;
    }

    /// <summary>
    /// Example: list "L1" with join field "J" gives "L1-J". With no join field and field ref "F7"
    /// it gives "L1-F7". With an empty field ref, or exactly "ID", it gives "L1-" followed by
    /// getID().
    /// </summary>
    public string getLookupCountKey()
    {
        return _libraryForLookupId + "-" +
               (CultureUtils.NotEmpty(_lookupJoinField)
                     ? _lookupJoinField
                     : (CultureUtils.NotEmpty(_fieldRef) && _fieldRef != FILE_ID ? _fieldRef : getID()));
    }

    private void InitLookupDependentField()
    {
        if (_dependentFieldsNames == null)
            _dependentFieldsNames = new List<string>(1);
        _dependentFieldsNames.Add(_lookupField);
    }

    public override string getDefaultChoice()
    {
        return string.Empty;
    }

    /// <summary>
    /// A lookup that shows "ComplianceTag" is labelled as a retention label, and getDefaultValue
    /// gives it the None string when no default is set.
    /// </summary>
    public override string getDisplayName()
    {
        return "ComplianceTag" == _lookupField ? Properties.DisplayStrings.RetentionLabel : base.getDisplayName();
    }

    public override object getDefaultValue()
    {
        object defaultValue = base.getDefaultValue();
        return defaultValue ?? ("ComplianceTag" == _lookupField ? Properties.DisplayStrings.None : null);
    }

	/// <summary>
	/// Example: [{lookupId:3, lookupValue:"A"}, {lookupId:7, lookupValue:"B"}] gives "3;#A;#7;#B".
	/// Input that is not an object array yields null, and each element is cast to a string-keyed
	/// dictionary.
	/// </summary>
	internal override object getJsonValue(System.Collections.Generic.IDictionary<string, object> json, object value)
	{
		object[] jsonLookupValues = value as object[];
	    if (jsonLookupValues == null)
	        return null;

        StringBuilder sb = new StringBuilder();
	    foreach (var jsonLookupValue in jsonLookupValues) 
	    {
	        IDictionary<string, object> jl = (IDictionary<string, object>) jsonLookupValue;
	        if (sb.Length > 0) 
                sb.Append(";#");
	        int lookupId = ExtJson.getInt(jl, "lookupId");
	        string lookupValue = ExtJson.getString(jl, "lookupValue");
	        sb.Append(lookupId).Append(";#").Append(lookupValue);
	    }
        return sb.ToString();
	}

    public override object[] getChoices(bool allowNone)
    {
        SPLibrary lookup = getLibraryForLookup() as SPLibrary;
        // When the target is not an SPLibrary, the field is read-only, or the target has no id
        // field, EmptyChoices resets both caches.
        if (lookup == null || isReadOnly())
            return EmptyChoices(allowNone);

        FieldDefinition idField = lookup.getFieldDefinition(GetIdFieldName(), false);
        if (idField == null)
            return EmptyChoices(allowNone);

        List<string> lookUpIds;
        // getInnerValues returns the display values and fills lookUpIds in the same order.
        List<object> values
            = SPLookupValue.getInnerValues(false, _library.getLookupValues(lookup, getFieldForLookup(), null),
                                                   out lookUpIds);
        // A single-value lookup gets the None entry with an empty id at index 0 in both lists,
        // which keeps the indexes aligned.
        if (!_multValues)
        {
            values.Insert(0, GetNoChoice());
            lookUpIds.Insert(0, String.Empty);
        }
        _choicesCache = values.ToArray();
        _choiceDocs.Clear();
        _choiceDocs.AddRange(lookUpIds); 
        // The caches always hold the full list. When allowNone is false on a single-value field,
        // only the returned array drops the None entry. Example: cached [(None), A, B] returns [A,
        // B], so returned index i maps to cached index i+1.
        return allowNone || _multValues
                ? _choicesCache
                : values.GetRange(1, values.Count - 1).ToArray();

    }

    protected virtual string GetIdFieldName()
    {
        return FILE_ID;
    }

    public override bool getFillInChoice()
    {
        return false;
    }

    public override ChoiceFormat getFormat()
    {
        return _multValues ? ChoiceFormat.Checkbox : ChoiceFormat.Dropdown;
    }

    /// <summary>
    /// idx indexes the full cached list, including the None entry at 0 for single-value fields. An
    /// out-of-range idx throws from the ArrayList indexer.
    /// </summary>
    public string GetFileSelected(int idx)
    {
        getChoices(true);
        return (string) _choiceDocs[idx];
    }

    /// <summary>
    /// A linear search with ordinal string equality; returns null when no row id matches.
    /// </summary>
    public object GetChoiceValueByRowID(string id)
    {
        getChoices(true);
        for (int i = 0; i < _choiceDocs.Count; i++)
            if ((string)_choiceDocs[i] == id)
                return _choicesCache[i];
        return null;
    }

    public ContentLibrary getLibraryForLookup()
    {
        if (_libraryForLookup != null)
            return _libraryForLookup;

        _libraryForLookup = _library.getSite().getLibrary(_libraryForLookupId);
        
        return _libraryForLookup;
    }

    public string getFieldForLookup()
    {
        return _lookupField;
    }

    public bool hasNoChoices()
    {
        return _hasEmptyChoices;
    }

    /// <summary>
    /// Returns null while the target library is unknown, because it does not resolve the library
    /// itself. The first definition found is cached.
    /// </summary>
    public FieldDefinition getValuesDefinition()
    {
        if (_valueFieldDefinition == null && _libraryForLookup != null)
            _valueFieldDefinition = _libraryForLookup.getFieldDefinition(_lookupField, false);
        return _valueFieldDefinition;
    }

    public override void resolve()
    {
        if(_libraryForLookup == null)
            getLibraryForLookup();
    }

    public FieldTypeEnum getValuesType()
    {
        // Falls back to SingleString when the shown field's definition cannot be found.
        return getValuesDefinition() != null ? getValuesDefinition().getFieldType() : FieldTypeEnum.SingleString;
    }


    /// <summary>
    /// Leaves one cached entry with an empty id: an empty string for multi-value fields, or (None)
    /// otherwise. The returned array is empty when allwNone is false.
    /// </summary>
    protected object[] EmptyChoices(bool allwNone)
    {
        _choicesCache = new string[] { _multValues ? String.Empty : GetNoChoice() };
        _choiceDocs.Clear();
        _choiceDocs.Add(String.Empty);
        _hasEmptyChoices = true;
        return allwNone ? _choicesCache : new string[0];
    }

    protected static string GetNoChoice()
    {
        return NO_CHOICE;
    }



    public bool isMulti()
    {
        return _multValues;
    }

    public FieldTypeEnum getSingleQueryType()
    {
        return getValuesType();
    }
    public virtual FieldDefinition getAlternateField()
    {
        // An empty field ref, or "ID" in any case, means there is no alternate field.
        if( CultureUtils.NotEmpty(_fieldRef) && ! CultureUtils.EqualsIgnoreCase(_fieldRef,FILE_ID)) {
                return _library.getFieldDefinitionById( _fieldRef );
        }
        return null;
    }

    public string getFieldRef()
    {
        return _fieldRef;
    }



    protected override string getValueType()
    {
        return "Lookup";
    }

    protected override string getValueAsString(object value)
    {
        // The conversion applies only when the shown field is a date-time field. A string that
        // does not parse is passed to the base unchanged.
        if (getValuesDefinition() is DateTimeFieldDefinition)
        {
            if (value is string)
            {
                DateTime serverToLocalConv;
                if (DateTime.TryParse((string)value, out serverToLocalConv))
                    value = serverToLocalConv;
            }

            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;

                // Since we're not entering time on the client,
                // we need to consider UTC differences. There is
                // an implied date-only (no-time) field definition
                // here - date-only fields get converted to UTC 
                // when queried thru SP web services, so use the
                // universal time and send that back to the server.
                // "u" format specifier returns YYYY-MM-DD HH:MM:SSZ
                dt = dt.ToUniversalTime();
                value = dt.ToString("u");
            }
        }
        return base.getValueAsString(value);
    }

    /// <summary>
    /// A single index counts as empty when its cached row id is empty. Example: [0] on a
    /// single-value field points at the None entry. This refreshes the choices through
    /// GetFileSelected.
    /// </summary>
    public override bool IsEmpty(object value)
    {
        int[] nums = value as int[];
        if (null != nums)
        {
            return nums.Length == 0 || (nums.Length == 1 && string.IsNullOrEmpty(GetFileSelected(nums[0])));
        }
        string[] strs = value as string[];
        return strs == null || strs.Length == 0 || base.IsEmpty(strs[0]);
    }
}
}
