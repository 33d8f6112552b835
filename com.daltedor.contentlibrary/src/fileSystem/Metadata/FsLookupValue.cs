using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using VFMetadataItem = com.daltedor.contentlibrary.sharepoint.Metadata.VFMetadataItem;
using com.daltedor.contentlibrary.syncOffline.storage;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.fileSystem.Metadata
{
    class FsLookupValue : SPLookupValue
    {
        public FsLookupValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl) { }

        protected override object[] getValue(bool asString)
        {
            var dbValue = _impl.getValue(SchemaSQLHelper.getQueryColumnName(FieldDefinition));

            // Non-string stored values are passed through unchanged as a single element.
            if (null != dbValue && !(dbValue is string))
                return new object[] { dbValue };

            // Null stays null, so the method returns null when nothing is stored.
            string[] values = (null != dbValue) ? ((string)dbValue).Split(new string[] { Separator }, System.StringSplitOptions.None) : null;

            // "By the book" this probably could be done with an interface implemented by the internal types of multivalue
            // definitions, but comparing the internal multi type against hardcoded field types is easier and has less impact
            if (Coll.notEmpty(values))
            {

                // Converts only when the field's values definition is a date or number type,
                // parsing with invariant culture so stored text reads the same under any user
                // locale.
                if (FieldDefinition.getValuesDefinition() is DateTimeFieldDefinition)
                    return Coll.ConvertAll<string, object>(values, d => CultureUtils.InvParseDate(d));

                if (FieldDefinition.getValuesDefinition() is NumberFieldDefinition)
                    return Coll.ConvertAll<string, object>(values, d => CultureUtils.InvParseDouble(d));
            }

            // Other value types keep their split strings.
            return values;
        }
    }
}
