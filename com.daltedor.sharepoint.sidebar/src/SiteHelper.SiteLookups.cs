using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.util;
using List = java.util.List;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// The rest of SiteHelper: its static state and the lookups the other halves and the sidebar call.
	/// </summary>
	public partial class SiteHelper
	{
		static SiteHelper()
		{
			Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<SiteHelper>.Value.getName());
			MLog = new com.daltedor.usagelogs.MixpanelLogger(typeof(SiteHelper));
			Lock = new object();
			_alreadyEditingProvisioning = new java.util.concurrent.atomic.AtomicBoolean(false);
			// ".../Forms/<page>.aspx<rest>": group 1 is the part before the form page, group 2 the rest.
			FormsWithAspx = java.util.regex.Pattern.compile("^(.*?)/Forms/[^/?#]*\\.aspx(.*)$", java.util.regex.Pattern.CASE_INSENSITIVE);
			// ".../_layouts/15/start.aspx#/<path>": group 1 is the web, group 3 the path it redirects to.
			RemoveMinimalDownloadStrategyNoQuery = java.util.regex.Pattern.compile("^(.*?/)(_layouts/(?:[0-9]+/)?start\\.aspx#/?)([^?]*)$", java.util.regex.Pattern.CASE_INSENSITIVE);
			RemoveMinimalDownloadStrategy = java.util.regex.Pattern.compile("^(.*?/)(_layouts/(?:[0-9]+/)?start\\.aspx#/?)(.*)$", java.util.regex.Pattern.CASE_INSENSITIVE);
		}

		public static string removeMinimalDownloadStrategyRedirection(string url)
		{
			java.util.regex.Matcher m = RemoveMinimalDownloadStrategy.matcher(url);
			return m.matches() ? JTextUtil.format("{0}{1}", m.group(1), m.group(3)) : url;
		}

		public static ViewItem getFolder(string siteURL, string libraryID, string folderPath, ISiteConfiguration config, UserProfileHelper.CacheRefreshLevel cacheRefreshLevel)
		{
			ISiteConfiguration siteConfig = java.lang.String.instancehelper_equalsIgnoreCase(siteURL, config.getSiteUrl()) ? config : SiteConfiguration.createTempConfiguration(config, siteURL);
			ContentSite site = connect(siteConfig, cacheRefreshLevel);
			if (site == null)
			{
				return null;
			}
			if (JTextUtil.IsNullOrEmpty(libraryID))
			{
				return ViewItem.createViewItem(site, config);
			}
			ContentLibrary library = site.getLibrary(libraryID);
			if (library == null)
			{
				return null;
			}
			Folder folder = JTextUtil.IsNullOrEmpty(folderPath) ? library : library.getFolder(folderPath);
			return folder == null ? null : ViewItem.createViewItem(folder, config);
		}

		/// <summary>
		/// A link is known when a registered site holds it, or a site met before (with testAdHocSharing, one that allows ad-hoc sharing there).
		/// </summary>
		public static bool isKnownLink(string link, bool testAdHocSharing)
		{
			if (!JFileUtil.isHttpUrl(link))
			{
				return false;
			}
			return findSiteConfiguration(link) != null || ExtensionsHelper.getConfigurationProvider().isKnownSite(link, testAdHocSharing);
		}

		/// <summary>
		/// A site is resolved once its authentication is known; when editing is forced it must also hold its credentials.
		/// </summary>
		public static bool isSiteResolved(ISiteConfiguration config, bool forceEditingIfNeeded)
		{
			return ((IAuthentication)config).isResolved() && (!forceEditingIfNeeded || hasCredentials(config));
		}

		/// <summary>
		/// The authentication modes (windows, custom, browser) of the provisioned sites.
		/// </summary>
		public static Set getProvisionedAuthModes()
		{
			Set modes = new HashSet();
			for (Iterator it = getSitesConfigurationList().iterator(); it.hasNext();)
			{
				ISiteConfiguration config = (ISiteConfiguration)it.next();
				if (config.isSettingsProvisioned())
				{
					modes.add(config.isIntegratedSecurity() ? WINDOWS_AUTH : (config.isBrowserAuthentication() ? BROWSER_AUTH : CUSTOM_AUTH));
				}
			}
			return modes;
		}

		public static ContentNode createContentNodeFromUrl(ISiteConfiguration config, string fullUrl, bool retryWithParentFolder)
		{
			CreateUrlOptions options = new CreateUrlOptions();
			options.refreshOptions = eRefreshCacheOptions.None;
			options.bRetryWithParentFolder = retryWithParentFolder;
			options.relatedSite = UserProfileHelper.getSiteForConfig(config);
			string url = JFileUtil.normalizeUrl(fullUrl, true);
			OutputNodeInfo info = ContentSiteConnection.createContentNode(config.getServerType(), url, getCredentials(config.getServerType(), config), WebProxySettings.getProxyData(url), options, createConnectionSiteProperties(config, url));
			return info == null ? null : info.node;
		}

		public static IProperties createConnectionSiteProperties(IAuthentication auth, string url)
		{
			PropertyBag bag = new PropertyBag();
			if (auth is ISiteConfiguration)
			{
				bag.addPropertySource(((ISiteConfiguration)auth).getProperties());
			}
			bag.setProperty("site.IsBrowserAuth", java.lang.Boolean.valueOf(auth.isBrowserAuthentication()));
			return bag;
		}

		/// <summary>
		/// Finds the social server of each site not checked yet and saves the sites that got one.
		/// </summary>
		public static void updateSocialServers(IConfigurationProvider provider, List list)
		{
			for (Iterator it = list.iterator(); it.hasNext();)
			{
				ISiteConfiguration config = (ISiteConfiguration)it.next();
				if (!config.isCheckedForSocialServer() && updateSocialServer(config))
				{
					provider.updateSiteConfiguration(config, false);
				}
			}
		}

		/// <summary>
		/// The view id in the url's "View" query parameter, or null.
		/// </summary>
		public static string extractViewId(string fullUrl)
		{
			string view = JTextUtil.IsNullOrEmpty(fullUrl) ? null : UriQueryBuilder.getParamValue(fullUrl, "View");
			return JTextUtil.IsNullOrEmpty(view) ? null : java.net.URLDecoder.decode(view, "UTF-8");
		}

		public static ISiteConfiguration resolveFullUrlConfiguration(string fullUrl, ISiteConfiguration baseConfig, bool isSiteUrl)
		{
			return resolveFullUrlConfiguration(fullUrl, baseConfig, isSiteUrl, false);
		}

		public static ViewItem createViewItemFromUrl(ISiteConfiguration config, string fullUrl)
		{
			return createViewItemFromUrl(config, fullUrl, false);
		}

		public static ViewItem createViewItemFromUrl(ISiteConfiguration config, string fullUrl, bool retryWithParentFolder)
		{
			if (config == null || JTextUtil.IsNullOrEmpty(fullUrl))
			{
				return null;
			}
			ContentNode node = createContentNodeFromUrl(config, fullUrl, retryWithParentFolder);
			return node == null ? null : ViewItem.createViewItem(node, config);
		}

		public static ISiteConfiguration findSharepointOnlineSite(bool onlyBrowserAuth)
		{
			Predicate predicate = onlyBrowserAuth ? (Predicate)new BrowserAuthenticatedOfficeOnlinePredicate() : new OfficeOnlinePredicate();
			return (ISiteConfiguration)JColl.firstOrDefault(ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites, predicate));
		}

		public static bool isOfficeOnlineRegistered()
		{
			return findSharepointOnlineSite(false) != null;
		}

		public static bool isSitePatternEnabled()
		{
			return _siteRegistrationPatterns != null;
		}

		public static SyncOrigin getSyncOrigin(ContentLink link)
		{
			ISiteConfiguration social = UserProfileHelper.getSocialServerConfiguration();
			return social == null ? new SyncOrigin(link, null, null) : new SyncOrigin(link, social.getSocialNetworkingServer(), social.getActualUsername());
		}

		/// <summary>
		/// The current user's My Site configuration; kept while the social server and its credentials stay the same.
		/// </summary>
		public static ISiteConfiguration getMySiteConfiguration()
		{
			ISiteConfiguration social = UserProfileHelper.getSocialServerConfiguration();
			if (social == null)
			{
				return null;
			}
			ISiteConfiguration last = _lastMySite;
			if (last != null && IsMySiteEqual(last, social))
			{
				return last;
			}
			_lastMySite = UserProfileHelper.createMySiteConfiguration(true);
			return _lastMySite;
		}

		public static ISiteConfiguration resolveFavoriteConfig(IFavorite fav)
		{
			return resolveFullUrlConfiguration(fav.getSiteUrl(), true);
		}

		/// <summary>
		/// The content links, less those already synced into the favorites, as view items.
		/// </summary>
		public static List getFilteredContentLinks()
		{
			Set syncedOrigins = new HashSet();
			for (Iterator it = ExtensionsHelper.getConfigurationProvider().getFavoriteList().getFavorites(ProvisionedFavoriteList.AllFavorites).iterator(); it.hasNext();)
			{
				SyncOrigin origin = ((IFavorite)it.next()).getLinkOrigin();
				if (origin != null)
				{
					syncedOrigins.add(origin);
				}
			}
			return JColl.collect(ContentLinksConfiguration.getContentLinks(), new ContentLinkViewItemTransformer(), new ExcludedSyncOriginPredicate(syncedOrigins));
		}

		public static List getFilteredFollowedSites()
		{
			return getFilteredFollowedSites(false, false);
		}

		/// <summary>
		/// The configuration of the item's own site when the url lies under it, else the registered site holding the url.
		/// </summary>
		public static ISiteConfiguration findSiteConfigurationForUrl(BaseViewItem item, string url)
		{
			ISiteConfiguration config = item is ViewItem ? ((ViewItem)item).getConfiguration() : (item as SiteConfigViewItem)?.getConfiguration();
			if (config != null && WebHelpers.urlStartsWith(url, config.getSiteUrl()))
			{
				return config;
			}
			return findSiteConfiguration(url);
		}

		public static string getUserDisplayName(ContentSite site)
		{
			UserInfo info = site == null || site.getConnectionInfo() == null ? null : site.getConnectionInfo().getUserInfo();
			return info == null ? "" : JTextUtil.nullToEmpty(info.getDisplayName());
		}

		/// <summary>
		/// Selects the sites signed in through the browser, whose cookies the handlers keep.
		/// </summary>
		internal class BrowserAuthenticationPredicate : java.lang.Object, Predicate
		{
			public virtual bool evaluate(object obj)
			{
				return ((ISiteConfiguration)obj).isBrowserAuthentication();
			}
		}
	}
}
