/*
 * Declares the site, search, authentication and site-collection settings as static
 * GlobalSitesConfiguration instances, each from Create with an optional bool, long or string
 * default. Some are refined by chained calls such as Cache or TrackUsageOnly, whose results are
 * stored in the fields. UseOpenApplicationPageOnDragDrop is derived from OpenApplicationPage,
 * which must stay declared above it. Listeners attach to the Change event through addHandler and
 * removeHandler.
 */
using com.daltedor.settings;

namespace com.daltedor.configurations
{
    public class GlobalSitesConfiguration : BaseConfigurationElement<GlobalSitesConfiguration>
    {
        public static readonly GlobalSitesConfiguration DefaultApplicationPage = Create("DefaultApplicationPage");
        public static readonly GlobalSitesConfiguration OpenApplicationPage = Create("OpenApplicationPage");
        /// <summary>
        /// Built from OpenApplicationPage via PropCreate; static readonly fields are assigned top
        /// to bottom, so this line must follow that entry.
        /// </summary>
        public static readonly GlobalSitesConfiguration UseOpenApplicationPageOnDragDrop = OpenApplicationPage.PropCreate("UseOnDragDrop");
        public static readonly GlobalSitesConfiguration ShowDocumentsPreview = Create("ShowDocumentsPreview");
        public static readonly GlobalSitesConfiguration AllowCreateLinkToDocument = Create("AllowCreateLinkToDocument", true);
        public static readonly GlobalSitesConfiguration AllowSpecialCharactersInFileFolderNames = Create("AllowSpecialCharactersInFileFolderNames").Cache();
        public static readonly GlobalSitesConfiguration SupportedSSLProtocols = Create("SupportedSSLProtocols");
        public static readonly GlobalSitesConfiguration SiteRegistrationPatterns = Create("SiteRegistrationPatterns").TrackUsageOnly();
        /// <summary>
        /// Chains two modifiers: TrackUsageOnly first, then Cache on whatever it returns.
        /// </summary>
        public static readonly GlobalSitesConfiguration SitesBlockedForRegistration = Create("SitesBlockedForRegistration").TrackUsageOnly().Cache();
        public static readonly GlobalSitesConfiguration AutomaticSiteNameUpdate = Create("AutomaticSiteNameUpdate").Cache();

        public static readonly GlobalSitesConfiguration EnableGlobalSearch = Create("EnableGlobalSearch", true).Cache();
        public static readonly GlobalSitesConfiguration SearchSortListByRank = Create("SearchSortListByRank", true).Cache();
        public static readonly GlobalSitesConfiguration EnableAdvancedSearch = Create("EnableAdvancedSearch", true).Cache();
        public static readonly GlobalSitesConfiguration EnableMetadataSearch = Create("EnableMetadataSearch").Cache();
        public static readonly GlobalSitesConfiguration EnableSecondarySearchResults = Create("EnableSecondarySearchResults", true);

        public static readonly GlobalSitesConfiguration AllowEditWithBrowserAuthentication = Create("AllowEditWithBrowserAuthentication", true).Cache();
        public static readonly GlobalSitesConfiguration UseWindowsCredentialsForBrowserAuthentication = Create("UseWindowsCredentialsForBrowserAuthentication").Cache();

        /// <summary>
        /// The default is given as a long, 1000L, matching the long type used for the other numeric
        /// defaults in these classes.
        /// </summary>
        public static readonly GlobalSitesConfiguration SiteCollectionsQueryLimit = Create("SiteCollectionsQueryLimit", 1000L);
        /// <summary>
        /// The default is a single string, with two template names joined by a comma, not a list.
        /// </summary>
        public static readonly GlobalSitesConfiguration SiteCollectionsIncludedTemplates = Create("SiteCollectionsIncludedTemplates", "STS,GROUP");
        public static readonly GlobalSitesConfiguration SiteCollectionsExcludedTemplates = Create("SiteCollectionsExcludedTemplates", "BLOG");
        public static readonly GlobalSitesConfiguration HideAddSiteCollections = Create("HideAddSiteCollections").Cache();

        public static void addHandler(ISettingChangeListener handler)
        {
            // Subscribes the handler's OnChange method to Change; a null handler fails while the
            // delegate is built.
            Change += handler.OnChange;
        }

        public static void removeHandler(ISettingChangeListener handler)
        {
            Change -= handler.OnChange;
        }
    }
}
