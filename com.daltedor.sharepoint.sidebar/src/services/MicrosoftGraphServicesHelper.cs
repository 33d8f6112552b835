/*
 * Fetches SharePoint site descriptions through Microsoft Graph and keeps the Graph OAuth state in
 * step with the configured social server. Each public site getter wraps a runnable in
 * WebProxySettings.retryWithProxy with the shared GraphProxy. That runnable can first get a token
 * through getOAuthData, then calls a MicrosoftGraphServices query with the client id for the Azure
 * login URL, and passes the response to parseSharePointSite, which reduces the JSON to a
 * SharePointSiteData. The static constructor creates the logger and runs initAuthentication, which
 * sets the RedirectUrl and GraphProxy these calls share. SocialChangeHandler reruns that setup
 * when the social server changes and then authenticates again.
 */
using System;
using ikvm.@internal;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.social;
using com.daltedor.usagelogs;
using com.daltedor.utils;
using java.util.concurrent.atomic;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.services
{
    public class MicrosoftGraphServicesHelper : java.lang.Object
    {
        /// <summary>
        /// Runs RootSiteRunnable through retryWithProxy with the shared GraphProxy and a null
        /// Shell. Its parse uses allowRoot true, so a hit pointing at the root site is kept. When
        /// getToken is true and the token request fails, the result is null.
        /// </summary>
        public static MicrosoftGraphServicesHelper.SharePointSiteData getSharePointRootSite(bool getToken, string loginHint, ExtLONG parent)
        {
            return (MicrosoftGraphServicesHelper.SharePointSiteData)WebProxySettings.retryWithProxy(GraphProxy, (Shell)null,
                new MicrosoftGraphServicesHelper.RootSiteRunnable(getToken, loginHint, parent));
        }

        /// <summary>
        /// Same flow as the root-site getter, but parses with allowRoot false. When the first
        /// search hit is the root site and a second hit exists, the second hit is returned instead.
        /// </summary>
        public static MicrosoftGraphServicesHelper.SharePointSiteData getFirstSharePointSite(bool getToken, string loginHint, ExtLONG parent)
        {
            return (MicrosoftGraphServicesHelper.SharePointSiteData)WebProxySettings.retryWithProxy(GraphProxy, (Shell)null,
                new MicrosoftGraphServicesHelper.FirstSiteRunnable(getToken, loginHint, parent));
        }

        public static MicrosoftGraphServicesHelper.SharePointSiteData getSharePointOneDriveSite(bool getToken, string loginHint, ExtLONG parent)
        {
            return (MicrosoftGraphServicesHelper.SharePointSiteData)WebProxySettings.retryWithProxy(GraphProxy, (Shell)null,
                new MicrosoftGraphServicesHelper.OneDriveSiteRunnable(getToken, loginHint, parent));
        }

        /// <summary>
        /// The Graph endpoint comes from the Azure application info for the social server's site
        /// URL. When no social server is configured, an empty URL is used for the lookup.
        /// </summary>
        public static string getGraphResource()
        {
            ISiteConfiguration configuration = UserProfileHelper.getSocialServerConfiguration();
            return AzureApplicationInfo.getAzureApplication(configuration == null ? "" : configuration.getSiteUrl()).GraphEndpoint;
        }

        /// <summary>
        /// Order matters: the redirect URL is fetched first because the proxy data is looked up for
        /// it. The proxy is then handed to MicrosoftGraphServicesManager so both paths use the same
        /// proxy.
        /// </summary>
        public static void initAuthentication()
        {
            MicrosoftGraphServicesHelper.RedirectUrl = MicrosoftGraphAuthentication.getRedirectUrl();
            MicrosoftGraphServicesHelper.GraphProxy = WebProxySettings.getProxyData(MicrosoftGraphServicesHelper.RedirectUrl);
            MicrosoftGraphServicesManager.setProxyData(MicrosoftGraphServicesHelper.GraphProxy);
            return;
        }

        /// <summary>
        /// Returns true only when cfg is non-null, uses custom authentication, needs a refresh, and
        /// the credential refresh run through retryWithProxy reports true. Any exception is logged
        /// with the site URL and yields false.
        /// </summary>
        public static bool refreshAuthenticationWithCredentials(ISiteConfiguration cfg)
        {
            try
            {
                bool result;
                // The null test comes first and short-circuits, so the catch block's
                // cfg.getSiteUrl() is only reached with a non-null cfg.
                if (cfg != null && cfg.isCustomAuthentication() && MicrosoftGraphAuthentication.requiresAuthenticationRefresh(cfg.getSiteUrl(), cfg.getIsExtendedSocialServer()))
                {
                    // The runnable boxes its result as a java.lang.Boolean, which is unboxed here.
                    result = ((java.lang.Boolean)WebProxySettings.retryWithProxy(MicrosoftGraphServicesHelper.GraphProxy, (Shell)null,
                        new MicrosoftGraphServicesHelper.RefreshCredentialsRunnable(cfg))).booleanValue();
                }
                else
                {
                    return false;
                }
                return result;
            }
            catch (Exception)
            {
                LogUtils.logError(MicrosoftGraphServicesHelper.Log, cfg.getSiteUrl(), new object[] { "refreshAuthenticationWithCredentials failed" });
            }
            return false;
        }

        /// <summary>
        /// Delegates with shouldLogout false; the overload below supplies the Graph resource as the
        /// URL.
        /// </summary>
        public static bool getOAuthData(bool refresh, bool fromAddCloud, string loginHint, ExtLONG parent)
        {
            return MicrosoftGraphServicesHelper.getOAuthData(refresh, false, fromAddCloud, loginHint, parent);
        }

        protected internal static bool getOAuthData(bool refresh, bool shouldLogout, bool fromAddCloud, string loginHint, ExtLONG parent)
        {
            return MicrosoftGraphServicesHelper.getOAuthData(MicrosoftGraphServicesHelper.getGraphResource(), refresh, shouldLogout, fromAddCloud, loginHint, parent);
        }

        /// <summary>
        /// Authenticates interactively or by SSO against url and returns
        /// OAuthHelper.refreshAccess's result. An empty loginHint is filled from the social server
        /// account's user principal name, unless that server uses browser authentication.
        /// </summary>
        protected internal static bool getOAuthData(string url, bool refresh, bool shouldLogout, bool fromAddCloud, string loginHint, ExtLONG parent)
        {
            ISiteConfiguration current;
            if (JTextUtil.IsNullOrEmpty(loginHint))
            {
                current = UserProfileHelper.getSocialServerConfiguration();
                if (current != null && !current.isBrowserAuthentication())
                {
                    loginHint = UserProfileHelper.getUserPrincipalNameFromAccountName(current.getActualUsername());
                }
            }
            AuthenticationContext authenticationContext = new AuthenticationContext();
            authenticationContext.SiteUrl = url;
            authenticationContext.LoginPrompt = null;
            authenticationContext.ShouldLogout = shouldLogout;
            authenticationContext.SSO = true;
            // A null parent or a value of -1 yields no parent handle. Any other value is passed as
            // its decimal text, e.g. 1234 becomes "1234".
            authenticationContext.ParentHwnd = ((parent != null && parent.value != -1L) ? parent.value.ToString() : null);
            authenticationContext.FromAddCloud = fromAddCloud;
            authenticationContext.Title = SideBarMessages.MSGraphDialogTitle;
            // A logout request also forces a refresh, even when refresh is false.
            bool result = OAuthHelper.refreshAccess(authenticationContext, refresh || shouldLogout);
            // Outside the add-cloud flow, SSO features are turned off if the resource still needs
            // a refresh after the attempt. The returned result is not affected by this.
            if (!fromAddCloud && MicrosoftGraphAuthentication.requiresAuthenticationRefresh(authenticationContext.SiteUrl, authenticationContext.SSO))
            {
                OAuthHelper.setSsoFeaturesEnabled(false);
            }
            return result;
        }

        /// <summary>
        /// Accepts either a JSON string or an already parsed object, and returns null when nothing
        /// usable is found. A top-level "value" array is unwrapped to its first item. A
        /// search-shaped response is then walked as hitsContainers[0].hits[n].resource. Any
        /// exception is logged together with the raw data and gives null.
        /// </summary>
        private static MicrosoftGraphServicesHelper.SharePointSiteData parseSharePointSite(object data, bool isOneDrive, bool allowRoot)
        {
            object current;
            if (data is string && JTextUtil.notEmpty((string)data))
            {
                current = ExtJson.readJsonObject((string)data);
            }
            else
            {
                current = data;
            }

            if (current != null)
            {
                try
                {
                    object[] jsonArray = ExtJson.getJsonArray(current, "value");
                    if (JColl.hasElements(jsonArray))
                    {
                        current = jsonArray[0];
                    }
                    // Runs after the "value" unwrap, so it applies whether the search result
                    // arrived wrapped in a "value" array or bare.
                    jsonArray = ExtJson.getJsonArray(current, "hitsContainers");
                    if (JColl.hasElements(jsonArray))
                    {
                        jsonArray = ExtJson.getJsonArray(jsonArray[0], "hits");
                        // A search container with no hits means no site was found, so parsing
                        // stops here.
                        if (JColl.isNullOrEmpty(jsonArray))
                        {
                            return null;
                        }
                        current = ExtJson.getJsonValue(jsonArray[0], "resource");
                        string value = ExtJson.getValue(current, "webUrl");
                        // The second hit is used only when root sites are disallowed, the first
                        // hit has a webUrl, and that webUrl equals WebHelpers.getRootSite of
                        // itself. For a single hit, the root site is returned even when root sites
                        // are disallowed.
                        if (!allowRoot && JTextUtil.notEmpty(value) && jsonArray.Length > 1 && value.Equals(WebHelpers.getRootSite(value)))
                        {
                            current = ExtJson.getJsonValue(jsonArray[1], "resource");
                        }
                    }
                    // The resource lookup can give null, which ends in the null return below.
                    if (current != null)
                    {
                        MicrosoftGraphServicesHelper.SharePointSiteData siteData = new MicrosoftGraphServicesHelper.SharePointSiteData();
                        // Keys are matched case-insensitively. Keys other than the four below are
                        // ignored, and a field whose key is absent stays null.
                        string[] keys = ExtJson.getKeys(current);
                        int count = keys.Length;
                        for (int i = 0; i < count; i++)
                        {
                            string key = keys[i];
                            if (string.Equals(key, "weburl", StringComparison.OrdinalIgnoreCase))
                            {
                                string value = ExtJson.getValue(current, key);
                                // For OneDrive the text after the last "/" is cut off. A non-empty
                                // URL without any "/" makes Substring throw, which the catch turns
                                // into a null result.
                                siteData.WebUrl = ((JTextUtil.notEmpty(value) && isOneDrive) ? value.Substring(0, value.LastIndexOf("/")) : value);
                            }
                            else
                            {
                                if (string.Equals(key, "name", StringComparison.OrdinalIgnoreCase))
                                {
                                    siteData.Name = ExtJson.getValue(current, key);
                                }
                                else
                                {
                                    if (string.Equals(key, "displayname", StringComparison.OrdinalIgnoreCase))
                                    {
                                        siteData.DisplayName = ExtJson.getValue(current, key);
                                    }
                                    else
                                    {
                                        if (string.Equals(key, "description", StringComparison.OrdinalIgnoreCase))
                                        {
                                            siteData.Description = ExtJson.getValue(current, key);
                                        }
                                    }
                                }
                            }
                        }
                        return siteData;
                    }
                }
                catch (Exception ex)
                {
                    LogUtils.logError(MicrosoftGraphServicesHelper.Log, ex, "Failed to parse SP site from data: '{0}'", new object[] { data });
                }
            }
            return null;
        }

        public static string getAzureLoginUrl()
        {
            ISiteConfiguration configuration = UserProfileHelper.getSocialServerConfiguration();
            return AzureApplicationInfo.getAzureApplication(configuration == null ? "" : configuration.getSiteUrl()).LoginUrl;
        }

        /// <summary>
        /// Returns the string under the first top-level key matching "value", ignoring case. It
        /// returns an empty string when data is empty, the JSON is null, no such key exists, or
        /// parsing throws.
        /// </summary>
        private static string parseSharePointSiteUrl(string data)
        {
            if (JTextUtil.notEmpty(data))
            {
                try
                {
                    object json = ExtJson.readJsonObject(data);
                    if (json != null)
                    {
                        string[] keys = ExtJson.getKeys(json);
                        int count = keys.Length;
                        for (int i = 0; i < count; i++)
                        {
                            string key = keys[i];
                            if (string.Equals(key, "value", StringComparison.OrdinalIgnoreCase))
                            {
                                string value = ExtJson.getValue(json, key);
                                return value;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogUtils.logError(MicrosoftGraphServicesHelper.Log, ex, "Failed to parse SP Url from data: '{0}}'", new object[] { data });
                }
            }
            return "";
        }

        /// <summary>
        /// The logger is created before initAuthentication, so the logger exists before any helper
        /// call that could log.
        /// </summary>
        static MicrosoftGraphServicesHelper()
        {
            MicrosoftGraphServicesHelper.Log = new MixpanelLogger(ClassLiteral<MicrosoftGraphServicesHelper>.Value.getName());
            MicrosoftGraphServicesHelper.initAuthentication();
        }

        /// <summary>
        /// Adapts the credential refresh to RunnableWithResult for retryWithProxy. It passes the
        /// site URL, user name, password and extended-server flag from the stored configuration.
        /// </summary>
        internal class RefreshCredentialsRunnable : java.lang.Object, RunnableWithResult
        {
            private ISiteConfiguration _configuration;

            internal RefreshCredentialsRunnable(ISiteConfiguration configuration)
            {
                this._configuration = configuration;
            }

            public virtual java.lang.Boolean run()
            {
                return java.lang.Boolean.valueOf(MicrosoftGraphAuthentication.refreshAuthenticationWithCredentials(this._configuration.getSiteUrl(), this._configuration.getUsername(), this._configuration.getPassword(), this._configuration.getIsExtendedSocialServer()));
            }

            /// <summary>
            /// The untyped interface method forwards to the typed run, so the caller can cast the
            /// object back to java.lang.Boolean.
            /// </summary>
            object RunnableWithResult.run()
            {
                return this.run();
            }
        }

        /// <summary>
        /// When _getToken is set, it requests a token with refresh forced and fromAddCloud true,
        /// and returns null if that fails. Because fromAddCloud is true, that request never
        /// disables SSO features.
        /// </summary>
        internal class RootSiteRunnable : java.lang.Object, RunnableWithResult
        {
            private bool _getToken;
            private string _loginHint;
            private ExtLONG _parent;

            internal RootSiteRunnable(bool getToken, string loginHint, ExtLONG parent)
            {
                this._getToken = getToken;
                this._loginHint = loginHint;
                this._parent = parent;
            }

            public virtual MicrosoftGraphServicesHelper.SharePointSiteData run()
            {
                if (this._getToken && !MicrosoftGraphServicesHelper.getOAuthData(true, false, true, this._loginHint, this._parent))
                {
                    return null;
                }
                return MicrosoftGraphServicesHelper.parseSharePointSite(MicrosoftGraphServices.getSharePointRootSite(MicrosoftGraphAuthentication.getClientId(MicrosoftGraphServicesHelper.getAzureLoginUrl())), false, true);
            }

            object RunnableWithResult.run()
            {
                return this.run();
            }
        }

        /// <summary>
        /// Same token step as RootSiteRunnable, then queries the first site and parses it with root
        /// sites disallowed.
        /// </summary>
        internal class FirstSiteRunnable : java.lang.Object, RunnableWithResult
        {
            private bool _getToken;
            private string _loginHint;
            private ExtLONG _parent;

            internal FirstSiteRunnable(bool getToken, string loginHint, ExtLONG parent)
            {
                this._getToken = getToken;
                this._loginHint = loginHint;
                this._parent = parent;
            }

            public virtual MicrosoftGraphServicesHelper.SharePointSiteData run()
            {
                if (this._getToken && !MicrosoftGraphServicesHelper.getOAuthData(true, false, true, this._loginHint, this._parent))
                {
                    return null;
                }
                return MicrosoftGraphServicesHelper.parseSharePointSite(MicrosoftGraphServices.getFirstSharePointSite(MicrosoftGraphAuthentication.getClientId(MicrosoftGraphServicesHelper.getAzureLoginUrl())), false, false);
            }

            object RunnableWithResult.run()
            {
                return this.run();
            }
        }

        /// <summary>
        /// Same token step, then queries the OneDrive root and parses it with OneDrive URL trimming
        /// and root sites allowed.
        /// </summary>
        internal class OneDriveSiteRunnable : java.lang.Object, RunnableWithResult
        {
            private bool _getToken;
            private string _loginHint;
            private ExtLONG _parent;

            internal OneDriveSiteRunnable(bool getToken, string loginHint, ExtLONG parent)
            {
                this._getToken = getToken;
                this._loginHint = loginHint;
                this._parent = parent;
            }

            public virtual MicrosoftGraphServicesHelper.SharePointSiteData run()
            {
                if (this._getToken && !MicrosoftGraphServicesHelper.getOAuthData(true, false, true, this._loginHint, this._parent))
                {
                    return null;
                }
                return MicrosoftGraphServicesHelper.parseSharePointSite(MicrosoftGraphServices.getOneDriveRootSite(MicrosoftGraphAuthentication.getClientId(MicrosoftGraphServicesHelper.getAzureLoginUrl())), true, true);
            }

            object RunnableWithResult.run()
            {
                return this.run();
            }
        }

        /// <summary>
        /// Reacts to social server changes in two steps. First it resets old Graph auth and
        /// recomputes the proxy, then it authenticates against the new server.
        /// </summary>
        public class SocialChangeHandler : java.lang.Object, SocialServerListener
        {
            /// <summary>
            /// Holds the flag checked by onSocialServerChangeStart. onSocialServerChange updates
            /// it, so the start step sees the value from the previous server.
            /// </summary>
            private AtomicBoolean _ssoInitialized;

            public SocialChangeHandler()
            {
                this._ssoInitialized = new AtomicBoolean(ISiteConfiguration.Properties.fbj.isTrue(UserProfileHelper.getSocialServerConfiguration()));
            }

            public virtual void onSocialServerChangeStart()
            {
                // Auth info for the Graph resource is reset only if the previous server had the
                // flag set. initAuthentication then runs in every case.
                if (this._ssoInitialized.get())
                {
                    MicrosoftGraphAuthentication.resetAuthInfo(MicrosoftGraphServicesHelper.getGraphResource(), true);
                }
                MicrosoftGraphServicesHelper.initAuthentication();
            }

            public virtual void onSocialServerChange(IProperties prms)
            {
                ISiteConfiguration siteConfiguration = UserProfileHelper.getSocialServerConfiguration();
                this._ssoInitialized.set(ISiteConfiguration.Properties.fbj.isTrue(siteConfiguration));
                // Nothing further happens when the new configuration lacks the flag, and the
                // stored flag is then false.
                if (ISiteConfiguration.Properties.fbj.isTrue(siteConfiguration))
                {
                    if (siteConfiguration.isCustomAuthentication())
                    {
                        MicrosoftGraphServicesHelper.refreshAuthenticationWithCredentials(siteConfiguration);
                    }
                    else
                    {
                        // shouldLogout is true when any persistent site matches
                        // OtherTopLevelSitePredicate, that is, a flagged, resolved site on a
                        // different top-level URL than the social server. This forces a logout and
                        // refresh in getOAuthData.
                        bool shouldLogout = JColl.isAny(ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.PersistentSites), new MicrosoftGraphServicesHelper.OtherTopLevelSitePredicate(siteConfiguration));
                        // An empty login hint lets getOAuthData fill it from the account.
                        // ExtLONG(-1) means no parent window handle.
                        MicrosoftGraphServicesHelper.getOAuthData(siteConfiguration.getSiteUrl(), false, shouldLogout, false, "", new ExtLONG(-1L));
                    }
                    // Runs after either branch, so the SSO refresh token is set for both custom
                    // and OAuth authentication.
                    MicrosoftGraphAuthentication.setSsoRefreshToken(siteConfiguration.getSiteUrl(), MicrosoftGraphServicesHelper.getGraphResource());
                }
            }
        }

        /// <summary>
        /// Matches a site configuration that has the flag set, is resolved (isSiteResolved with
        /// false), and whose top-level URL differs from the stored social server's.
        /// </summary>
        internal class OtherTopLevelSitePredicate : java.lang.Object, Predicate
        {
            private ISiteConfiguration _socialServer;

            public virtual bool evaluate(ISiteConfiguration item)
            {
                return ISiteConfiguration.Properties.fbo.isTrue(item) && SiteHelper.isSiteResolved(item, false) && JTextUtil.notEquals(JWebUtil.getTopLevelSiteURL(item.getSiteUrl()), JWebUtil.getTopLevelSiteURL(this._socialServer.getSiteUrl()));
            }

            internal OtherTopLevelSitePredicate(ISiteConfiguration socialServer)
            {
                this._socialServer = socialServer;
            }

            /// <summary>
            /// Untyped entry point used through Predicate; a non-ISiteConfiguration argument makes
            /// the cast throw.
            /// </summary>
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((ISiteConfiguration)obj);
            }
        }

        /// <summary>
        /// Result of parseSharePointSite; any field whose key was missing from the JSON stays null.
        /// </summary>
        public class SharePointSiteData : java.lang.Object
        {
            public string Description;

            public string Name;

            public string DisplayName;

            public string WebUrl;
        }

        /// <summary>
        /// Receives the parse and credential-refresh error logs; assigned in the static
        /// constructor.
        /// </summary>
        private static com.daltedor.utils.log.ILogger Log;
        /// <summary>
        /// Set by initAuthentication and used to look up the proxy data.
        /// </summary>
        protected internal static string RedirectUrl;
        /// <summary>
        /// Proxy that every retryWithProxy call here uses. It is replaced each time
        /// initAuthentication runs.
        /// </summary>
        protected internal static SiteWebProxyData GraphProxy;
    }
}
