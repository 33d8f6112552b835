/*
 * Static helpers for the sidebar's SharePoint site configurations. They normalize SharePoint URLs,
 * resolve and connect configurations, work out each site's social networking server, and register
 * credentials with every content-site cookie handler. They also gate the provisioning edit dialog
 * so only one runs at a time. Most lookups pass straight to the configuration provider from
 * ExtensionsHelper or to overloads with fixed defaults. initSiteConfigurations runs its setup only
 * once: it fills the blocked-site list and the registration pattern matcher, then sets
 * _isSitesListInitialized so later calls return early.
 */
namespace com.daltedor.sharepoint.sidebar
{
	public partial class SiteHelper : java.lang.Object
	{
		private static java.util.logging.Logger Log;
		
		private static com.daltedor.usagelogs.MixpanelLogger MLog;
		
		private static java.util.regex.Pattern FormsWithAspx;
		
		private static java.util.regex.Pattern RemoveMinimalDownloadStrategyNoQuery;
		
		private static java.util.regex.Pattern RemoveMinimalDownloadStrategy;
		
		/// <summary>
		/// Becomes true only at the end of initSiteConfigurations, even if building the
		/// blocked-site list or patterns threw. Later calls see it under Lock and skip the whole
		/// setup.
		/// </summary>
		private static volatile bool _isSitesListInitialized;
		
		/// <summary>
		/// Set through compareAndSet before the provisioning edit dialog opens and cleared in a
		/// finally block. A second caller that arrives during the dialog gets its configuration
		/// back untouched.
		/// </summary>
		private static java.util.concurrent.atomic.AtomicBoolean _alreadyEditingProvisioning;
		
		/// <summary>
		/// Guards each read and write of _isSitesListInitialized inside initSiteConfigurations.
		/// </summary>
		private static object Lock;
		
		/// <summary>
		/// Replaced as a whole array by initSitesBlockedForRegistration, with one checker per
		/// semicolon-separated entry of the SitesBlockedForRegistration setting.
		/// </summary>
		private static SiteHelper.BlockedSiteChecker[] _blockedSites;
		
		/// <summary>
		/// Assigned during initSiteConfigurations; if building the matcher throws, the exception is
		/// only logged and this field keeps its earlier value.
		/// </summary>
		private static SiteHelper.ISitePatternMatcher _siteRegistrationPatterns;
		
		public const int MAX_PROXY_RETRIES = 3;
		
		public const System.String MY_SITE_TITLE = "My Site";
		
		public const System.String DEFAULT_PAGE = "default.aspx";
		
		public const System.String LAYOUTS_DIR = "/_layouts/";
		
		public const System.String WINDOWS_AUTH = "windows";
		
		public const System.String CUSTOM_AUTH = "custom";
		
		public const System.String BROWSER_AUTH = "browser";
		
		public const System.String spOnlineGermanDomain = ".sharepoint.de";
		
		public const System.String DocumentIdAspx = "/DocIdRedir.aspx";
		
		public const System.String DocumentViewerAspx = "/Doc.aspx";
		
		private static bool _globalConfigurationRegistered;
		private static volatile com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _lastMySite;
		
