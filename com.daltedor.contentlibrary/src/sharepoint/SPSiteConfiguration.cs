/*
 * Declares the SharePoint site settings as shared static configuration elements built on
 * BaseConfigurationElement. Top-level settings come from Create with a name and an optional second
 * value. PropCreate hangs a named sub-setting off an existing element, such as Retries and Delay
 * under SaveConflictHandling, and some elements are chained through Cache. Other code reads these
 * shared instances; for example, TermSetsSharingScope.fromSettings calls getValue on the
 * TermSetsSharingScope element.
 */
using com.daltedor.configurations;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Class represents SPSite configuration
    /// </summary>
    class SPSiteConfiguration : BaseConfigurationElement<SPSiteConfiguration>
    {
        public SPSiteConfiguration()
        {
        }

        public static SPSiteConfiguration CreateFolderUse2010Rest = Create("CreateFolderUse2010Rest", true);
        public static SPSiteConfiguration SitesBlockedForRegistration = Create("SitesBlockedForRegistration");
        /// <summary>
        /// PropCreate calls depend on textual order. Static fields initialize top to bottom, so a
        /// parent field must be declared above its sub-settings, or it is still null when
        /// PropCreate is called on it.
        /// </summary>
        public static SPSiteConfiguration PathCollectionsWildcardInclusion = SitesBlockedForRegistration.PropCreate("PathCollectionsWildcardInclusion");
        public static SPSiteConfiguration FollowHttpRedirect = Create("FollowHttpRedirect").Cache();
        /// <summary>
        /// The setting name contains a dot, "UseHttpProtocol1.0", while the field uses an
        /// underscore, because a dot cannot appear in a C# identifier.
        /// </summary>
        public static SPSiteConfiguration UseHttpProtocol1_0 = Create("UseHttpProtocol1.0").Cache();

        public static SPSiteConfiguration UseFullUrlForPathQuery = Create("UseFullUrlForPathQuery").Cache();
        public static SPSiteConfiguration UseStrictShareAPI = Create("UseStrictShareAPI");
        public static SPSiteConfiguration IncludeMandatoryColumns = Create("IncludeMandatoryColumns").Cache();
        public static SPSiteConfiguration SaveConflictHandling = Create("SaveConflictHandling");
        /// <summary>
        /// Sub-settings of SaveConflictHandling, created with the numbers 5 and 100 as their second
        /// argument; they rely on SaveConflictHandling being declared above them.
        /// </summary>
        public static SPSiteConfiguration SaveConflictRetries = SaveConflictHandling.PropCreate("Retries", 5);
        public static SPSiteConfiguration SaveConflictDelay = SaveConflictHandling.PropCreate("Delay", 100);
        public static SPSiteConfiguration PreferSearchPrincipals = Create("PreferSearchPrincipals");

        public static SPSiteConfiguration GetContentTypes = Create("GetContentTypes");

        public static SPSiteConfiguration GetContentTypesMaxThreads = GetContentTypes.PropCreate("MaxThreads", 12);
        public static SPSiteConfiguration GetContentTypesAvgCallsPerThread = GetContentTypes.PropCreate("AvgCallsPerThread", 9);
        public static SPSiteConfiguration GetContentTypesEveryRefresh = GetContentTypes.PropCreate("EveryRefresh");
        public static SPSiteConfiguration DisableVirtualRMSSupport = Create("DisableVirtualRMSSupport").Cache();
        public static SPSiteConfiguration MaxGetMoreChangesCalls = Create("MaxGetMoreChangesCalls", 1000).Cache();

        public static SPSiteConfiguration SupportAbsoluteRowLimit = Create("SupportAbsoluteRowLimit", true).Cache();

        /// <summary>
        /// Use flat view for DetailsLibraryItem.GetItemCheckedOutByMe.
        /// </summary>
        public static SPSiteConfiguration UseFlatMyCheckedOutView = Create("UseFlatMyCheckedOutView").Cache();

        public static SPSiteConfiguration DefaultCreateViewPageSize = Create("DefaultCreateViewPageSize", 30).Cache();

        public static SPSiteConfiguration UseTextInTermFilters = Create("UseTextInTermFilters").Cache();
        public static SPSiteConfiguration TermSetsSharingScope = Create("TermSetsSharingScope").Cache();

        public static SPSiteConfiguration QuerySiteForWOPIFrame = Create("QuerySiteForWOPIFrame", false).Cache();
    }
}
