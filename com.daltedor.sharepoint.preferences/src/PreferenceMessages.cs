/*
 * Localized UI text for the preference pages, loaded once through the Eclipse NLS mechanism. When
 * the class is first used, its static constructor asks NLS to read the properties bundle named by
 * BUNDLE_NAME. NLS then copies each entry into the public static string field whose name equals
 * the key. Callers read the fields directly, and the private constructor keeps the class from
 * being instantiated.
 */
using IKVM.Attributes;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.preferences
{
	public class PreferenceMessages : NLS
	{
		[LineNumberTable(new byte[] { 159, 139, 71, 242, 56 })]
		static PreferenceMessages()
		{
			// Runs once, before any field is read. NLS binds the fields by reflection, so a field
			// renamed without renaming its key loses its text. NLS fills a field that has no key
			// with a missing-message placeholder rather than leaving it null.
			NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<PreferenceMessages>.Value);
		}

		[LineNumberTable(8)]
		private PreferenceMessages()
		{
		}

		/// <summary>
		/// Dotted base name that NLS turns into a properties-file path inside the bundle, trying
		/// locale-specific variants before the plain file.
		/// </summary>
		private const string BUNDLE_NAME = "com.daltedor.sharepoint.preferences.preferences";

		/// <summary>
		/// License page labels, where each field name must match a key in the properties bundle
		/// exactly.
		/// </summary>
		public static string LicensePageAllFiles;

		public static string LicensePageLicenseFiles;

		public static string LicensePageOpen;

		public static string MainPageShowFollowedSites;

		public static string MainPageShowOffice365Teams;

		public static string MainPageShowPeopleInfoPane;

		public static string MainPageSites;

		public static string MainPageSocialAddMySite;

		public static string MainPageSocialAddSkyDrive;

		public static string MainPageSocialNetworking;

		public static string MainPageTitle;

		public static string MainPageUrl;

		public static string MainPageAddSite;

		public static string MainPageEditSite;

		public static string MainPageRemoveSite;

		public static string MainPageRemoveSiteTitle;

		public static string MainPageRemoveSiteConfirm;

		public static string MainPageApplicationSettings;

		public static string MainPageRunOnStartup;

		public static string MainPageStartTile;

		public static string MainPageDndSettings;

		public static string MainPageDndFilesInsteadLinks;

		public static string MainPageDndFilesInsteadLinksOutlook;

		public static string MainPageMsgCfgConnector;

		public static string MainPageInsufficientRights;

		public static string MainPageInsufficientRightsText;

		public static string MainPageSubsitesHidden;

		public static string MainPageSubsitesShown;

		public static string MainPageChooseSocialNetworkingServer;

		public static string MainPageColumnsButton;

		public static string MainPageViews;

		public static string MainPageViewsAlwaysShow;

		public static string MainPageViewsUseDefault;

		public static string ViewsAdvancedSettingsButton;

		public static string ViewsAdvancedSettingsText;

		public static string LicensePageRegisterGroup;

		public static string LicensePageBtnBrowse;

		public static string LicensePageBrowseInstruct;

		public static string LicensePageNotLicensed;

		public static string LicensePageLicensed;

		public static string LicensePageDemoExpire;

		public static string LicensePageSalesInfo;

		public static string LicensePageConfirmDlgTitle;

		public static string LicensePageConfirmDlgLicenseOK;

		public static string LicensePageConfirmDlgLicenseBad;

		public static string LicensePageConfirmRestart;

		/// <summary>
		/// Some names with the SharePointPreferencePage prefix use an underscore and others do not,
		/// but each field name must still match its key character for character.
		/// </summary>
		public static string SharePointPreferencePage_RestartRequired;

		public static string SharePointPreferencePage_PleaseRestartToGetChanges;

		public static string SharePointPreferencePage_HideSubsitesWithLimitedOrNoAccess;

		public static string SharePointPreferencePage_OnlyDirectMessages;

		public static string SharePointPreferencePage_Yammer;

		public static string SharePointPreferencePage_YammerTrustedMsg;

		public static string SharePointPreferencePage_YammerDotNetFrameworkNotInstalled;

		public static string SharePointPreferencePage_Collage;

		public static string SharePointPreferencePage_ShareLocations;

		public static string SharePointPreferencePageMinute;

		public static string SharePointPreferencePageRefreshUpdatesEvery;

		public static string SharePointPreferencePageUpload;

		public static string SharePointPreferencePageUploadTitle;

		/// <summary>
		/// Last mapped key. Adding a message means adding both a field here and an identically
		/// named key in the properties bundle.
		/// </summary>
		public static string SharePointPreferencePageUploadButton;
	}
}
