/*
 * Site configuration keys, each config.site. plus a suffix that does not always repeat the
 * constant name. For example, SupportsLinksSharing maps to config.site.LinksSharingSupported, and
 * SupportsOpenInWeb and SupportsCalendarLibraries follow the same pattern.
 * VerifyRecipientsAccessKey, AuthenticationFailsHandlerKey and ShowLibrarySyncKey drop the Key
 * ending.
 */
namespace com.daltedor.contentlibrary
{
    public class SiteConnectionProperties
    {
        public const string Prefix = "config.site.";
        public const string SecurityTrimming = Prefix + "SecurityTrimming";
        public const string ExcludeLibraryByNameFilter = Prefix + "ExcludeLibraryByNameFilter";
        public const string LCItemsLimit = Prefix + "LCItemsLimit";
        public const string SupportsMySite = Prefix + "SupportsMySite";
        public const string SupportsSyncMyLinks = Prefix + "SupportsSyncMyLinks";
        public const string SupportsLinksSharing = Prefix + "LinksSharingSupported";
        public const string SupportsOpenInWeb = Prefix + "OpenInWebSupported";
        public const string SupportsCalendarLibraries = Prefix + "CalendarLibrariesSupported";
        public const string SupportsDynamicMetadataFields = Prefix + "SupportsDynamicMetadataFields";
        public const string VerifyRecipientsAccessKey = Prefix + "VerifyRecipientsAccess";
        public const string AuthenticationFailsHandlerKey = Prefix + "AuthenticationFailsHandler";
	    public const string ShowLibrarySyncKey = Prefix + "ShowLibrarySync";
    }
}
