/*
 * Turns the stored all-day flag into a localized yes or no display string, and relies on the
 * boolean base class for everything else.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.utils;
using com.daltedor.contentlibrary.Properties;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPAllDayEventValue : SPBooleanValue
    {
        private static readonly String c_yes = DisplayStrings.Yes;
        private static readonly String c_no = DisplayStrings.No;

        private const string c_true = "True";

        public SPAllDayEventValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }
        public override object[] getValue()
        {
            // Only the exact raw text "True" maps to yes. The comparison is case-sensitive, so any
            // other text, including "true", yields no.
            return new string[] { getNodeValue().ToString() == c_true ? c_yes : c_no };
        }
        
    }
}
