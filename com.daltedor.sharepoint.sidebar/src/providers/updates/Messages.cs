/*
 * Holds a set of localizable strings as public static fields that are filled once from a message
 * bundle when the class is first used. The static constructor passes the bundle name and this
 * class's Java class object to the Eclipse NLS loader. The loader assigns each field the bundle
 * value whose key equals the field's name. Callers then just read the fields.
 */
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.providers.updates
{
    public class Messages : NLS
    {
        /// <summary>
        /// Base name of the bundle resource that NLS resolves on the class path, so it must match
        /// where the properties resource actually lives.
        /// </summary>
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.providers.updates.messages";
        /// <summary>
        /// Each field's name is its lookup key in the bundle, so renaming a field without renaming
        /// its key in the bundle breaks the assignment for that field.
        /// </summary>
        public static string ActivitiesRepository_CreateColleaguesStatusTable;
        public static string ActivitiesRepository_CreateDocumentsActivitiesTable;
        public static string ActivitiesRepository_AddActivity;
        public static string ActivitiesRepository_AddColleagueStatus;
        public static string ActivitiesRepository_getActivitiesByEmail;
        public static string ActivitiesRepository_getActivitiesByAccountName;
        public static string ActivitiesRepository_getActivitiesInPath;
        public static string ActivitiesRepository_DeleteOldActivities;
        public static string ActivitiesRepository_DeleteToken;
        public static string ActivitiesRepository_CreateTokensTable;
        public static string ActivitiesRepository_GetAllColleaguesStatus;
        public static string ActivitiesRepository_GetTokenForFavorite;
        public static string ActivitiesRepository_GetUserForFavorite;
        public static string ActivitiesRepository_RemoveColleagueStatus;
        public static string ActivitiesRepository_SaveTokenForFavorite;
        public static string ActivitiesRepository_SelectSuggested;
        public static string NewsFeedRepository_CreateFeedsTable;
        public static string NewsFeedRepository_CreateNewsItemTable;
        public static string NewsFeedRepository_InsertFeed;
        public static string NewsFeedRepository_NewsItem;
        public static string NewsFeedRepository_SelectItems;
        public static string NewsFeedRepository_DeleteNewsItems;
        public static string NewsFeedRepository_DeleteFeeds;

        /// <summary>
        /// Runs before the first field read, so the fields are populated before any caller sees
        /// them. The IKVM helper turns the .NET type into the java.lang.Class that NLS reflects
        /// over to find the fields.
        /// </summary>
        static Messages()
        {
            NLS.initializeMessages(Messages.BUNDLE_NAME, ikvm.runtime.Util.getClassFromTypeHandle(typeof(Messages).TypeHandle));
        }

        /// <summary>
        /// Private so that no instances are made, since the class only holds static values.
        /// </summary>
        private Messages()
        {
        }
    }
}
