/*
 * Groups string constants under one class, each name tied to a fixed text value. They are const,
 * so their values are copied into any code that uses them, and changing a value takes effect only
 * where that code is recompiled.
 */
using System;

namespace com.daltedor.common
{
	public class SPConstants : global::System.Object
	{
		public const System.String SHARE_POINT_SITES_ACCOUNTS = "SharePointSitesAccounts";

		public const System.String SHARE_POINT_KNOWN_SITES = "SharePointKnownSites";

		public const string HOME_STATE = "HOME_STATE";

		/// <summary>
		/// The name and the value differ here, so search by the value text when tracing where this
		/// key is used.
		/// </summary>
		public const System.String SHARE_POINT_SITES_CREDENTIALS = "SharePointSitesData";

		public const System.String SHARE_POINT_SUB_SITES_HIDDEN = "SharePointSubSitesHidden";

		public const System.String SHARE_POINT_PROVISIONED_SUB_SITES_HIDDEN = "SharePointProvisionedSubSitesHidden";

		public const System.String SHARE_POINT_PROVISIONED_ACCOUNT = "SharePointDominoAccount";

		public const System.String SHARE_POINT_INTEGRATED_SECURITY = "SharePointIntegratedSecurity";

		public const System.String SHARE_POINT_BROWSER_AUTHENTICATION = "SharePointBrowserAuthentication";

		public const System.String SHARE_POINT_PROVISIONED_INTEGRATED_SECURITY = "SharePointProvisionedIntegratedSecurity";

		public const System.String SHARE_POINT_PROVISIONED_DEFAULT_SOCIAL_SERVER = "SharePointProvisionedDefaultSocialServer";

		public const System.String SHARE_POINT_SITE_ACCOUNT = "SharePointSiteAccount";

		public const System.String SHARE_POINT_NOTES_USER = "SharePointNotesUser";

		public const System.String SHARE_POINT_SITE_ACCOUNT_DEFAULT = "sharepoint.default";

		public const System.String SHARE_POINT_SOCIALNETWORKING_SERVER = "SharePointSocialServer";

		public const System.String SHARE_POINT_SOCIALNETWORKING_SERVER_CHECKED = "SharePointSocialServerChecked";

		public const System.String SHARE_POINT_PROVISIONED_USE_OFFICE_WEB_APPS = "SharePointProvisionedUseOWA";

		public const System.String SHARE_POINT_PROVISIONED_BROWSER_AUTHENTICATION = "SharePointProvisionedBrowserAuthentication";

		/// <summary>
		/// The value spells "Sharepoint" with a lower-case p, unlike the others, so code that
		/// matches the text exactly must use this spelling.
		/// </summary>
		public const System.String SHARE_POINT_SITE_VERSION = "SharepointSiteVersion";

		public const System.String HARMONY_SERVER_TYPE = "HarmonyServerType";

		/// <summary>
		/// The class holds no state, so an instance offers nothing beyond the constants.
		/// </summary>
		public SPConstants() : base()
		{
		}
	}
}
