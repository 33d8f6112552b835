/*
 * Maps a yes/no list field between server text values ("True", "False", "1", "0") and the
 * localized Yes/No display strings. The field is a two-entry dropdown with no fill-in.
 * GetChoiceValue turns a server value into a display choice, and GetSPValue turns display or
 * server text back into "True" or "False". getValueAsString writes "1" or "0" under the "Integer"
 * value type.
 */
using System.Data;
using System.Xml;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
internal class SPFieldInfoBoolean : SPFieldInfoChoiceBase
{

    private const string CTrue = "True";
    private const string CFalse = "False";
    private const string COne = "1";
    private const string CZero = "0";

    /// <summary>
    /// Read once when the type is first initialized; these are the only two entries getChoices ever
    /// returns.
    /// </summary>
    private static readonly string CYes = Properties.DisplayStrings.Yes;
    private static readonly string CNo = Properties.DisplayStrings.No;

    public SPFieldInfoBoolean(SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType) : base(tbl, row, library, contentType)
    {
        XmlNode node = SelectNode(tbl, row, "Default");
    }



    /// <summary>
    /// An int array is empty only when it has no entries. A string array is empty when it has no
    /// entries or the base check finds its first element empty. Any other type, including a plain
    /// string, counts as empty because both casts yield null.
    /// </summary>
    public override bool IsEmpty(object value)
    {
        int[] nums = value as int[];
        if (null != nums)
        {
            return nums.Length == 0;
        }
        string[] strs = value as string[];
        return strs == null || strs.Length == 0 || base.IsEmpty(strs[0]);
    }


    /// <summary>
    /// The default is a server value rather than a display string, so a field without a default
    /// yields "False".
    /// </summary>
    public override string getDefaultChoice()
    {
        return (string)getDefaultValue() ?? CFalse;
    }

    public override object[] getChoices(bool allowNone)
    {
        return new string[] { CYes, CNo };
    }

    public override bool getFillInChoice()
    {
        return false;
    }

    /// <summary>
    /// Reads the "&lt;name&gt;.value" entry of the JSON and ignores the value passed in.
    /// </summary>
    internal override object getJsonValue(System.Collections.Generic.IDictionary<string, object> json, object value)
    {
        return ExtJson.getString(json, getName() + ".value", false);
    }

    public override ChoiceFormat getFormat()
    {
        return ChoiceFormat.Dropdown;
    }

    /// <summary>
    /// A null or unrecognized value falls to default and returns null.
    /// </summary>
    public override string GetChoiceValue(string spValue)
    {
        switch (spValue)
        {
            case CTrue:
            case COne:
                return CYes;
            case CFalse:
            case CZero:
                return CNo;
            default:
                return null;
        }
    }

    /// <summary>
    /// Example: "Yes" or "True" gives "True"; "No" or "1" gives "False"; an empty value gives null.
    /// </summary>
    public string GetSPValue(string value)
    {
        if (CultureUtils.NotEmpty(value))
        {
            return value == CYes || value == CTrue ? CTrue : CFalse;
        }
        return null;
    }



    protected override string getValueType()
    {
        return "Integer";
    }

    /// <summary>
    /// Only an object equal to the Yes display string writes "1"; anything else, including "True"
    /// or null, writes "0".
    /// </summary>
    protected override string getValueAsString(object value)
    {
        return CYes.Equals(value)
            ? COne
            : CZero;
    }
}
}
