/*
 * Stores yes/no fields as their raw SharePoint text and maps between that text and the display
 * choice through the field's boolean definition. The definition must be an SPFieldInfoBoolean, or
 * the FieldDescription cast throws.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPBooleanValue : SPChoiceValue
    {
        public SPBooleanValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        SPFieldInfoBoolean FieldDescription
        {
            get
            {
                return (SPFieldInfoBoolean)getDefinition();
            }
        }


        /// <summary>
        /// Returns the stored string rather than a converted value, which subclasses compare
        /// against literal text.
        /// </summary>
        public override Object getNodeValue()
        {
            string strVal = _impl.getStringValue(_name);
            return strVal;
        }

        public override Object[] getValue()
        {
            string val = _impl.getStringValue(_name);
            // A null or empty stored value yields an empty array instead of a mapped choice.
            if (val.NotEmpty())
                return new string[] { FieldDescription.GetChoiceValue(val) };
            return new string[0];
        }

        public override void setValue(Object[] val)
        {
            // Only the first element is used. It is turned back into the stored SharePoint form
            // before being written.
            String boolValue = FieldDescription.GetSPValue((String)val[0]);
            setNodeValue(boolValue);
        }
    }
}
