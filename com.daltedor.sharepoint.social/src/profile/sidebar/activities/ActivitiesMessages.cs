/*
 * Localized strings for the activities sidebar. NLS fills these public static fields from the
 * resource bundle named by BUNDLE_NAME when the class is first used.
 */
using ikvm.@internal;
using java.lang;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    public class ActivitiesMessages : NLS
    {
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.social.profile.sidebar.activities.activities";

        public static string NoMatchForFilter;

        public static string NoUpdatesToDisplay;

        public static string YouHaveUnreadUpdates;

        public static string DocumentEnableFilter;

        public static string DocumentDisableFilter;

        public static string DocumentsFilter;

        public static string SocialEnableFilter;

        public static string SocialDisableFilter;

        public static string SocialFilter;

        public static string UpdateDetails;

        public static string UpdateDetailsTooltip;

        /// <summary>
        /// Private so the class is never instantiated; only its static fields are read.
        /// </summary>
        private ActivitiesMessages()
        {
        }

        static ActivitiesMessages()
        {
            // NLS matches each public static field to a bundle key by its name, so renaming a
            // field also needs the matching key renamed.
            NLS.initializeMessages(BUNDLE_NAME, ClassLiteral<ActivitiesMessages>.Value);
        }
    }
}
