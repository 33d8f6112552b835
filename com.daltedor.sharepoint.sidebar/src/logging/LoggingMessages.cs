/*
 * Exposes four localized strings as static fields, which NLS fills from the named properties
 * bundle when the class is first used.
 */
namespace com.daltedor.sharepoint.sidebar.logging
{
    public class LoggingMessages : global::org.eclipse.osgi.util.NLS
    {
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.logging.logging";
        public static string UsageLogDeliverer_Subject;
        public static string UsageLogDeliverer_Body;
        public static string ConnectionTestFileName;
        public static string UsageLogFileName;
        
        static LoggingMessages()
        {
            // NLS assigns each public static field the text of the bundle key with the same name.
            org.eclipse.osgi.util.NLS.initializeMessages(BUNDLE_NAME, global::ikvm.@internal.ClassLiteral<LoggingMessages>.Value);
        }
        
        /// <summary>
        /// Private, so no instances are made.
        /// </summary>
        private LoggingMessages()
        {
        }
    }
}
