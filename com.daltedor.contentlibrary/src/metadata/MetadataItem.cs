using System;

using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.contentlibrary.metadata
{
    /// <summary>
    /// the meta data item inteface contains all the fundamental methods for working with it
    /// </summary>
    /// <remarks></remarks>
    public interface MetadataItem
    {

        /// <summary>
        /// The node this metadata describes, and below the library and content type whose schema
        /// defines its fields.
        /// </summary>
        ContentNode getContentNode();

        ContentLibrary getLibrary();

        String getContentTypeName();

        ContentType getContentType();

        Field[] getFields();

        /**
         * Use getFieldValue to retrieve an object from
         * its name.
         * 
         * @param fieldName
         * @return
         */
        Field getField(String fieldName);

        /// <summary>
        /// With queryAllContentTypes true, the lookup also searches fields of other content types
        /// in the library and not only this item's own.
        /// </summary>
        Field getField(String fieldName, bool queryAllContentTypes);

        /**
         * Get field value by name.<br>
         * Note: the object does not approve for equalled field names.
         * 
         * @param fieldName
         *            Field name.
         * @return Field value with the requested name if found.
         */
        FieldValue getFieldValue(String fieldName);

        /// <summary>
        /// Same lookup rule as getField(fieldName, queryAllContentTypes).
        /// </summary>
        FieldValue getFieldValue(String fieldName, bool queryAllContentTypes);

        /**
         * Get field value by definition.
         * 
         * @param fieldDefinition
         *            Field Definition.
         * @return Field value.
         */
        FieldValue getFieldValue(FieldDefinition fieldDefinition);

        /**
         * Submit the dirty fields.<br>
         * After that the values should not be dirty anymore.
         * 
         * @param fieldName
         * @return
         * @throws ContentLibraryException 
         */
        bool submit();

        /**
         * Revert all unsubmited values.
         */
        void revert();

        /**
         * @return Whether the values were modified.
         */
        bool isDirty();

        /**
         * @return Whether all non-readonly fields were set.
         */
        bool hasEmptyRequiredFields();

        /**
         * Upload documents associated with dirty values of another MetadataItem. Only the values will be update - not
         * commiting any other fileLoad associated with a source.
         *
         * @param src where to get newly submitted values for this item.
         */
        void uploadUnsubmittedValuesFrom(MetadataItem src);

        /**
         * Check whether the current metadata item isn't valid for check-in. It might not be valid if
         * there are more strict rules for check-in - e.g. a required field isn't set even though flag doesn't stipulate this.
         *
         * @return true if check-in operation cannot be performed.
         */
        bool invalidForCheckin();
    }
}
