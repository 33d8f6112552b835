/*
 * Reads a compliance user field whose stored text holds exactly two parts, and exposes only the
 * second part as the user id.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPComplianceUserValue : SPPersonOrGroupValue
    {
        internal SPComplianceUserValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        public override string[] getIds()
        {
            string val = _impl.getStringValue(_name);
            var arrVal = val.Split(new string[] { Separator }, StringSplitOptions.None);
            // A value containing the separator exactly once gives the text after it. No separator,
            // or more than one, gives no ids, so hasValue is false.
            return arrVal == null || arrVal.Length != 2 ? new string[0] : new[] { arrVal[1] };
        }

        public override bool hasValue()
        {
            return this.getIds().Length > 0;
        }
    }
}
