/*
 * Holds localized strings for the properties UI in Eclipse NLS style. When the static constructor
 * runs, NLS.initializeMessages loads the named bundle and fills each public static string field
 * whose name matches a key. Code must not read the fields before the class is initialized.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
    using global::IKVM.Attributes;
    using global::ikvm.@internal;
    using global::org.eclipse.osgi.util;
    
    
    public class Messages : NLS
    {
        
        /// <summary>
        /// This value matches the literal passed to initializeMessages in the static constructor,
        /// so the two must be changed together.
        /// </summary>
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.properties.messages";
        
        public static string BasePropertyUIItem_0;
        
        public static string StringPropertyUIItem_NotChangeExtension;
        
        public static string DateTimePropertyUIItem_NotValid;
        
        public static string TermSetDialog_Create;
        
        public static string TermSetDialog_EditingFailed;
        
        public static string TermSetDialog_Select;
        
        public static string VersionHistoryControl_RetreivingVersionHistory;
        
        public static string VersionInfoActionsProvider_CopyLinkTooltip;
        
        public static string VersionInfoActionsProvider_DeleteDocument;
        
        public static string VersionInfoActionsProvider_DeleteAllEarlierVersions;
        
        public static string VersionInfoActionsProvider_OpenTooltip;
        
        public static string VersionInfoActionsProvider_RestoreDocument;
        
        public static string VersionInfoCard_Version;
        
        [LineNumberTable(new byte[] {
                159, 137, 167, 242, 46})]
        static Messages() {
            NLS.initializeMessages("com.daltedor.sharepoint.sidebar.properties.messages", ClassLiteral<Messages>.Value);
        }
        
        /// <summary>
        /// The private constructor blocks instantiation, since all access goes through the static
        /// fields.
        /// </summary>
        [LineNumberTable(new byte[] {
                159, 136, 130, 137})]
        private Messages() {
        }
    }
}
