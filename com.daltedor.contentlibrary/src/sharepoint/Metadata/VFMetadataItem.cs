/*
 * Declares the metadata-item contract that the value classes of this namespace rely on: raw value
 * access, change tracking, and field lookup. BaseVFMetadataItem implements it.
 */
using System;
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    interface VFMetadataItem: MetadataItem, com.daltedor.contentlibrary.sharepoint.VFMetadataItem
    {                
        void setItemName(string itemNameKey, string newName, bool validate);
        bool submit();
        void revert();
        bool isDirty();
        bool isDirty(String key);
        bool hasEmptyRequiredFields();
        void uploadUnsubmittedValuesFrom(MetadataItem src);
        bool invalidForCheckin();


        /// <summary>
        /// this method gets a raw obvaroValue
        /// </summary>        
        object getValue(string fld);

        void setValue(string fld, object value);

        ContentLibrary getLibrary();
        ContentNode getContentNode();        
        ContentType getContentType();
        Field[] getFields();


        /// <summary>
        /// When queryAllContentTypes is true, BaseVFMetadataItem takes the definition from the
        /// whole library instead of narrowing it to the item's content type.
        /// </summary>
        Field getField(string fieldName, bool queryAllContentTypes);
        Field getField(string fieldName);
        FieldValue getFieldValue(string fieldName, bool queryAllContentTypes);
        FieldValue getFieldValue(FieldDefinition field);
        FieldValue getFieldValue(String name);
    }
}
