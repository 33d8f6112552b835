/*
 * Holds the localized texts for the mail sidebar's access-verification and link-verification
 * dialogs, loaded through Eclipse NLS. The static constructor passes the bundle base name and this
 * class to NLS.initializeMessages. NLS then fills each public static string field from the
 * properties entry whose key matches the field name. The private constructor keeps the class from
 * being created, so callers read the fields directly.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public class Messages : org.eclipse.osgi.util.NLS
    {
        
        /// <summary>
        /// NLS resolves locale-specific variants of the properties resource from this base name.
        /// </summary>
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.mail.messaging.messages";
        
        /// <summary>
        /// Each text field is assigned by name when the class initializes. Renaming a field
        /// therefore also means renaming its key in the properties file.
        /// </summary>
        public static string VerifyAccessDialogTitle;
        
        public static string VerifyAccessLinksSectionTitle;
        
        public static string VerifyAccessNoWebService;
        
        public static string VerifyAccessRecipients;
        
        public static string VerifyAccessWaitMessage;
        
        public static string VerifyAccessSuccessMessage;
        
        public static string VerifyLinksContinue;
        
        public static string VerifyLinksErrorMessage;
        
        public static string VerifyLinksRecipientsWithoutAccess;
        
        public static string VerifyLocationContinue;
        
        public static string VerifyLocationErrorMessage;
        
        public static string VerifyLocationRecipientsWithoutAccess;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 136, 135, 242, 43})]
        static Messages()
        {
            // The class object is obtained from the type handle so that NLS can find this type's
            // static fields.
            org.eclipse.osgi.util.NLS.initializeMessages("com.daltedor.sharepoint.sidebar.mail.messaging.messages", ikvm.runtime.Util.getClassFromTypeHandle(typeof(com.daltedor.sharepoint.sidebar.mail.messaging.Messages).TypeHandle));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 135, 98, 137})]
        private Messages()
        {
        }
    }
}