		/// <summary>
		/// A null configuration counts as online. Otherwise the answer comes from the server-type
		/// overload.
		/// </summary>
		public static bool isOffline(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			if (config != null && com.daltedor.sharepoint.sidebar.SiteHelper.isOffline(config.getServerType()))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Uses NavigableOnlineSites as the include flag for the provider lookup.
		/// </summary>
		public static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration findSiteConfiguration(System.String siteURL)
		{
			return com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfiguration(siteURL, com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.NavigableOnlineSites);
		}
		
		/// <summary>
		/// Fills the two extra parameters of the full overload with false and null.
		/// </summary>
		public static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration resolveFullUrlConfiguration(System.String fullUrl, bool isSiteUrl)
		{
			return com.daltedor.sharepoint.sidebar.SiteHelper.resolveFullUrlConfiguration(fullUrl, isSiteUrl, false, null);
		}
		
		/// <summary>
		/// Produces the canonical form used to compare and look up SharePoint URLs. It branches on
		/// whether the normalized URL still has a query string.
		/// </summary>
		public static System.String normalizeSPUrl(System.String fullUrl, bool escape, bool escapeSpecialCharacters)
		{
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(fullUrl))
			{
				// Null or empty input gives an empty string, never null.
				return "";
			}
			// Form pages under a "/Forms/" folder are rewritten first. When FormsWithAspx matches,
			// the URL becomes capture group 1 in lower case followed by group 2, and text outside
			// those groups is dropped. With no match, the URL goes on unchanged.
			if (com.daltedor.common.JTextUtil.containsIgnoreCase(fullUrl, "/Forms/"))
			{
				java.util.regex.Pattern formsWithAspx = com.daltedor.sharepoint.sidebar.SiteHelper.FormsWithAspx;
				java.lang.CharSequence input = java.lang.CharSequence.Cast(fullUrl);
				java.util.regex.Matcher matcher = formsWithAspx.matcher(input);
				if (matcher.find())
				{
					fullUrl = new java.lang.StringBuilder().append(com.daltedor.common.JTextUtil.toLower(matcher.group(1))).append(matcher.group(2)).toString();
				}
			}
			System.String url = com.daltedor.common.JFileUtil.normalizeUrl(fullUrl, escape, escapeSpecialCharacters);
			// Without a query, an attachment URL that maps to its list item URL wins. Any other
			// URL only has the minimal download strategy redirection removed, using the no-query
			// pattern.
			if (url.IndexOf('?') == -1)
			{
				System.String itemUrlFromAttachmentUrl = com.daltedor.sharepoint.sidebar.SiteHelper.getItemUrlFromAttachmentUrl(url);
				if (com.daltedor.common.JTextUtil.notEmpty(itemUrlFromAttachmentUrl))
				{
					return itemUrlFromAttachmentUrl;
				}
				return com.daltedor.sharepoint.sidebar.SiteHelper.removeMinimalDownloadStrategyRedirectionNoQuery(url);
			}
			else
			{
				// With a query, the root folder is resolved first. The result is then decoded
				// against the original input, stripped of a trailing "?" and "/", and normalized
				// again with escaping off. Last, the query-aware redirection pattern removes the
				// minimal download strategy part.
				url = com.daltedor.sharepoint.sidebar.SiteHelper.urlResolveRootFolder(url, escapeSpecialCharacters);
				url = com.daltedor.common.JFileUtil.decodeUrl(url, fullUrl);
				url = com.daltedor.common.JFileUtil.removeTrailingQuestion(url);
				url = com.daltedor.common.JFileUtil.removeTrailingSlash(url);
				url = com.daltedor.common.JFileUtil.normalizeUrl(url, false, escapeSpecialCharacters);
				return com.daltedor.sharepoint.sidebar.SiteHelper.removeMinimalDownloadStrategyRedirection(url);
			}
		}
		
		/// <summary>
		/// The siteURL is resolved as a site URL (isSiteUrl true). No folder lookup happens when no
		/// configuration matches, and the method returns null.
		/// </summary>
		public static com.daltedor.sharepoint.view.ViewItem getFolder(System.String siteURL, System.String libraryID, System.String folderPath, com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel cacheRefreshLevel)
		{
			com.daltedor.sharepoint.sidebar.SiteHelper.Log.fine(com.daltedor.common.JTextUtil.format("Site url: {0}\nlibraryID: {1}\nFolderPath: {2}", new object[]
				{
					siteURL,
					libraryID,
					folderPath
				}));
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = com.daltedor.sharepoint.sidebar.SiteHelper.resolveFullUrlConfiguration(siteURL, true);
			if (siteConfiguration == null)
			{
				com.daltedor.sharepoint.sidebar.SiteHelper.Log.fine("config is null");
				return null;
			}
			return com.daltedor.sharepoint.sidebar.SiteHelper.getFolder(siteURL, libraryID, folderPath, siteConfiguration, cacheRefreshLevel);
		}
		
		/// <summary>
		/// Wraps the favorite in SerializableFavorite, writes it with Java object serialization and
		/// returns the bytes as Base64.
		/// </summary>
		public static System.String toBase64(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav)
		{
			java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
			java.io.ObjectOutputStream objectStream = new java.io.ObjectOutputStream(byteArrayOutputStream);
			objectStream.writeObject(new com.daltedor.sharepoint.sidebar.SiteHelper.SerializableFavorite(fav));
			// ObjectOutputStream buffers block data, so the flush is needed before toByteArray;
			// without it the encoded bytes could be cut short.
			objectStream.flush();
			return com.daltedor.utils.Utils.toBase64(byteArrayOutputStream.toByteArray());
		}
		
		/// <summary>
		/// Overload that does not force editing; see the three-argument version.
		/// </summary>
		public static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration editProvisionedSiteIfNeeded(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig, org.eclipse.swt.widgets.Shell shell)
		{
			return com.daltedor.sharepoint.sidebar.SiteHelper.editProvisionedSiteIfNeeded(siteConfig, shell, false);
		}
		
