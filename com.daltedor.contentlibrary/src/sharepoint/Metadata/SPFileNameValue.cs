/*
 * A file-name value that exposes only the part of the stored string after the first Separator. It
 * keeps the name as loaded so setValue can tell the item whether the name changed.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;
namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
internal class SPFileNameValue : SPStringValue, FileValue
{
    private readonly string _originalName;

    public SPFileNameValue(FieldDefinition definition, VFMetadataItem impl) : base(definition, impl)
    {
        // Captured through the sealed getValue, so the stored original is already stripped of any
        // prefix.
        _originalName = getValue();
    }

    public override object getNodeValue()
    {
        return getValue();
    }

    public sealed override string getValue()
    {
        return getName(base.getValue());
    }
    /// <summary>
    /// Example: "prefix" + Separator + "a.txt" gives "a.txt". A string without Separator is
    /// returned whole, and null gives null.
    /// </summary>
    public static string getName(string val)
    {
        if (val == null)
            return null;

        int sep = val.IndexOf(Separator);
        return sep < 0
            ? val
            : val.Substring(val.IndexOf(Separator) + Separator.Length);
    }
    
    public override void setValue(string val)
    {
        // The third argument is true only when the new name differs, by ordinal comparison, from
        // the name captured at construction.
        _impl.setItemName(_name, val, val != _originalName);
    }

    public string getExtension()
    {
        return com.daltedor.utils.Utils.GetExtension(getValue()) ?? String.Empty;
    }
}
}
