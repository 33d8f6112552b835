using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.social;
using com.daltedor.sharepoint.sidebar.preferences;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.utils;
using org.eclipse.swt.widgets;
using java.util;
using List = java.util.List;
using java.util.logging;
using java.util.regex;
using java.net;
using SocialConfiguration=com.daltedor.configurations.SocialConfiguration;

namespace com.daltedor.sharepoint.sidebar
{
	public partial class SiteHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List getSitesConfigurationList(int includeFlag)
		{
			var provider = ExtensionsHelper.getConfigurationProvider();
			var tempList = provider.getSiteConfigurations(includeFlag);
			return tempList;
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]   
		public static List getFilteredFollowedSites(bool refresh, bool connect)
		{
			if ((connect || UserProfileHelper.isSocialServerConnected()) && SocialConfiguration.ShowFollowedSites.isTrue())
			{
				var socialSite = UserProfileHelper.getSocialSite();
				if (socialSite != null && socialSite.getFollowManager() != null)
				{
					var unfilteredList = getUnfilteredFollowedSites(socialSite, refresh);
					var collections = JColl.collect(unfilteredList, new FollowedSiteTransformer());
					if (SocialConfiguration.HideSocialFromNavigation.isTrue())
					{
						JColl.filter(collections, new NonSocialServerPredicate());
					}
					return collections;
				}
			}
			return new ArrayList(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FollowedResource[] getUnfilteredFollowedSites(ContentSite site, bool refresh)
		{
			try
			{
				if (SocialConfiguration.ShowFollowedSites.isTrue() && site != null && site.getFollowManager() != null)
				{
					return site.getFollowManager().getFollowedResources("com.daltedor.social.followed.sites", refresh);
				}
			}
			catch (Exception e)
			{
				Log.severe(JTextUtil.format("Failed to load followed resources for site '{0}': {1}", site.getUrl(), JTextUtil.nullToEmpty(e.Message)));
			}
			return null;
		}
		
		// Recieves a full url and a base configuration and returns an updated configuration, that matches the url provided.
		// It attempts to find an existing site collection in the base configuration, and if it doesn't, it builds a new config using core api, 
		// and the url provided.
        ///<param name="isSiteUrl">Indicates if the url is a site url or an item url.</param>
        ///<param name="strictSiteCollectionCheck">Indicates if the url should be compared to the site collection url or only the site url</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ISiteConfiguration resolveFullUrlConfiguration(string fullUrl, ISiteConfiguration baseConfig, bool isSiteUrl, bool strictSiteCollectionCheck)
		{
			return resolveFullUrlConfiguration(fullUrl, baseConfig, isSiteUrl, strictSiteCollectionCheck, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ISiteConfiguration resolveFullUrlConfiguration(string fullUrl, bool isSiteUrl, bool strictSiteCollectionCheck, string title)
		{
			var baseConfig = findSiteConfiguration(fullUrl, IConfigurationProvider.NavigableOnlineSites | IConfigurationProvider.WithOfflineSite);
			return resolveFullUrlConfiguration(fullUrl, baseConfig, isSiteUrl, strictSiteCollectionCheck, title);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ISiteConfiguration resolveFullUrlConfiguration(string fullUrl, ISiteConfiguration baseConfig, bool isSiteUrl, bool strictSiteCollectionCheck, string title)
		{
			if (baseConfig == null || strictSiteCollectionCheck && isSiteUrl && WebHelpers.urlStartsWith(fullUrl, baseConfig.getSiteUrl(), fullUrl.Length) || !strictSiteCollectionCheck && WebHelpers.urlStartsWith(fullUrl, baseConfig.getSiteUrl()) && ISiteConfiguration.Properties.ContainsMultipleSiteCollections.isFalse(baseConfig))
			{
				// The url belongs to the same configuration, don't bother any further.
				return baseConfig;
			}

			// If url is deeper on a librery (or other node within site), we still need to build a config from the site collection so that handling of site collection lists ("New" button) on this config will still be handled by the sidebar.
			string siteCollectionUrl;
			if (isSiteUrl)
			{
				siteCollectionUrl = fullUrl;
			}
			else
			{
				var siteForConfig = getRelatedSiteForConfig(baseConfig);
				if (siteForConfig != null)
				{
					siteCollectionUrl = siteForConfig.getSiteUrl(normalizeSPUrl(fullUrl));
				}
				else
				{
					var location = createContentNodeFromUrl(baseConfig, fullUrl);
					siteForConfig = location == null ? null : location.getSite();
					siteCollectionUrl = siteForConfig == null ? null : siteForConfig.getUrl();
					if (JTextUtil.notEmpty(siteCollectionUrl))
					{
						var config = SiteConfiguration.createTempConfiguration(baseConfig, siteCollectionUrl);
						if (siteForConfig != null)
						{
							config.initPropertiesFromSite(siteForConfig, true);
						}
						if (UserProfileHelper.getCacheForServer(config, UserProfileHelper.CacheRefreshLevel.OnlyCached) == null)
						{
							UserProfileHelper.setCacheForServer(config, siteForConfig);
						}
						return config;
					}
				}
			}

			// If we still have no site collection then something is wrong and we cannot continue, otherwise return a config build from the site collection.
			if (JTextUtil.IsNullOrEmpty(siteCollectionUrl) || !WebHelpers.urlStartsWith(normalizeSPUrl(fullUrl), siteCollectionUrl))
			{
				return null;
			}

			return SiteConfiguration.createTempConfiguration(baseConfig, siteCollectionUrl, title);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ContentSite getRelatedSiteForConfig(ISiteConfiguration config)
		{
			return ISiteConfiguration.Properties.ContainsMultipleSiteCollections.isTrue(config) ? UserProfileHelper.getSiteForConfig(config, UserProfileHelper.CacheRefreshLevel.RefreshOnError, false) : UserProfileHelper.getSiteForConfig(config);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string normalizeSPUrl(string fullUrl)
		{
			return normalizeSPUrl(fullUrl, false);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SiteCredentials getCredentials(string serverType, IAuthentication config)
		{
			if (config.isCustomAuthentication() && JTextUtil.IsNullOrEmpty(config.getPassword()) && !isOffline(serverType))
			{
				Log.severe(JTextUtil.format("SiteHelper.getCredentials throws CannotLoginWithoutPassword exception for site {0}. Custom auth: {1}, Offline: {2}", !(config is ISiteConfiguration) ? "unknown" : ((ISiteConfiguration)config).getSiteUrl(), java.lang.Boolean.valueOf(config.isCustomAuthentication()), java.lang.Boolean.valueOf(isOffline(serverType))));
				throw new java.lang.RuntimeException(SideBarMessages.CannotLoginWithoutPassword);
			}
			return new AuthenticationCredentials(config, serverType);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ContentSite connectToSite(string serverType, string inputSiteUrl, SiteCredentials creds, string[] userMsg, bool silent, Shell parent, IAuthentication auth)
		{

			string siteUrl = WebHelpers.removeAppSegment(inputSiteUrl);
					
			var proxySettings = WebProxySettings.getProxyData(siteUrl);

			registerGlobalConfiguration();

			try
			{
				return (ContentSite) WebProxySettings.retryWithProxy(proxySettings, silent, getParentShell(parent), new ConnectToSiteRunnable(auth, siteUrl, userMsg, serverType, creds, proxySettings));
			}
			catch (Exception ex)
			{
				if (auth.getAuthenticationType() == AuthenticationType.BROWSER)
				{
					Log.log(Level.SEVERE, SideBarMessages.AuthenticationBrowserFailed, ex);

					if (ex is ContentLibraryException && (((ContentLibraryException)ex).getErrorCode() == ContentLibraryError.CannotUseIntegratedSecurity || ((ContentLibraryException)ex).getErrorCode() == ContentLibraryError.UsernameOrPasswordIncorrect))
					{
						Utils.rethrow(new NoBrowserCredentialsException(SideBarMessages.AuthenticationBrowserFailed));
					}
					else
					{
						Utils.throwApplicationException(SideBarMessages.AuthenticationBrowserFailed);
					}
				}
				Utils.rethrow(ex);
				return null;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private static void registerGlobalConfiguration()
		{
			lock (Lock)
			{
				if (_globalConfigurationRegistered)
				{
					return;
				}

				var ui = GlobalSitesConfiguration.getGlobalSitesConfiguration();
				var email = ExtensionsHelper.getConfigurationProvider().getEmailConfiguration();
				var actualSocialConfiguration = extensions.SocialConfiguration.getSocialConfiguration();

				var bag = new PropertyBag();
				bag.setProperty("config.site.SecurityTrimming", java.lang.Boolean.valueOf(ui.getHideLimitedOrNoAccessSites()));
				bag.setProperty("config.site.ExcludeLibraryByNameFilter", ui.getExcludeLibraryByNameFilter());
				bag.setProperty("config.site.LCItemsLimit", java.lang.Integer.toString(ui.getLCItemsLimit()));
				bag.setProperty("site.PutHttpMethodDisabled", ui.getValue(JFileUtil.getFileExtension("site.PutHttpMethodDisabled")));
                bag.setProperty("site.UseLastUpdatesForUpload", ui.getValue(JFileUtil.getFileExtension("site.UseLastUpdatesForUpload")));
				bag.setProperty("site.HandleContentTypeDefaults", ui.getValue(JFileUtil.getFileExtension("site.HandleContentTypeDefaults")));
                bag.setProperty("config.site.VerifyRecipientsAccess", java.lang.Boolean.valueOf(email.VerifyRecipientsAccess || email.VerifyLinksAccess || email.ShowVerifyLinksRibbonButton));
				bag.setProperty("config.site.ShowLibrarySync", ui.getShowLibrarySync());
				if (actualSocialConfiguration.getAllowShareWithExternalUsers() != null)
				{
					bag.setProperty("site.AllowShareExternalUsers", actualSocialConfiguration.getAllowShareWithExternalUsers());
				}
				// Add a callback that will be called in a case of 401 in order to allow updating the users credentials
				bag.setProperty("config.site.AuthenticationFailsHandler", new AuthenticationFailedHandler());

				ContentSiteConnection.getProperties().addPropertySource(bag);
				_globalConfigurationRegistered = true;
			}
		} 

		[MethodImpl(MethodImplOptions.NoInlining)] 
		private static Shell getParentShell(Shell parent)
		{
			Shell parentShell = parent;
			if (parentShell == null)
			{
				SideBarViewPart sidebarPart = SideBarViewPart.getMainSidebarView();
				if (sidebarPart != null)
				{
					parentShell = sidebarPart.getDialogsShell();
				}
			}
			return parentShell;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string normalizeEncodedSiteUrl(string url)
		{
			url = normalizeSiteUrl(url);
			return !JTextUtil.notEmpty(url) ? url : URLDecoder.decode(url, "UTF-8");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ContentSite connectToSite(string urlSiteToTest, string id, IAuthentication auth, bool silent, Shell parent, string[] userMsg, bool isSocial)
		{
			AuthenticationType authType = auth.getAuthenticationType();

			SiteWebProxyData proxyServer = WebProxySettings.getProxyData(urlSiteToTest);
			if (proxyServer != null)
			{
				Log.log(Level.FINE, "Testing connection with proxy: " + proxyServer.getAddress());
			}

			// Action : get server type
			string serverType = getServerType(urlSiteToTest, proxyServer, silent, parent);

			registerAuthentication(parent, urlSiteToTest, id, auth, authType, serverType, true, true, isSocial);

			return connectToSite(serverType, urlSiteToTest, userMsg, silent, parent, auth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getServerType(string urlSiteToTest, SiteWebProxyData proxyServer, bool silent, Shell parent)
		{
			string serverType = Preferences.getServerType();
			if (JTextUtil.IsNullOrEmpty(serverType))
			{
  				return (string) WebProxySettings.retryWithProxy(proxyServer, silent, getParentShell(parent), new ServerTypeRunnable(urlSiteToTest, proxyServer));
			}
			return serverType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ContentSite connectToSite(string serverType, string siteUrl, string[] userMsg, bool silent, Shell parent, IAuthentication auth)
		{
			SiteCredentials creds = getCredentials(serverType, auth);
			return connectToSite(serverType, siteUrl, creds, userMsg, silent, parent, auth);
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string cleanSiteUrl(string url)
		{
			int index = url.LastIndexOf(LAYOUTS_DIR);

			if (index > -1)
			{
				url = url.Substring(0, index + 1);
			}
			else
			{
				url = removeDefaultPageFromUrl(url);
			}

			return url;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string normalizeSiteUrl(string url)
		{
			if (url == null)
			{
				return "";
			}
			url = cleanSiteUrl(url.Trim());
			while (url.StartsWith("/"))
			{
				url = url.Substring(1);
			}
			int index = url.IndexOf(':');
			if (index == -1 || (url.Length > (index + 1) && url[index + 1] != '/'))
			{
				url = java.lang.String.valueOf(NavigationConfiguration.DefaultUrlProtocol.getValue()) + "://" + url;
			}

			if (BrandingProvider.OnlyHttpsProtocol.isTrue())
			{
				url = url.Replace("http://", "https://");
			}


			return url;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string removeDefaultPageFromUrl(string url)
		{
			if (JTextUtil.endsWithIgnoreCase(url, DEFAULT_PAGE))
			{
				url = url.Substring(0, url.Length - DEFAULT_PAGE.Length);
			}
			return url;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isOffline(string serverType)
		{
			return "SharePointOffline".Equals(serverType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List getSocialNetworkingServers(List configs)
		{
			ArrayList unique = new ArrayList();
			var e = configs.iterator();
			while (e.hasNext())
			{
				var config = (ISiteConfiguration)e.next();
				if (isSitesListInitialized() && ContentSiteConnection.getFactory(config.getServerType()) == null)
				{
					continue;
				}
				var social = config.getSocialNetworkingServer();
				if (social != null && !unique.contains(social))
				{
					unique.add(social);
				}
			}
			return unique;
		}
		
		public static bool isSitesListInitialized()
		{
			lock (Lock)
			{
				return _isSitesListInitialized;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string normalizeSPUrl(string fullUrl, bool escapeSpecialCharacters)
		{
			return normalizeSPUrl(fullUrl, false, escapeSpecialCharacters);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public static string getItemUrlFromAttachmentUrl(string url)
		{
			var p = Pattern.compile(@"(.*)(/Attachments/)([0-9]+)(/.*)", Pattern.CASE_INSENSITIVE);
			var m = p.matcher(url);
			if (m.matches())
			{
				return JTextUtil.format("{0}/DispForm.aspx?ID={1}", m.group(1), m.group(3));
			}
			return "";
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string removeMinimalDownloadStrategyRedirectionNoQuery(string url)
		{
			var p = RemoveMinimalDownloadStrategyNoQuery;
			var m = p.matcher(url);
			if (m.matches())
			{
				return JTextUtil.format("{0}{1}", m.group(1), m.group(3));
			}
			return url;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string urlResolveRootFolder(string url, bool escapeSpecial)
		{
			var rf = UriQueryBuilder.getParamValue(url, "RootFolder");
			if (JTextUtil.IsNullOrEmpty(rf) && JTextUtil.containsIgnoreCase(url, ".aspx?"))
			{
				rf = UriQueryBuilder.getParamValue(url, "id");
			}

			if (JTextUtil.notEmpty(rf) && rf.StartsWith("/"))
			{
				return WebHelpers.getUrlWithNormalizedRootFolderPath(url, escapeSpecial);
			}

			return Pattern.compile("/:[a-z]+:/[a-z]+/").matcher(url).replaceFirst("/");
		}
	}
}
