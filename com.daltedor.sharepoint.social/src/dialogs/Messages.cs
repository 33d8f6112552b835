/*
 * Supplies localized dialog strings as public static fields. The static constructor passes the
 * bundle name and this type to NLS.initializeMessages, which fills each field from the bundle
 * entry whose key matches the field's name, so every field is set before any is first read.
 */
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.social.dialogs
{
    public class Messages : NLS
    {
        /// <summary>
        /// Base name NLS uses to find the properties files; renaming a field below also means
        /// renaming its key there, since matching is by name.
        /// </summary>
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.social.dialogs.messages";
        public static string CooleaguesDialogAddToGroup;
        public static string CooleaguesDialogAddToMyTeam;
        public static string CooleaguesDialogAddToMyWorkgroup;
        public static string CooleaguesDialogEcistingGroups;
        public static string CooleaguesDialogEveryone;
        public static string CooleaguesDialogLoadingGroups;
        public static string CooleaguesDialogMyColleagues;
        public static string CooleaguesDialogMyManager;
        public static string CooleaguesDialogMyTeam;
        public static string CooleaguesDialogMyWorkgroup;
        public static string CooleaguesDialogNewGroup;
        public static string CooleaguesDialogOnlyMe;
        public static string CooleaguesDialogShowTo;
        static Messages()
        {
            // initialize resource bundle
            NLS.initializeMessages(BUNDLE_NAME, typeof(Messages));
        }

        /// <summary>
        /// Private, so the class is used only through its static fields.
        /// </summary>
        private Messages()
        {
        }
    }
}
