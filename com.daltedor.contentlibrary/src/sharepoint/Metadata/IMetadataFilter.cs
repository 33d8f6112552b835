using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
    /// <summary>
    /// the interface defines the filter for metadata
    /// </summary>
    /// <remarks></remarks>
    internal interface IMetadataFilter {
        /// <summary>
        /// Decides whether a field of the library is included; called for each field definition.
        /// </summary>
        bool ShouldIncludeField(VFContentLibrary library, metadata.FieldDefinition fieldDef);
    }
}
