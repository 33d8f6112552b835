using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    /// <summary>
    /// Represents a value in a string field in the SharePoint implementation
    /// </summary>
    internal class SPMultiLineStringValue : SPStringValue, MultiLineStringValue
    {
        #region Construction

        /// <summary>
        /// Behaves exactly like a single-line string value and differs only by implementing
        /// MultiLineStringValue.
        /// </summary>
        public SPMultiLineStringValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        #endregion
    }
}
