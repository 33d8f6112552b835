using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using System.Text;
using global::com.daltedor.common;
using global::com.daltedor.contentlibrary;
using global::com.daltedor.configurations;
using global::org.eclipse.swt.widgets;
using global::com.daltedor.sharepoint.sidebar.extensions;
using global::com.daltedor.utils;
using global::com.daltedor.sharepoint.sidebar.favorites;
using global::com.daltedor.sharepoint.view;
using global::com.daltedor.sharepoint.sidebar.social;
using global::com.daltedor.sharepoint.sidebar.social.cache;
namespace com.daltedor.sharepoint.sidebar
{
	public partial class SiteHelper : java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 7, 66, 99, 142, 105, 111, 159, 2, 98, 
			182, 110, 110, 106, 127, 0, 163, 100, 105
		})]
		public static string resolveDocumentViewerOrIDLink(ContentSite site, string link)
		{
			int redirected = 0;
			if (JTextUtil.containsIgnoreCase(link, SiteHelper.DocumentIdAspx))
			{
				try
				{
					global::com.daltedor.contentlibrary.HeadResponse headResponse = site.sendHeadRequest(link);
					link = JTextUtil.valOrDefault(headResponse.redirectedUrl, link);
					redirected = (JTextUtil.notEmpty(headResponse.redirectedUrl) ? 1 : 0);
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception mappedException = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					Log.log(global::java.util.logging.Level.SEVERE, "Document ID resolving failed.", (global::System.Exception)mappedException);
				}
			}
			if (JTextUtil.containsIgnoreCase(link, SiteHelper.DocumentViewerAspx))
			{
				global::System.String text = global::com.daltedor.utils.UriQueryBuilder.getParamValue(link, "sourceDoc");
				if (JTextUtil.notEmpty(text))
				{
					link = new StringBuilder().Append(global::java.lang.String.valueOf((object)WebHelpers.getRootSite(link))).Append(text).ToString();
					redirected = 0;
				}
			}
			if (redirected != 0)
			{
				link = JFileUtil.decodeUrl(link);
			}
			return link;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 253, 65, 67, 100, 127, 6
		})]
		public static void registerAuthentication(ISiteConfiguration config, bool isSocial)
		{
			if (config != null)
			{
				SiteHelper.registerAuthentication((Shell)null, config.getSiteUrl(), config.getUniqueIdentifier(), (IAuthentication)config, config.getAuthenticationType(), config.getServerType(), false, false, isSocial);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 245, 98, 177, 230, 61, 226, 69, 115, 47, 
			169
		})]
		public static void unregisterAuthentication(ISiteConfiguration cfg)
		{
			int unregisterAll = (ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites, new SiteHelper.BrowserAuthenticationPredicate()).isEmpty() ? 1 : 0);
			ContentSiteCookieHandler[] cookieHandlers;
			int count = (cookieHandlers = ContentSiteConnection.getCookieHandlers()).Length;
			for (int i = 0; i < count; i++)
			{
				ContentSiteCookieHandler contentSiteCookieHandler = cookieHandlers[i];
				contentSiteCookieHandler.unregisterAuthentication(cfg.getSiteUrl(), unregisterAll != 0);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(625)]
		private static bool isCausedByProxyCredentials(global::System.Exception t)
		{
			if (ExceptionUtils.getStatusCode(t) == 407) return true;
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 224, 98, 103
		})]
		public static bool isSocialSiteSupportFollowingPeople()
		{
			ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
			return ISiteConfiguration.Properties.faw.isTrue(socialServerConfiguration);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] {
			"java.io.UnsupportedEncodingException",
			"java.net.MalformedURLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 211, 130, 104, 136, 111
		})]
		public static ContentSite getSiteFromUrl(global::System.String urlSiteToTest, ISiteConfiguration rootConfig, UserProfileHelper.CacheRefreshLevel refreshLevel)
		{
			global::System.String url = normalizeEncodedSiteUrl(urlSiteToTest);
			new global::java.net.URL(url);
			ISiteConfiguration config = SiteConfiguration.createSiteConfiguration(rootConfig, urlSiteToTest, rootConfig.getFriendlyName());
			return UserProfileHelper.getSiteForConfig(config, refreshLevel, false);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 206, 97, 67
		})]
		public static ContentSite connectToSite(global::System.String urlSiteToTest, global::System.String id, IAuthentication auth, bool silent, Shell parent, global::System.String[] userMsg)
		{
			return SiteHelper.connectToSite(urlSiteToTest, id, auth, silent, parent, userMsg, false);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.LineNumberTable(848)]
		public static global::java.util.List getSocialNetworkingServers()
		{
			return SiteHelper.getSocialNetworkingServers(SiteHelper.getSitesConfigurationList());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(873)]
		public static bool updateSocialServer(ISiteConfiguration config)
		{
			return SiteHelper.updateSocialServer(config, false);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(986)]
		public static bool allowSpecialCharactersInFileFolderNames(global::System.String url)
		{
			return ISiteConfiguration.Properties.fbb.isTrue(SiteHelper.findSiteConfiguration(url, IConfigurationProvider.NavigableOnlineSitesWithoutDefault));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 127, 130, 99, 110, 107, 105, 103, 113, 109, 
			114, 110, 104, 104, 104, 111, 120, 146, 121, 233, 
			70
		})]
		public static global::com.daltedor.sharepoint.sidebar.favorites.IFavorite createFavoriteFromUrl(ISiteConfiguration config, global::System.String fullUrl, global::System.String explicitViewID, global::System.String[] libraryTags)
		{
			global::com.daltedor.sharepoint.sidebar.favorites.Favorite result = null;
			global::System.String viewGuid = (explicitViewID == null) ? SiteHelper.extractViewId(fullUrl) : explicitViewID;
			config = SiteHelper.resolveFullUrlConfiguration(fullUrl, config, false);
			ViewItem viewItem = SiteHelper.createViewItemFromUrl(config, fullUrl);
			if (viewItem != null)
			{
				result = Favorite.create(viewItem, viewGuid, JTextUtil.IsNullOrEmpty(viewGuid), libraryTags, false);
				UserProfilesCache cacheForServer = UserProfileHelper.getCacheForServer(config, UserProfileHelper.CacheRefreshLevel.iui);
				if (cacheForServer != null && cacheForServer.getSite() != null)
				{
					UserProfileManager userProfileManager = cacheForServer.getSite().getUserProfileManager();
					if (userProfileManager != null)
					{
						global::System.String mySiteUrl = UserProfileHelper.getMySiteUrl();
						if (mySiteUrl != null)
						{
							int lastSlashPos = mySiteUrl.LastIndexOf("/");
							if (lastSlashPos > 0 && WebHelpers.urlStartsWith(fullUrl, mySiteUrl.Substring(0, lastSlashPos)))
							{
								int mySiteNameStart = (lastSlashPos + 1 <= fullUrl.Length) ? fullUrl.IndexOf("/", lastSlashPos + 1) : -1;
								global::System.String mySitePath = fullUrl.Substring(0, (mySiteNameStart >= 0) ? mySiteNameStart : fullUrl.Length);
								result.setMySitePath(mySitePath);
							}
						}
					}
				}
			}
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 106, 130, 100, 131
		})]
		public static ViewItem getFolder(IFavorite fav, UserProfileHelper.CacheRefreshLevel cacheRefreshLevel)
		{
			if (fav == null)
			{
				return null;
			}
			return SiteHelper.getFolder(fav.getSiteUrl(), fav.getLibraryId(), fav.getFolderPath(), cacheRefreshLevel);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1178)]
		public static ViewItem getFolder(IFavorite fav, ISiteConfiguration config, UserProfileHelper.CacheRefreshLevel refreshLevel)
		{
			return SiteHelper.getFolder(fav.getSiteUrl(), fav.getLibraryId(), fav.getFolderPath(), config, refreshLevel);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] {
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 100, 66, 103, 101, 112, 10, 202
		})]
		public static global::System.String toBase64(IFavorite[] locations)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			for (int i = 0; i < locations.Length; i++)
			{
				sb.Append(SiteHelper.toBase64(locations[i]));
				sb.Append(';');
			}
			return sb.ToString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 98, 130, 100, 99, 109, 136, 103, 104, 105, 
			107
		})]
		public static bool getUploadDisableUI(ContentLibrary current)
		{
			if (current == null)
			{
				return false;
			}
			int hasReqFldsAdded = (((global::com.daltedor.utils.IPropertiesBase) current).isTrue("library.HasCommitRequiredFields") ? 1 : 0);
			int needCheckout = (LibraryItem.requiresCheckout(current) ? 1 : 0);
			IConfigurationProvider configurationProvider = ExtensionsHelper.getConfigurationProvider();
			global::com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration uploadConfiguration = configurationProvider.getUploadConfiguration();
			int askForCheckIn = uploadConfiguration.getAskForCheckIn();
			int dontCheckout = ((askForCheckIn != 0) ? 0 : 1);
			if (hasReqFldsAdded == 0)
			{
				if (needCheckout == 0 || dontCheckout == 0)
				{
					return false;
				}
			}
			return true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 94, 98, 104, 104, 104, 159, 2, 98
		})]
		public static IFavorite fromBase64(global::System.String str)
		{
			try
			{
				byte[] data = global::com.daltedor.utils.Utils.fromBase64(str);
				global::java.io.ByteArrayInputStream byteIn = new global::java.io.ByteArrayInputStream(data);
				global::java.io.ObjectInputStream objIn = new global::java.io.ObjectInputStream(byteIn);
				return (IFavorite)objIn.readObject();
			}
			catch (global::System.Exception ex)
			{
				ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.Unused);
				return null;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 91, 98, 100, 99, 109
		})]
		public static bool isLoggedInUser(UserInfo ui, ContentSite site)
		{
			if (ui == null)
			{
				return false;
			}
			UserInfo userInfo = site.getConnectionInfo().getUserInfo();
			if (userInfo != null && userInfo.getUserLocalId().Equals(ui.getUserLocalId())) return true;
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1247)]
		public static global::System.String formatUserInfo(global::System.String txtFormat, UserInfo info)
		{
			return (info == null) ? null : JTextUtil.format(txtFormat, new object[] { (object)info.getDisplayName() });
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1252)]
		public static global::System.String getUserDisplayName(ContentLibrary library)
		{
			return (library == null) ? "" : SiteHelper.getUserDisplayName(library.getSite());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 83, 66, 122, 63, 35, 162, 98
		})]
		private static bool IsMySiteEqual(ISiteConfiguration lhs, ISiteConfiguration rhs)
		{
			try
			{
				if (lhs != null && rhs != null && rhs.getSocialNetworkingServer().Equals(lhs.getSocialNetworkingServer()) && rhs.getUsername().Equals(lhs.getUsername()) && rhs.getPassword().Equals(lhs.getPassword()))
				{
					return true;
				}
			}
			catch (global::System.Exception ex)
			{
				ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.Unused);
				return false;
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 81, 162, 110, 127, 11
		})]
		public static global::System.String getUserMySiteDisplayName(ISiteConfiguration config, global::System.String userName)
		{
			if (ISiteConfiguration.Properties.far.isTrue(config))
			{
				return JTextUtil.format(SideBarMessages.UserSkyDrive, new object[]
				{
					(object)userName,
					(object)ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getPersonalSite()
				});
			}
			return JTextUtil.format(SideBarMessages.UsersSite, new object[]
			{
				(object)userName
			});
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1278)]
		public static bool hasOfflineSiteAbility()
		{
			if (SiteConfiguration.createOfflineConfiguration() != null) return true;
			return false;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 78, 162, 105, 131, 142, 137, 227, 60, 233, 
			72
		})]
		public static bool hasOfflineSite(ISiteConfiguration[] configs)
		{
			if (configs == null || configs.Length <= 0)
			{
				return false;
			}
			ISiteConfiguration[] siteConfigs;
			int count = (siteConfigs = configs).Length;
			for (int i = 0; i < count; i++)
			{
				ISiteConfiguration config = siteConfigs[i];
				if (SiteHelper.isOffline(config))
				{
					return true;
				}
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1309)]
		public static bool isCurrentUserOneDrive(ISiteConfiguration conf)
		{
			if (conf.isAnyOneDriveSite() && ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.WithMySite).contains(conf)) return true;
			return false;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 70, 130, 108
		})]
		public static global::System.String getSocialServerUrl()
		{
			global::System.String socialServer = ExtensionsHelper.getConfigurationProvider().getSocialServer();
			return !ConfigurationProviderBase.hasSocialServer(socialServer) ? null : socialServer;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			158, 68, 65, 69, 135, 106, 103, 100, 103, 151, 
			159, 1, 99, 151
		})]
		public static ISiteConfiguration createSocialServerConfiguration(bool edit, bool userRefresh, Shell shell)
		{
			global::System.Boolean isEdit = edit;
			global::System.Boolean forceRefresh = userRefresh;
			IConfigurationProvider configurationProvider = ExtensionsHelper.getConfigurationProvider();
			try
			{
				ISiteConfiguration selectedSocialSite = configurationProvider.getSelectedSocialSite(isEdit, false);
				if (selectedSocialSite != null && isEdit)
				{
					if (forceRefresh)
					{
						SiteHelper.unblockHost(selectedSocialSite);
					}
					return (ISiteConfiguration)JTextUtil.valOrDefault((object)SiteHelper.editProvisionedSiteIfNeeded(selectedSocialSite, shell), (object)selectedSocialSite);
				}
				return selectedSocialSite;
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception mappedException = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				SiteHelper.Log.log(global::java.util.logging.Level.SEVERE, "", mappedException);
				return null;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1921)]
		public static global::com.daltedor.social.IFileShareManager getFileShareManager(ContentSite site)
		{
			return (global::com.daltedor.social.IFileShareManager)site.getManager("IFileShareManager");
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1926)]
		public static global::com.daltedor.contentlibrary.IMetricsManager getMetricsManager(ContentSite site)
		{
			return (global::com.daltedor.contentlibrary.IMetricsManager)site.getManager("IMetricsManager");
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1931)]
		public static global::com.daltedor.contentlibrary.metadata.IContentTypeManager getContentTypeManager(ContentSite site)
		{
			return (global::com.daltedor.contentlibrary.metadata.IContentTypeManager)site.getManager("IContentTypeManager");
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			157, 170, 66, 103
		})]
		public static bool isSPSocialServer()
		{
			ISiteConfiguration socialServerConfiguration = UserProfileHelper.getSocialServerConfiguration();
			if (socialServerConfiguration != null && "SharePoint".Equals(socialServerConfiguration.getServerType())) return true;
			return false;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			157, 151, 98, 136, 232, 77, 99, 99, 132, 110, 
			102, 117, 105, 117, 181, 180, 180, 191, 7, 105, 
			127, 93, 137
		})]
		public static global::System.String buildUrlForBeldadexTemplateManager(global::com.daltedor.contentlibrary.ContentType ct, ContentNode location)
		{
			ContentSite siteItem = location.getSite();
			global::System.String urlString = ct.getDocumentUrl();
			global::System.String textToSearch = null;
			global::System.String templatePickerPart = null;
			global::System.String templatePickerBaseURL = null;
			int templatePickerPartIndex = JTextUtil.indexOfCaseInsensitive(urlString, "redirectpage.aspx?target=");
			if (templatePickerPartIndex > 0)
			{
				templatePickerPart = urlString.Substring(templatePickerPartIndex + "redirectpage.aspx?target=".Length);
			}
			if (JTextUtil.notEmpty(templatePickerPart))
			{
				templatePickerBaseURL = templatePickerPart.Substring(0, templatePickerPart.IndexOf("?"));
				textToSearch = templatePickerPart.Substring(templatePickerPart.IndexOf("?") + 1);
			}
			if (!(JTextUtil.IsNullOrEmpty(templatePickerBaseURL) || JTextUtil.IsNullOrEmpty(textToSearch))) return JTextUtil.format("{0}?target={1}%3F{2}&ContentTypeId={3}&List={4}&SourceUrl={5}", templatePickerBaseURL.Replace("TemplatePicker.aspx", "TemplatePickerProxy.aspx"), JFileUtil.encodeUrl(templatePickerBaseURL), textToSearch, ct.getID(), location.getLibrary().getId().Replace("{", "").Replace("}", ""), JFileUtil.encodeUrl(siteItem.getAccessUrl()));
            return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			157, 133, 130, 109, 61
		})]
		public static ISiteConfiguration getDefaultSearchScopeSiteConfiguration()
		{
			if (!com.daltedor.configurations.GlobalSitesConfiguration.EnableGlobalSearch.isTrue()) return null;
			return (ISiteConfiguration)JTextUtil.valOrDefault((object)ExtensionsHelper.getConfigurationProvider().getProvisionedDefaultSearchSite(), (object)UserProfileHelper.getSocialServerConfiguration());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			157, 131, 65, 67
		})]
		public static bool existsSharepointOnlineSite(bool onlyBrowserAuth)
		{
			if (SiteHelper.findSharepointOnlineSite(onlyBrowserAuth) != null) return true;
			return false;
		}
    }
}
