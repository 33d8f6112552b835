/*
 * Property-name keys that SharePoint libraries add to the base library properties. Some are built
 * from the shared Prefix, and others use fixed schema or settings names.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;
using java.lang;
using java.text;

namespace com.daltedor.contentlibrary
{
    public class SPLibraryProperties : LibraryProperties
    {
        public const string Prefix = "library.sp.";

        public const string ItemCount = "library.schema.ItemCount";
        /// <summary>
        /// Joined at compile time from Prefix and the name, giving library.sp.ItemIcon.
        /// SPContentType.getIcon falls back to this property when a content type has no file
        /// extension.
        /// </summary>
        public const string ItemIcon = Prefix + "ItemIcon";
        public const string CustomTaxonomyPseudoFormat = "library.settings.CustomTaxonomyPseudoFormat";
        public const string CustomTaxonomyPseudoValue = "library.settings.CustomTaxonomyPseudoValue";
        public const string LookupThreshold = "library.settings.LookupThreshold";
        public const string StrictViewFields = "library.settings.StrictViewFields";
        public const string TemplateId = Prefix + "TemplateId";
        public const string SupportAbsoluteRowLimit = "library.settings.SupportAbsoluteRowLimit";
        public const string VirtualRMSFieldName = Prefix + "VirtualRMSFieldName";
    }
}
