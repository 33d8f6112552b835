using System;
using com.daltedor.contentlibrary.metadata;
using System.Web.Services.Protocols;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.contentlibrary.Properties;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
    static class VFMetadataItemExt
    {
         
      
        /// <summary>
        /// Method which gets a formatted string value of the 
        /// given metadata.  Returns non-null. Named apart from the raw getStringValue of
        /// sharepoint.VFMetadataItemExt, which the value classes of this namespace read their own
        /// field with; under that name it took their calls and asked the value for itself again.
        /// </summary>            
        public static string getFormattedStringValue(this VFMetadataItem item, string name) {            
            string result = null;

            // When the item has no library, the lookup is done across all content types.
            FieldValue field = item.getFieldValue(name, item.getLibrary() == null);

            if (field is SPValue) {
                result = ((SPValue)field).getStringValue();

            } else {
                object value = item.getValue(name);
                result = value != null ? value.ToString() : String.Empty;

            }
                                                               

            return result;
        }
    }
}