		public static bool isKnownLink(System.String link)
		{
			return com.daltedor.sharepoint.sidebar.SiteHelper.isKnownLink(link, false);
		}
		
		/// <summary>
		/// Returns the same configuration untouched when a provisioning edit is already running,
		/// when the configuration is null, or when isSiteResolved accepts it.
		/// </summary>
		public static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration editProvisionedSiteIfNeeded(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig, org.eclipse.swt.widgets.Shell shell, bool forceEditingIfNeeded)
		{
			if (SiteHelper._alreadyEditingProvisioning.@get() || siteConfig == null || com.daltedor.sharepoint.sidebar.SiteHelper.isSiteResolved(siteConfig, forceEditingIfNeeded))
			{
				return siteConfig;
			}
			// A provisioned "windows" mode switches on integrated security and a "browser" mode
			// switches on browser authentication. Neither case opens a dialog.
			System.String authMode = (System.String)com.daltedor.common.collections.JColl.getSingleElement(com.daltedor.sharepoint.sidebar.SiteHelper.getProvisionedAuthModes());
			if (com.daltedor.sharepoint.sidebar.SiteHelper.WINDOWS_AUTH.Equals(authMode))
			{
				siteConfig.setIntegratedSecurity(true);
				return siteConfig;
			}
			if (com.daltedor.sharepoint.sidebar.SiteHelper.BROWSER_AUTH.Equals(authMode))
			{
				siteConfig.setBrowserAuthentication(true);
				return siteConfig;
			}
			// Claims the flag atomically. If another thread won the race since the check above,
			// this caller returns without opening a second dialog.
			if (!SiteHelper._alreadyEditingProvisioning.compareAndSet(false, true))
			{
				return siteConfig;
			}
			// Turned off before the dialog so the edit itself supplies the credentials.
			siteConfig.setAskForPassword(false);
			try
			{
				// The dialog runs synchronously on the UI thread and its result is returned as the
				// configuration. The finally block clears the flag even if the dialog throws.
				return (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)com.daltedor.common.JUIUtil.syncExec(new com.daltedor.sharepoint.sidebar.SiteHelper.EditSiteRunnable(shell, siteConfig));
			}
			finally
			{
				SiteHelper._alreadyEditingProvisioning.@set(false);
			}
		}
		
		/// <summary>
		/// Hands the same credentials to every registered cookie handler, each tagged with a social
		/// type. isSocial forces SOCIAL. Otherwise, for a site configuration, the social server's
		/// own configuration gets SOCIAL, any OneDrive site gets MYSITE, a site whose base
		/// configuration is the social server gets FOLLOWED, and anything else gets NONE.
		/// Authentication objects that are not site configurations stay NONE.
		/// </summary>
		public static void registerAuthentication(org.eclipse.swt.widgets.Shell parent, System.String siteURL, System.String id, com.daltedor.sharepoint.sidebar.extensions.IAuthentication auth, com.daltedor.contentlibrary.AuthenticationType type, System.String serverType, bool refreshUser, bool isRecursive, bool isSocial)
		{
			com.daltedor.common.ExtLONG parentHandle = (parent != null) ? new com.daltedor.common.ExtLONG(parent.handle) : null;
			com.daltedor.contentlibrary.ContentSiteCookieHandler[] handlers = com.daltedor.contentlibrary.ContentSiteConnection.getCookieHandlers();
			for (int i = 0; i < handlers.Length; i++)
			{
				com.daltedor.contentlibrary.ContentSiteCookieHandler contentSiteCookieHandler = handlers[i];
				// With refreshUser set, each handler hears about the user refresh before the new
				// registration.
				if (refreshUser)
				{
					contentSiteCookieHandler.onUserRefresh(siteURL);
				}
				com.daltedor.contentlibrary.ContentSiteSocialType contentSiteSocialType = isSocial ? com.daltedor.contentlibrary.ContentSiteSocialType.SOCIAL : com.daltedor.contentlibrary.ContentSiteSocialType.NONE;
				if (contentSiteSocialType == com.daltedor.contentlibrary.ContentSiteSocialType.NONE && auth is com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)
				{
					com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)auth;
					com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration baseConfiguration = siteConfiguration.getBaseConfiguration();
					com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration socialServerConfiguration = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration();
					if (!siteConfiguration.Equals(socialServerConfiguration))
					{
						if (siteConfiguration.isAnyOneDriveSite())
						{
							contentSiteSocialType = com.daltedor.contentlibrary.ContentSiteSocialType.MYSITE;
						}
						else if (baseConfiguration != null && baseConfiguration.Equals(socialServerConfiguration))
						{
							contentSiteSocialType = com.daltedor.contentlibrary.ContentSiteSocialType.FOLLOWED;
						}
						else
						{
							contentSiteSocialType = com.daltedor.contentlibrary.ContentSiteSocialType.NONE;
						}
					}
					else
					{
						contentSiteSocialType = com.daltedor.contentlibrary.ContentSiteSocialType.SOCIAL;
					}
				}
				com.daltedor.contentlibrary.SiteNetworkCredential credential = new com.daltedor.contentlibrary.SiteNetworkCredential(auth.getUsername(), auth.getPassword(), "");
				contentSiteCookieHandler.registerAuthentication(parentHandle, siteURL, id, credential, type, contentSiteSocialType, isRecursive, refreshUser);
			}
		}
		
