/*
 * Holds localized UI strings in static fields that Eclipse NLS fills from a message bundle when
 * the class is first initialized.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar
{
    using org.eclipse.osgi.util;

    public class Messages : NLS
    {
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.social.profile.sidebar.messages";
        /// <summary>
        /// NLS assigns each field the bundle value whose key matches its name, so renaming a field
        /// needs the same key renamed.
        /// </summary>
        public static string PeopleSelectionUI_FindingPeople;
        public static string PeopleSelectionUI_Minimize;
        public static string PeopleSelectionUI_NoPeopleFound;
        public static string PeopleSelectionUI_ShowSummary;
        public static string TopicsIntegratedBC_NoSubjectTitle;
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void ClassInit()
        {
        }
        static Messages()
        {
            org.eclipse.osgi.util.NLS.__n3f1040d18b54b1c2cd1e4b5e();
            // Runs in the static constructor so the fields are filled before any of them is read.
            org.eclipse.osgi.util.NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<Messages>.Value);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Messages()
        {
        }
    }
}
