/*
 * An approval-status choice field, always shown as a dropdown and written with the "ModStat" value
 * type. It is hidden whenever document approval is disabled, whatever the base settings say.
 */
using System;
using System.Data;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
internal class SPModerateField : SPFieldInfoChoice 
{
    [NonSerialized]
    private VFContentLibrary _lib;

    public SPModerateField(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType) : base(tbl, row, library, contentType)
	{
		_format = ChoiceFormat.Dropdown;
        _lib = library;
    }

    public override bool isHidden()
    {
        return isDocumentApprovalDisabled() || base.isHidden();
    }

    internal override object getJsonValue(System.Collections.Generic.IDictionary<string, object> json, object value)
    {
        // When FromString recognizes the text, its ordinal is sent as a string; otherwise the base
        // choice conversion handles the value.
        ApprovalStatus status = ApprovalStatus.FromString(value as string);
        return status == null ? base.getJsonValue(json, value) : status.ToOrdinal().ToString();
    }

    protected override string getValueType()
    {
        return "ModStat";
    }
}
}