		/// <summary>
		/// Tries detection only when credentials are present and the site has not been checked yet.
		/// fromOnboarding is passed on as the "always" argument. Exceptions are logged, and also
		/// sent to the usage logger during onboarding. Returns false whenever nothing was resolved.
		/// </summary>
		public static bool updateSocialServer(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, bool fromOnboarding)
		{
			try
			{
				if (com.daltedor.sharepoint.sidebar.SiteHelper.hasCredentials(config) && !config.isCheckedForSocialServer())
				{
					return com.daltedor.sharepoint.sidebar.SiteHelper.updateSocialServer(config, com.daltedor.sharepoint.sidebar.SiteHelper.connect(config), fromOnboarding);
				}
			}
			catch (System.Exception ex)
			{
				com.daltedor.sharepoint.sidebar.SiteHelper.Log.log(java.util.logging.Level.SEVERE, com.daltedor.common.JTextUtil.format("SiteHelper.updateSocialServer failed for '{0}'.", new object[]
					{
						config.getSiteUrl()
					}), ex);
				if (fromOnboarding)
				{
					com.daltedor.common.LogUtils.logError(com.daltedor.sharepoint.sidebar.SiteHelper.MLog, config.getSiteUrl(), ex, "Connecting to site failed.", new object[0]);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Include flag 1 selects which configurations the provider returns.
		/// </summary>
		public static java.util.List getSitesConfigurationList()
		{
			return com.daltedor.sharepoint.sidebar.SiteHelper.getSitesConfigurationList(1);
		}
		
		public static bool siteExists(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			return com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().siteExists(config);
		}
		
		/// <summary>
		/// The outer lock on the SiteHelper class object makes concurrent callers wait until the
		/// first has finished. The flag is set last, so a caller that gets in after setup always
		/// sees finished state.
		/// </summary>
		public static void initSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider provider, org.eclipse.core.runtime.IProgressMonitor monitor)
		{
			java.lang.Class class_ = ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.SiteHelper>.Value;
			lock (class_)
			{
				lock (SiteHelper.Lock)
				{
					if (SiteHelper._isSitesListInitialized)
					{
						return;
					}
				}
				((com.daltedor.sharepoint.sidebar.extensions.RegisteredSitesListener)com.daltedor.sharepoint.sidebar.extensions.RegisteredSitesTracker.addRegisteredSitesListener(new com.daltedor.sharepoint.sidebar.SiteHelper.SitesChangeListener(provider)).getListener()).onSitesChnage(true);
				com.daltedor.contentlibrary.ContentSiteConnectionContext context = com.daltedor.contentlibrary.ContentSiteConnection.getContext();
				// The connection context takes the branding's short product name before any
				// blocked-site or pattern setup.
				context.setProductName(com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getShortProductName());
				try
				{
					com.daltedor.sharepoint.sidebar.SiteHelper.initSitesBlockedForRegistration();
					// A failure here or in the blocked-site setup is logged at SEVERE. Setup still
					// ends with the initialized flag set, so it is not retried.
					SiteHelper._siteRegistrationPatterns = new com.daltedor.sharepoint.sidebar.SiteHelper.SiteMultiPatternMatcher(com.daltedor.configurations.GlobalSitesConfiguration.SiteRegistrationPatterns, false).test();
				}
				catch (System.Exception ex)
				{
					com.daltedor.sharepoint.sidebar.SiteHelper.Log.log(java.util.logging.Level.SEVERE, "Failed creating site registration whitelist/blacklist.", ex);
				}
				lock (SiteHelper.Lock)
				{
					SiteHelper._isSitesListInitialized = true;
				}
			}
		}
		
		public static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration findSiteConfiguration(System.String siteURL, int includeFlag)
		{
			return com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().findSiteConfiguration(siteURL, includeFlag);
		}
		
		/// <summary>
		/// Decided by ConfigurationProvider from the list returned with include flag 1.
		/// </summary>
		public static bool canAddSite()
		{
			return com.daltedor.sharepoint.sidebar.extensions.ConfigurationProvider.canAddSite(com.daltedor.sharepoint.sidebar.SiteHelper.getSitesConfigurationList());
		}
		
		/// <summary>
		/// True only for custom authentication with an empty password. The username is not checked,
		/// and any other mode returns false.
		/// </summary>
		public static bool credentialsMissed(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration site)
		{
			if (site != null && site.isCustomAuthentication() && com.daltedor.common.JTextUtil.IsNullOrEmpty(site.getPassword()))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Does nothing when no authority can be taken from the site URL. Otherwise the host is
		/// unblocked and the configuration is set to ask for a password again.
		/// </summary>
		public static void unblockHost(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConf)
		{
			System.String authority = com.daltedor.common.JWebUtil.getAuthority(siteConf.getSiteUrl());
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(authority))
			{
				return;
			}
			com.daltedor.utils.BaseConnection.unblockHost(authority);
			siteConf.setAskForPassword(true);
		}
		
		/// <summary>
		/// Passes true as the third argument of the full overload.
		/// </summary>
		public static com.daltedor.contentlibrary.ContentNode createContentNodeFromUrl(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, System.String fullUrl)
		{
			return com.daltedor.sharepoint.sidebar.SiteHelper.createContentNodeFromUrl(config, fullUrl, true);
		}
		
		public static com.daltedor.contentlibrary.ContentSiteFactory getFactory(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			return com.daltedor.contentlibrary.ContentSiteConnection.getFactory(config.getServerType());
		}
		
		/// <summary>
		/// Obtains the site through UserProfileHelper.getSiteForConfig at the given cache refresh
		/// level, with true as its last argument.
		/// </summary>
		public static com.daltedor.contentlibrary.ContentSite connect(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel refreshLevel)
		{
			return com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSiteForConfig(config, refreshLevel, true);
		}
		
		internal static void accessUpdateSocialServers(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider provider, java.util.List list)
		{
			com.daltedor.sharepoint.sidebar.SiteHelper.updateSocialServers(provider, list);
		}
		
		/// <summary>
		/// Splits the setting on ";" and trims each part, making one checker per value. For
		/// example, "a;b" gives two checkers.
		/// </summary>
		private static void initSitesBlockedForRegistration()
		{
			java.util.ArrayList list = new java.util.ArrayList();
			System.String[] values = com.daltedor.common.JTextUtil.splitAndTrim(com.daltedor.configurations.GlobalSitesConfiguration.SitesBlockedForRegistration.getValue(), ";");
			for (int i = 0; i < values.Length; i++)
			{
				System.String value = values[i];
				list.add(new com.daltedor.sharepoint.sidebar.SiteHelper.BlockedSiteChecker(value));
			}
			SiteHelper._blockedSites = (com.daltedor.sharepoint.sidebar.SiteHelper.BlockedSiteChecker[])list.toArray(new com.daltedor.sharepoint.sidebar.SiteHelper.BlockedSiteChecker[list.size()]);
		}
		
		/// <summary>
		/// A null or empty checker array never blocks. Otherwise the root site collection URL and
		/// the path-based flag are read once, and the first checker whose shouldBlock returns true
		/// ends the loop with true.
		/// </summary>
		public static bool isSiteRegistrationBlocked(com.daltedor.contentlibrary.ContentSite site, com.daltedor.sharepoint.sidebar.SiteHelper.BlockedSiteChecker[] blockedSites)
		{
			if (com.daltedor.common.collections.JColl.isNullOrEmpty((System.Object[])blockedSites))
			{
				return false;
			}
			System.String rootSite = site.getString("site.RootSiteCollectionUrl");
			bool pathBased = site.isTrue("site.IsPathBasedSiteCollection");
			for (int i = 0; i < blockedSites.Length; i++)
			{
				com.daltedor.sharepoint.sidebar.SiteHelper.BlockedSiteChecker blockedSiteChecker = blockedSites[i];
				if (blockedSiteChecker.shouldBlock(rootSite, pathBased))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Null gives false. Non-custom authentication always counts as having credentials; custom
		/// authentication needs both a username and a password.
		/// </summary>
		public static bool hasCredentials(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfig)
		{
			if (siteConfig != null)
			{
				if (!siteConfig.isCustomAuthentication() || com.daltedor.common.JTextUtil.notEmpty(siteConfig.getUsername()) && com.daltedor.common.JTextUtil.notEmpty(siteConfig.getPassword()))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Connects at the iui cache refresh level.
		/// </summary>
		public static com.daltedor.contentlibrary.ContentSite connect(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
		{
			return com.daltedor.sharepoint.sidebar.SiteHelper.connect(config, com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.iui);
		}
		
		/// <summary>
		/// Every exit after the null-site check marks the configuration as checked, except when a
		/// social server is already set, which returns true unchanged. With "always", the site's
		/// top-level URL becomes the social server without probing.
		/// </summary>
		public static bool updateSocialServer(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, com.daltedor.contentlibrary.ContentSite site, bool always)
		{
			if (site == null)
			{
				return false;
			}
			if (com.daltedor.sharepoint.sidebar.extensions.ConfigurationProviderBase.hasSocialServer(config.getSocialNetworkingServer()))
			{
				return true;
			}
			if (always)
			{
				config.setSocialNetworkingServer(com.daltedor.common.JWebUtil.getTopLevelSiteURL(site.getUrl()));
				config.setCheckedForSocialServer(true);
				return true;
			}
			com.daltedor.contentlibrary.UserProfileManager userProfileManager;
			com.daltedor.contentlibrary.search.QueryManager queryManager;
			try
			{
				userProfileManager = site.getUserProfileManager();
				queryManager = site.getQueryManager();
				// A missing profile manager, current user or query manager ends detection with
				// false. The warning is logged only when both managers exist but the current user
				// is null.
				if (userProfileManager == null || userProfileManager.getCurrentUser() == null || queryManager == null)
				{
					if (queryManager != null && userProfileManager != null)
					{
						com.daltedor.sharepoint.sidebar.SiteHelper.Log.log(java.util.logging.Level.WARNING, com.daltedor.common.JTextUtil.format("Current user is null for '{0}.", new object[]
							{
								config.getFriendlyName()
							}));
					}
					config.setCheckedForSocialServer(true);
					return false;
				}
			}
			catch (System.Exception ex)
			{
				config.setCheckedForSocialServer(true);
				com.daltedor.sharepoint.sidebar.SiteHelper.Log.log(java.util.logging.Level.WARNING, com.daltedor.common.JTextUtil.format("Failed getting Social Server for {0}", new object[] { site.getUrl() }), ex);
				return false;
			}
			try
			{
				// Without a people-search server override, a people query is run as a probe. The
				// Simple query language is used when PeopleSearchUseAlternate is set, Advanced
				// otherwise. If the probe throws, the catch below returns false and no server is
				// stored.
				if (com.daltedor.common.JTextUtil.IsNullOrEmpty(com.daltedor.configurations.SocialConfiguration.PeopleSearchServerOverride.getValue()))
				{
					com.daltedor.contentlibrary.search.QueryLanguage queryLanguage = com.daltedor.configurations.SocialConfiguration.PeopleSearchUseAlternate.isTrue() ? com.daltedor.contentlibrary.search.QueryLanguage.Simple : com.daltedor.contentlibrary.search.QueryLanguage.Advanced;
					com.daltedor.contentlibrary.search.ContentQuery contentQuery = queryManager.createPeopleQuery(null, queryLanguage);
					contentQuery.addFreeTextElement("somebody@someone.com");
					queryManager.peopleSearch(contentQuery, null);
				}
				// A MySite URL stores null as the social server. Any other site stores its
				// top-level site URL.
				System.String str = null;
				if (!com.daltedor.sharepoint.sidebar.social.UserProfileHelper.isMySiteURL(site.getUrl()))
				{
					str = com.daltedor.common.JWebUtil.getTopLevelSiteURL(site.getUrl());
				}
				config.setSocialNetworkingServer(str);
				config.setCheckedForSocialServer(true);
			}
			catch (System.Exception ex)
			{
				config.setCheckedForSocialServer(true);
				com.daltedor.sharepoint.sidebar.SiteHelper.Log.log(java.util.logging.Level.WARNING, com.daltedor.common.JTextUtil.format("Failed getting Social Server for {0}", new object[] { site.getUrl() }), ex);
				return false;
			}
			return true;
		}
	}
}
