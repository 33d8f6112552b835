/*
 * Keeps one HostInfo record per registered site URL and hands out the authentication cookies for
 * any URL under those sites, as an Eclipse executable extension. setInitializationData must run
 * before any site is registered: it reads the configuration fields, and it builds the dialog
 * manager and the message handler that HostInfo and the dialogs use. registerAuthentication and
 * addSiteUrl normalize the URL, note recursive prefixes and create or re-enable a cached HostInfo.
 * getCookies, refreshOnError, waitIfConnecting, onUserRefresh and getProperty each resolve a URL
 * back to a HostInfo through getHostInfo. HostInfo.getCookies in turn calls authenticate,
 * invokeOAuthOnUrl or invokeBrowserOnUrl here to obtain fresh cookies. The host table is guarded
 * by synchronized accessors and the recursive list by its own lock, while the static WinInet flags
 * are shared by every instance and set by whichever instance initializes last.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services.frontpage;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;
using org.eclipse.core.runtime;
using org.eclipse.swt.browser;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.cookieshelper
{
    public partial class BrowserCookies : java.lang.Object, com.daltedor.contentlibrary.ContentSiteCookieHandler, org.eclipse.core.runtime.IExecutableExtension
    {       
        private const String UseBrowserSuffix = "[usebrowser]";        
        /// <summary>
        /// Multiplier that turns the configured second values (_hideDialogInterval,
        /// _reconnectInterval) into the milliseconds that the dialog manager and shouldReconnect
        /// compare against.
        /// </summary>
        private const long MillInSeconds = 1000L;

        private static java.util.logging.Logger LOG = java.util.logging.Logger.getLogger(typeof(BrowserCookies).FullName);
        
        //Structures and lists
        private CaseInsensitiveHashTable _hostInfos;
        /// <summary>
        /// Normalized URLs registered as recursive; getHostInfo maps a matching requested URL onto
        /// one of these keys. The list also serves as its own lock object in every method that
        /// reads or changes it.
        /// </summary>
        private java.util.List _recursiveUrls;
        /// <summary>
        /// HTTP statuses handed to each LocationHandler; getInvalidHttpStatuses always puts 404
        /// first and then appends the configured ones.
        /// </summary>
        private java.util.List _invalidHttpStatuses;

        //Configation & preferences
        private bool _closeBrowser;
        private bool _closeEmptyBrowser;
        private bool _keepBrowserLastLocation;
        private bool _verifyCookiesBeforeClose;
        /// <summary>
        /// Both flags come from the one use-office-forms-authentication value; "skip" sets this
        /// flag and forces _useOfficeFormsAuth false, so at most one of the two is true.
        /// </summary>
        private bool _skipOfficeFormsAuth;
        private bool _useOfficeFormsAuth;
        private bool _fillOfficeFormsAuth;
        private String _fillOfficeFormsAuthUserFieldName;
        private String _fillOfficeFormsAuthPasswordFieldName;
        /// <summary>
        /// Host whose browser dialog is currently open; BrowserDialogManager sets it in checkIfOpen
        /// and clears it in finalizeDialogRun, both under the manager's lock, and it is null while
        /// no dialog is open.
        /// </summary>
        private BrowserCookies.HostInfo _browserHostOpen;
        private bool _strictUserValidation;
        /// <summary>
        /// Created only when _removeWininetCookies is on; HostInfo.getCookies clears the WinInet
        /// cookies of every URL in it before it shows a dialog.
        /// </summary>
        private java.util.List _removeWininetCookiesUrls;       
        private bool _initSitesFromSameHost;
        /// <summary>
        /// When true, refreshOnError treats HTTP 302 and 307 errors as a reason to refresh cookies.
        /// </summary>
        private bool _foundStatusTriggersCookieRefresh;

        /// <summary>
        /// Seconds after a successful connect during which HostInfo.shouldReconnect says no; 60
        /// unless configured.
        /// </summary>
        private long _reconnectInterval;
        private String _siteElementPath;
        private String _formsElementPath;
        /// <summary>
        /// Seconds handed, after conversion to milliseconds, to the dialog manager's execute call;
        /// the constructor and getLongAttributeValue both default it to 5.
        /// </summary>
        private long _hideDialogInterval;

        /// <summary>
        /// The single SWT Browser shared by all BrowserDialogEx instances; a dialog reuses it when
        /// it is live, and on close the dialog either disposes it or parks it on _hiddenShell.
        /// </summary>
        private Browser _liveBrowser;
        /// <summary>
        /// When set, HostInfo.getCookies returns only these pairs and skips every authentication
        /// path.
        /// </summary>
        private String[] _predefinedCookies;
        /// <summary>
        /// Null when the attribute is empty, in which case allowBrowserAuthentication lets every
        /// host use browser authentication.
        /// </summary>
        private String[] _allowedNetworks;
        private String _allowedNetworksSubnetMask;

        //Eclipse stuff
        private IConfigurationElement _configElement;
        private BrowserDialogManager _browserDialogManager;

        //Static configuations
        private static bool _neverRemoveWininetCookies;
        /// <summary>
        /// These statics are shared by all BrowserCookies instances; each call to
        /// setInitializationData overwrites them.
        /// </summary>
        private static bool _removeWininetCookies;      
        private static bool _refreshRemovesWininetCookies;

        //Suite messages handler
        private BrowserCookies.BrowserCookiesMessageHandler _bcHandler;

        /// <summary>
        /// Sets up only the collections and the default hide interval; the remaining configuration
        /// stays at its zero values until setInitializationData runs.
        /// </summary>
        public BrowserCookies()
        {
            this._hostInfos = new CaseInsensitiveHashTable();
            this._recursiveUrls = new java.util.ArrayList();
            this._invalidHttpStatuses = new java.util.ArrayList();
            this._hideDialogInterval = 5L;
        }

        private static string trimUrl(string url)
        {
            if (JTextUtil.notEmpty(url))
                url = url.Trim();
            while (JTextUtil.notEmpty(url) && url[url.Length - 1] == '/')
                url = url.Substring(0, url.Length - 1);
            if (!JTextUtil.isMultiline(url) && url.IndexOf('?') != -1)
                url = url.Substring(0, url.IndexOf('?'));
            return url;
        }

        /// <summary>
        /// Exact, case-insensitive lookup with no path walking, synchronized on this instance like
        /// the other table accessors; callers must pass an already normalized URL.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private BrowserCookies.HostInfo getCachedHostInfo(string url)
        {
            return (BrowserCookies.HostInfo)this._hostInfos.get(url);
        }

        /// <summary>
        /// Resolves any URL to the nearest enabled registered site. It normalizes the URL, replaces
        /// it with a matching recursive URL if one exists, then tries the URL and each shorter
        /// parent path in turn, returning the first enabled entry or null.
        /// </summary>
        private BrowserCookies.HostInfo getHostInfo(String url)
        {
            String originalUrl = url;
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies: calling getHostInfo('{0}')", new object[1]
        {
          url
        }));
            url = BrowserCookies.trimUrl(url);
            lock (this._recursiveUrls)
            {
            // Only the first matching recursive entry is used, and the loop stops at it.
            java.util.Iterator iterator = this._recursiveUrls.iterator();
            while (iterator.hasNext()) {
                String recursiveUrl = (String)iterator.next();
                if (JFileUtil.urlStartsWith(recursiveUrl, url))
                {
                    if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                        BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies: getHostInfo('{0}'). Found recursive url '{1}',", new object[2]
            {
              url,
              recursiveUrl
            }));
                    url = recursiveUrl;
                    break;
                }
            }
            }
            // Disabled entries are passed over, so a removed site lets a registered parent path
            // answer instead.
            while (true)
            {
                BrowserCookies.HostInfo hostInfo = getCachedHostInfo(url);
                if (hostInfo != null && hostInfo.isEnabled())
                {
                    if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                        BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies: finished getHostInfo('{0}'. Found hInfo of url '{1}') ", new object[2]
              {
                originalUrl,
                url
              }));
                    return hostInfo;
                }
                if (url.LastIndexOf('/') >= 8)
                    url = url.Substring(0, url.LastIndexOf('/'));
                else
                    break;
            }
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies: finished getHostInfo('{0}'. Didn't find any hInfo) ", new object[1]
        {
          originalUrl
        }));
            return null;
        }

        /// <summary>
        /// Returns a snapshot array so callers can iterate without holding the lock; disabled
        /// entries are included.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private BrowserCookies.HostInfo[] getCachedHostInfos()
        {
            return (BrowserCookies.HostInfo[])this._hostInfos.values().toArray(new BrowserCookies.HostInfo[0]);
        }

        /// <summary>
        /// Overwrites any entry already stored under the same case-insensitive key.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void setCachedHostInfo(BrowserCookies.HostInfo info, string url)
        {
            this._hostInfos.put(url, info);
        }

        /// <summary>
        /// Only "PropIsOffice365" is answered, as the string "true" or "false" taken from the flag
        /// set in authenticate; any other name or an unknown site yields null.
        /// </summary>
        public virtual object getProperty(string siteUrl, string propName)
        {
            String value = null;
            BrowserCookies.HostInfo hostInfo = this.getHostInfo(siteUrl);
            if (hostInfo != null && "PropIsOffice365".Equals(propName))
                value = java.lang.Boolean.toString(hostInfo._isOffice365);
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.getProperty: url: {0}, propName: {1}, retval: {2}", new object[3]
        {
          siteUrl,
          propName,
          value != null ? value : "null"
        }));
            return value;
        }

        private static bool getBooleanAttributeValue(IConfigurationElement elem, string attrName)
        {
            return BrowserCookies.getBooleanAttributeValue(elem, attrName, null);
        }

        private static string getAttributeValue(IConfigurationElement elem, string attrName)
        {
            return BrowserCookies.getAttributeValue(elem, attrName, null);
        }

        /// <summary>
        /// Lookup order: BrowserConfiguration.config for the attribute and property pair, then
        /// Eclipse preferences under attrName when attrName is not null, and both of these come
        /// back trimmed. Only when both give null is the raw extension attribute returned,
        /// untrimmed.
        /// </summary>
        private static string getAttributeValue(IConfigurationElement elem, string attrName, string propName)
        {
            String value = com.daltedor.common.BrowserConfiguration.config.getProperty(attrName, propName);
            if (value == null && attrName != null)
                value = Activator.getEclipsePreferences().get(attrName, null);
            if (value != null)
                return value.Trim();
            return elem.getAttribute(attrName);
        }

        /// <summary>
        /// Any failure, including a missing or non-numeric value, yields defValue; for example,
        /// "abc" for hide-dialog-interval gives 5.
        /// </summary>
        private static long getLongAttributeValue(IConfigurationElement elem, string attrName, long defValue)
        {
            try
            {
                return java.lang.Long.parseLong(BrowserCookies.getAttributeValue(elem, attrName));
            }
            catch (System.Exception)
            {
            }
            return defValue;
        }

        /// <summary>
        /// Splits the configured value on ';' or ',' and skips duplicates; an entry that does not
        /// parse is logged and ignored. Example: "500;404,503" leaves the list as 404, 500, 503.
        /// </summary>
        private void getInvalidHttpStatuses(IConfigurationElement elem)
        {
            this._invalidHttpStatuses.add(java.lang.Integer.valueOf(404));
            string attributeValue = BrowserCookies.getAttributeValue(elem, "invalid-http-status");
            if (!JTextUtil.notEmpty(attributeValue))
                return;
            foreach (string status in java.lang.String.instancehelper_split(attributeValue, "[;,]"))
            {
                try
                {
                    java.lang.Integer integer = java.lang.Integer.valueOf(status);
                    if (!this._invalidHttpStatuses.contains(integer))
                        this._invalidHttpStatuses.add(integer);
                }
                catch (java.lang.NumberFormatException)
                {
                    BrowserCookies.LOG.warning(new java.lang.StringBuilder().append("BrowserCookies.getInvalidHttpStatuses: value '").append(status).append("' is not valid HTTP status").toString());
                }
            }
        }

        /// <summary>
        /// Boolean.valueOf is true only for a case-insensitive "true", so a missing attribute reads
        /// as false.
        /// </summary>
        private static bool getBooleanAttributeValue(IConfigurationElement elem, string attrName, string propName)
        {
            return java.lang.Boolean.valueOf(BrowserCookies.getAttributeValue(elem, attrName, propName)).booleanValue();
        }

        /// <summary>
        /// Registers or updates a site under its normalized URL. An existing entry is updated in
        /// place and re-enabled, keeping its cookies and history; otherwise a new HostInfo is
        /// created and cached.
        /// </summary>
        public virtual void addSiteUrl(ExtLONG parent, string url, string id, SiteNetworkCredential creds, bool isRecursive, bool isBrowserAuthentication, ContentSiteSocialType sType, bool refreshUser)
        {
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.addSiteUrl: '{0}'", new object[1]
        {
          url
        }));
            url = BrowserCookies.trimUrl(url);
            lock (this._recursiveUrls)
            {
                if (isRecursive && !this._recursiveUrls.contains(url))
                    this._recursiveUrls.add(url);
            }
            BrowserCookies.HostInfo hostInfo = this.getCachedHostInfo(url);
            if (hostInfo != null)
            {
                // This check has to come before setBrowserAuthentication, because it compares the
                // host's old browser flag with the new one.
                if (sType == ContentSiteSocialType.SOCIAL && !hostInfo.isBrowserAuthentication() && isBrowserAuthentication)
                {
                    OAuthHelper.addPostponeKMSI(url);
                    Office365Configuration.setKMSI(url, true);
                }
                hostInfo.setParent(parent);
                hostInfo.setBrowserAuthentication(isBrowserAuthentication);
                hostInfo.enable();
                hostInfo.setNetworkCredentials(creds);
                hostInfo.setSiteConfigId(id);
                hostInfo.setSocialType(sType);
                hostInfo.setRefreshUser(refreshUser);
                // Runs after setSiteConfigId, so the prefix match uses the new id; when no host
                // matches and the type is MYSITE or FOLLOWED, state is copied from the SOCIAL
                // host.
                if (!hostInfo.tryInitWhenNotSwtBrowser() && (hostInfo.getSocialType() == ContentSiteSocialType.MYSITE || hostInfo.getSocialType() == ContentSiteSocialType.FOLLOWED))
                    hostInfo.initFromSocial();
                return;
            }
            // The HostInfo constructor performs the same inheritance from other hosts before the
            // entry is cached.
            hostInfo = new BrowserCookies.HostInfo(this, parent, url, id, creds, sType, isBrowserAuthentication, refreshUser);
            this.setCachedHostInfo(hostInfo, url);
        }

        /// <summary>
        /// Does not delete the entry: it drops the recursive prefix, tries to clear the cookies and
        /// disables the host. addSiteUrl can re-enable it later. refreshedCookies(false) clears
        /// nothing while the host is inside its reconnect window.
        /// </summary>
        public virtual void removeSiteUrl(string url)
        {
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.removeSiteUrl: '{0}'", new object[1]
        {
          url
        }));
            url = BrowserCookies.trimUrl(url);
            lock (this._recursiveUrls)
            {
                this._recursiveUrls.remove(url);
            }
            BrowserCookies.HostInfo cachedHostInfo = this.getCachedHostInfo(url);
            if (cachedHostInfo == null)
                return;
            cachedHostInfo.refreshedCookies(false);
            cachedHostInfo.disable();
        }

        /// <summary>
        /// Returns the first SOCIAL entry in snapshot order, enabled or not, or null when there is
        /// none.
        /// </summary>
        private BrowserCookies.HostInfo getSocialHostInfo()
        {
            BrowserCookies.HostInfo[] cachedHostInfos = this.getCachedHostInfos();
            int index = 0;
            int length = cachedHostInfos.Length;
            while (index < length)
            {
                BrowserCookies.HostInfo hostInfo = cachedHostInfos[index];
                if (hostInfo.getSocialType() == ContentSiteSocialType.SOCIAL)
                    return hostInfo;
                ++index;
            }
            return null;
        }

        /// <summary>
        /// Tries to obtain cookies directly for hosts that isOffice365Url accepts; it returns false
        /// at once when forms authentication is set to skip or the URL is not accepted.
        /// </summary>
        private bool authenticate(WebRequestProvider requestProvider, BrowserCookies.HostInfo hInfo)
        {
            BrowserCookies.LOG.fine("BrowserCookies.authenticate: Getting cookies after browser is done.");
            if (this._skipOfficeFormsAuth || !Office365AuthHelpers.isOffice365Url(hInfo.getUrl()))
                return false;
            // Clears the cached cookies and, where allowed, the WinInet cookies before fetching,
            // unless the host is still inside its reconnect window.
            hInfo.refreshedCookies(true);
            OfficeFormsResult cookies = WebHelpers.getCookies(requestProvider, hInfo.getUrl());
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(new java.lang.StringBuilder().append("BrowserCookies.authenticate: result status = ").append(cookies.httpStatus).toString());
            hInfo._isOffice365 = requestProvider.isTrue("PropIsOffice365");
            // HTTP 200 without saveForcefully counts as success, and nothing is stored.
            if (cookies.httpStatus == 200 && !cookies.saveForcefully)
                return true;
            if (!OAuthHelper.isAuthenticated(cookies.data))
            {
                BrowserCookies.LOG.fine("BrowserCookies.authenticate: isAuthenticated: false");
                return false;
            }
            // Each returned cookie is stored under the first name that getCookieNames finds in it.
            foreach (String cookie in cookies.data)
                OAuthHelper.setCookie(hInfo.getUrl(), cookie, OAuthHelper.getCookieNames(cookie)[0]);
            BrowserCookies.LOG.fine("BrowserCookies.authenticate: returns true");
            return true;
        }

        /// <summary>
        /// Runs the OAuth or forms sign-in for a host through an AuthenticationContext built from
        /// the host and location handler. It returns true when cookies are valid or were refreshed.
        /// When strict validation finds no token user, it returns false.
        /// </summary>
        private bool invokeOAuthOnUrl(WebRequestProvider requestProvider, BrowserCookies.HostInfo hInfo, JWebUtil.LocationHandler locHandler, bool refreshAccess)
        {
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.invokeOAuthOnUrl: connecting browser to {0}", new object[1]
        {
          hInfo.getUrl()
        }));
            AuthenticationContext authenticationContext = new AuthenticationContext();
            authenticationContext.SiteUrl = hInfo.getUrl();
            authenticationContext.TargetUrl = locHandler.getTargetUrl();
            authenticationContext.OptionalStartUrl = locHandler.getStartUrl();
            // FormsUrl is the site URL followed by the configured forms-element-path.
            authenticationContext.FormsUrl = new java.lang.StringBuilder().append(authenticationContext.SiteUrl).append(this._formsElementPath).toString();
            authenticationContext.LoginPrompt = null;
            // Single sign-on is requested only for the SOCIAL host.
            authenticationContext.SSO = hInfo.getSocialType() == ContentSiteSocialType.SOCIAL;
            authenticationContext.ParentHwnd = hInfo.getParent() == null ? null : java.lang.String.valueOf(hInfo.getParent().value);
            authenticationContext.FromAddCloud = false;
            authenticationContext.Title = hInfo.getTitle();
            int validCookies = locHandler.hasValidCookies() ? 1 : 0;
            // When the site needs KMSI and it was not postponed, the WinInet cookies of the site
            // and its login URL are wiped and the flag is reset, which forces the refresh below
            // even if cookies looked valid.
            if (!OAuthHelper.postponeKMSI(authenticationContext.SiteUrl) && Office365Configuration.requiresKMSI(authenticationContext.SiteUrl) && !BrowserCookies._neverRemoveWininetCookies)
            {
                OAuthHelper.removeWininetCookies(authenticationContext.SiteUrl);
                OAuthHelper.removeWininetCookies(Office365AuthHelpers.getAzureLoginUrl(authenticationContext.SiteUrl));
                Office365Configuration.setKMSI(authenticationContext.SiteUrl, false);
                validCookies = 0;
            }
            // refreshCookies is called only when no valid cookies are present; otherwise the
            // result is success at once.
            int cookies = validCookies == 0 ? (!OAuthHelper.refreshCookies(authenticationContext, requestProvider) ? 0 : 1) : 1;
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.invokeOAuthOnUrl cookies result: {0}", new object[1]
        {
          java.lang.Boolean.valueOf(cookies != 0)
        }));
            // With refreshAccess, the user is read from the cookies and passed as the login hint
            // to refresh the access token.
            if (cookies != 0 && refreshAccess)
            {
                java.util.List cookieList = (java.util.List)JTextUtil.valOrDefault(hInfo.getCachedCookies(), OAuthHelper.getWinInetCookies(authenticationContext.SiteUrl));
                string currentUser = Office365AuthHelpers.getCurrentUser(requestProvider, authenticationContext.SiteUrl, JWebUtil.getCookiesArray(cookieList));
                if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                    BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.invokeOAuthOnUrl cookie user : {0}", new object[1]
          {
            currentUser != null ? currentUser : "null"
          }));
                authenticationContext.LoginHint = currentUser;
                OAuthHelper.refreshAccess(authenticationContext, false);
                // If Microsoft Graph still needs an authentication refresh after refreshAccess,
                // SSO features are switched off.
                if (MicrosoftGraphAuthentication.requiresAuthenticationRefresh(authenticationContext.SiteUrl, authenticationContext.SSO))
                {
                    OAuthHelper.setSsoFeaturesEnabled(false);
                }
                // Strict validation fails the call only when the token has no "upn" claim; a
                // mismatching user is logged and shown in a warning, but the result stays
                // successful.
                if (this._strictUserValidation && JTextUtil.notEmpty(currentUser))
                {
                    string fromAccessToken = MicrosoftGraphAuthentication.getParamFromAccessToken(authenticationContext.SiteUrl, authenticationContext.SSO, "upn");
                    if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                        BrowserCookies.LOG.fine( JTextUtil.format("BrowserCookies.invokeOAuthOnUrl token user : {0}",new object[1]
          {
            fromAccessToken != null ? fromAccessToken : "null"
          }));
                    if (JTextUtil.IsNullOrEmpty(fromAccessToken))
                    {
                        BrowserCookies.LOG.severe(JTextUtil.format("BrowserCookies.invokeOAuthOnUrl cookie user '{0}' not connected to Azure AD", new object[1]
            {
              currentUser
            }));
                        cookies = 0;
                    }
                    else if (!string.Equals(fromAccessToken, currentUser, StringComparison.OrdinalIgnoreCase))
                    {
                        BrowserCookies.LOG.severe(JTextUtil.format("BrowserCookies.invokeOAuthOnUrl token user '{0}' does not match cookie user '{1}'", new object[2]
            {
              fromAccessToken,
              currentUser
            }));
                        string message = JTextUtil.format(CommonMessages.UserMismatcRetryhDialogText, new object[3]
            {
              authenticationContext.SiteUrl,
              currentUser,
              fromAccessToken
            });
                        JUIUtil.openWarningMessageBox(CommonMessages.MSGraphDialogTitle, message, null);
                    }
                }
            }
            // Cookies returned in the context replace the host's cached list only on success.
            if (cookies != 0 && JTextUtil.notEmpty(authenticationContext.Cookies))
                hInfo.setCookies(JWebUtil.parseCookies(authenticationContext.Cookies));
            return cookies != 0;
        }

        /// <summary>
        /// Shows the embedded browser dialog for a host and always returns true;
        /// HostInfo.getCookies afterwards reads whatever WinInet cookies the dialog left. An
        /// invalid site URL skips the dialog.
        /// </summary>
        private bool invokeBrowserOnUrl(WebRequestProvider requestProvider, BrowserCookies.HostInfo hInfo, JWebUtil.LocationHandler locHandler)
        {
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.invokeBrowserOnUrl: connecting browser to {0}", new object[1]
        {
          hInfo.getUrl()
        }));
            if (!locHandler.isValidSiteurl())
            {
                if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                    BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.invokeBrowserOnUrl: site URL is not valid: {0}", new object[1]
          {
            hInfo.getUrl()
          }));
                return true;
            }
            // Example: the default 5-second hide interval becomes 5000 ms. The first array carries
            // the host used by checkIfOpen, and the second gives createDialog its location
            // handler, host and shell, where the shell is null.
            this._browserDialogManager.execute(this._hideDialogInterval * BrowserCookies.MillInSeconds, new object[1] { hInfo }, new object[3]
      {
        locHandler,
        hInfo,
        null
      });
            BrowserCookies.LOG.fine("BrowserCookies.invokeBrowserOnUrl: succeeded");
            return true;
        }

        /// <summary>
        /// An URL that resolves to no enabled host gets an empty array rather than null.
        /// </summary>
        public virtual KeyValue[] getCookies(WebRequestProvider requestProvider, string url)
        {
            BrowserCookies.HostInfo hostInfo = this.getHostInfo(url);
            if (hostInfo == null)
                return new KeyValue[0];
            else
                return hostInfo.getCookies(requestProvider);
        }

        /// <summary>
        /// Collects the distinct URLs of all other cached hosts, lets
        /// WebHelpers.getMatchingUrlByHost pick one with the same host as url, and resolves that
        /// pick through getHostInfo; it returns null when nothing matches.
        /// </summary>
        private BrowserCookies.HostInfo getUrlInfoWithTheSameHost(BrowserCookies.HostInfo excludedInfo, string url)
        {
            java.util.ArrayList urls = new java.util.ArrayList();
            BrowserCookies.HostInfo[] cachedHostInfos = this.getCachedHostInfos();
            int index = 0;
            int length = cachedHostInfos.Length;
            while (index < length)
            {
                BrowserCookies.HostInfo hostInfo = cachedHostInfos[index];
                if (hostInfo != excludedInfo && !urls.contains(hostInfo.getUrl()))
                    urls.add(hostInfo.getUrl());
                ++index;
            }
            string matchingUrlByHost = WebHelpers.getMatchingUrlByHost((string[])urls.toArray(new string[urls.size()]), url);
            return JTextUtil.notEmpty(matchingUrlByHost) ? this.getHostInfo(matchingUrlByHost) : null;
        }

        /// <summary>
        /// Stamps the host's refresh time, so its next shouldReconnect call returns true.
        /// </summary>
        public virtual void onUserRefresh(string url)
        {
            BrowserCookies.HostInfo hostInfo = this.getHostInfo(url);
            if (hostInfo != null)
                hostInfo.onUserRefresh();
        }

        /// <summary>
        /// Decides whether an error warrants new cookies, then asks the host to refresh them.
        /// Refresh is wanted for HTTP 403 or the specific error code. 302 and 307 also count when
        /// _foundStatusTriggersCookieRefresh is set. So do a FrontPageException with the listed
        /// status and an invalid-operation exception that is not a web exception.
        /// </summary>
        public virtual bool refreshOnError(string url, System.Exception e)
        {
            BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.refreshOnError: '{0}'", new object[1]
        {
          url
        }));
            BrowserCookies.HostInfo hostInfo = this.getHostInfo(url);
            if (hostInfo == null)
                return false;
            int statusCode = ExceptionUtils.getStatusCode(e);
            int refresh = statusCode == 403 || ExceptionUtils.getErrorCode(e) == -2147024891 ? 1 : 0;
            if (statusCode == 302 || statusCode == 307)
            {
                if (this._foundStatusTriggersCookieRefresh)
                    refresh = 1;
            }
            if (refresh == 0 && e is FrontPageException)
                refresh = ((FrontPageException)e).getStatus().Status == 917656L ? 1 : 0;
            // Keeps an earlier decision to refresh, and otherwise turns it on only for an
            // invalid-operation exception that is not a web exception.
            refresh = refresh == 0 && (!ExceptionUtils.isInvalidOperationException(e) || ExceptionUtils.isWebException(e)) ? 0 : 1;
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.refreshOnError: refresh = {0}", new object[1]
        {
          java.lang.Boolean.valueOf(refresh != 0)
        }));
            // Even when a refresh is wanted, the result is false while the host is inside its
            // reconnect window. Example: a 403 30 s after a connect, with a 60 s interval and no
            // user refresh since, returns false.
            return refresh != 0 && hostInfo.refreshedCookies(false);
        }

        public virtual bool waitIfConnecting(string url)
        {
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.waitIfConnecting: '{0}'", new object[1]
        {
          url
        }));
            BrowserCookies.HostInfo hostInfo = this.getHostInfo(url);
            if (hostInfo == null)
            {
                BrowserCookies.LOG.fine("BrowserCookies.waitIfConnecting: return false");
                return false;
            }
            // With the SWT browser the call waits for this host's dialog to close; otherwise it
            // waits on the host's latch, which returns false when no latch was set.
            int waited = !com.daltedor.common.OAuthHelper.useSwtBrowser() ? (hostInfo.awaitInitialization() ? 1 : 0) : (_browserDialogManager.waitForDialogClose(false, hostInfo) ? 1 : 0);
            if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.waitIfConnecting: return {0}", new object[1]
        {
          java.lang.Boolean.valueOf(waited != 0)
        }));
            return waited != 0;
        }

        /// <summary>
        /// True only when getProperty returns exactly the string "true".
        /// </summary>
        public virtual bool isTrue(string siteUrl, string propName)
        {
            object value = this.getProperty(siteUrl, propName);
            if (value != null && value.Equals(java.lang.Boolean.TRUE.toString()))
                return true;
            return false;
        }

        /// <summary>
        /// Eclipse entry point that reads every setting through getAttributeValue; it must finish
        /// before any HostInfo is created, since the HostInfo constructor reads _configElement and
        /// the field-name defaults.
        /// </summary>
        public virtual void setInitializationData(IConfigurationElement elem, string name, object ignore)
        {
            this._configElement = elem;
            this._closeEmptyBrowser = BrowserCookies.getBooleanAttributeValue(elem, "close-empty-browser");
            this._verifyCookiesBeforeClose = BrowserCookies.getBooleanAttributeValue(elem, "verify-cookies-before-close");
            string officeFormsAuth = BrowserCookies.getAttributeValue(elem, "use-office-forms-authentication");
            this._skipOfficeFormsAuth = string.Equals("skip", officeFormsAuth, StringComparison.OrdinalIgnoreCase);
            this._useOfficeFormsAuth = !this._skipOfficeFormsAuth && JTextUtil.isTrue(officeFormsAuth);
            this._fillOfficeFormsAuth = BrowserCookies.getBooleanAttributeValue(elem, "fill-office-forms-authentication");
            // Global form field names, "UserName" and "Password" when not configured; HostInfo can
            // override them per top-level site.
            this._fillOfficeFormsAuthUserFieldName = BrowserCookies.getAttributeValue(elem, "fill-office-forms-authentication", "user-field-name");
            if (JTextUtil.IsNullOrEmpty(this._fillOfficeFormsAuthUserFieldName))
                this._fillOfficeFormsAuthUserFieldName = "UserName";
            this._fillOfficeFormsAuthPasswordFieldName = BrowserCookies.getAttributeValue(elem, "fill-office-forms-authentication", "password-field-name");
            if (JTextUtil.IsNullOrEmpty(this._fillOfficeFormsAuthPasswordFieldName))
                this._fillOfficeFormsAuthPasswordFieldName = "Password";
            this._initSitesFromSameHost = BrowserCookies.getBooleanAttributeValue(elem, "init-cookies-from-same-host");
            BrowserCookies._neverRemoveWininetCookies = BrowserCookies.getBooleanAttributeValue(elem, "never-remove-wininet-cookies");
            BrowserCookies._refreshRemovesWininetCookies = BrowserCookies.getBooleanAttributeValue(elem, "refresh-removes-wininet-cookies");
            string removeOnStart = BrowserCookies.getAttributeValue(elem, "remove-wininet-cookies-on-start");
            // Removing WinInet cookies on start is on when the attribute is empty or true, and off
            // only for other values.
            BrowserCookies._removeWininetCookies = JTextUtil.IsNullOrEmpty(removeOnStart) || JTextUtil.isTrue(removeOnStart);
            if (BrowserCookies._removeWininetCookies)
            {
                this._removeWininetCookiesUrls = new java.util.ArrayList();
                // The list starts with the login URL of every Azure application, then adds the
                // configured ';'-separated URLs, trimmed and without duplicates.
                foreach (AzureApplicationInfo applicationInfo in AzureApplicationInfo.getAzureApplicatios())
                    this._removeWininetCookiesUrls.add(applicationInfo.LoginUrl);
                string removeUrls = BrowserCookies.getAttributeValue(elem, "remove-wininet-cookies-on-start", "url");
                if (JTextUtil.notEmpty(removeUrls))
                {
                    foreach (string item in java.lang.String.instancehelper_split(removeUrls, ";"))
                    {
                        string removeUrl = item.Trim();
                        if (!this._removeWininetCookiesUrls.contains(removeUrl))
                            this._removeWininetCookiesUrls.add(removeUrl);
                    }
                }
            }
            this._strictUserValidation = BrowserCookies.getBooleanAttributeValue(elem, "strict-user-validation");
            this._siteElementPath = BrowserCookies.getAttributeValue(elem, "site-element-path");
            this._formsElementPath = BrowserCookies.getAttributeValue(elem, "forms-element-path");
            this._closeBrowser = BrowserCookies.getBooleanAttributeValue(elem, "close-browser-with-dialog");
            this._keepBrowserLastLocation = BrowserCookies.getBooleanAttributeValue(elem, "keep-browser-last-location");
            this._foundStatusTriggersCookieRefresh = BrowserCookies.getBooleanAttributeValue(elem, "found-status-triggers-cookie-refresh");
            this._hideDialogInterval = BrowserCookies.getLongAttributeValue(elem, "hide-dialog-interval", 5L);
            this._reconnectInterval = BrowserCookies.getLongAttributeValue(elem, "reconnect-interval", 60L);
            this.getInvalidHttpStatuses(elem);
            string allowedNetworks = BrowserCookies.getAttributeValue(elem, "allowed-networks");
            this._allowedNetworks = JTextUtil.notEmpty(allowedNetworks) ? java.lang.String.instancehelper_split(allowedNetworks, "[,;]") : null;
            this._allowedNetworksSubnetMask = BrowserCookies.getAttributeValue(elem, "allowed-networks-subnet-mask");
            string predefinedCookies = BrowserCookies.getAttributeValue(elem, "predefined-cookies");
            if (JTextUtil.notEmpty(predefinedCookies))
                this._predefinedCookies = java.lang.String.instancehelper_split(predefinedCookies, "; *");
            // Created last; the message handler registers itself with the global listener as soon
            // as it is constructed.
            this._browserDialogManager = new BrowserCookies.BrowserDialogManager(this);
            this._bcHandler = new BrowserCookies.BrowserCookiesMessageHandler(this);
        }

        /// <summary>
        /// CUSTOM and BROWSER register the site, with browser authentication only for BROWSER;
        /// every other type removes it. parent must be an ExtLONG or null, or the cast throws.
        /// </summary>
        public virtual void registerAuthentication(object parent, string siteURL, string siteConfigId, com.daltedor.contentlibrary.SiteNetworkCredential creds, com.daltedor.contentlibrary.AuthenticationType auth, com.daltedor.contentlibrary.ContentSiteSocialType sType, bool isRecursive, bool refreshUser)
        {
            if (auth == AuthenticationType.CUSTOM || auth == AuthenticationType.BROWSER)
                this.addSiteUrl((com.daltedor.common.ExtLONG)parent, siteURL, siteConfigId, creds, isRecursive, auth == AuthenticationType.BROWSER, sType, refreshUser);
            else
                this.removeSiteUrl(siteURL);
        }

        /// <summary>
        /// With forceKMSI, for URLs that isOffice365Url accepts, the WinInet cookies of the
        /// matching Azure login URL are also removed.
        /// </summary>
        public virtual void unregisterAuthentication(string url, bool forceKMSI)
        {
            this.removeSiteUrl(url);
            if (!forceKMSI || !Office365AuthHelpers.isOffice365Url(url))
                return;
            OAuthHelper.removeWininetCookies(Office365AuthHelpers.getAzureLoginUrl(url));
        }
    }
}
