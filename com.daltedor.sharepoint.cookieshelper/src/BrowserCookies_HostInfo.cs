/*
 * Holds the per-site state behind cookie retrieval. That state is the cached cookie list, browsing
 * history, refresh and connect timestamps, credentials, form field names and an initialization
 * latch. getCookies is the main path: it returns predefined or cached cookies while no reconnect
 * is due. Otherwise it tries forms authentication, a sign-in dialog or OAuth through the owning
 * BrowserCookies, then reloads WinInet cookies into the cache. New or updated hosts inherit
 * cookies and field names from a host whose site config id is a prefix, or from the SOCIAL host.
 * Cookie-cache access is synchronized on the instance.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.sharepoint.services.microsoftgraph;
using java.util;
using java.util.concurrent;

namespace com.daltedor.sharepoint.cookieshelper
{
    public partial class BrowserCookies
    {
        public class HostInfo : java.lang.Object, IHostInfo
        {
            internal BrowserCookies bc;
            private String _url;
            private String _siteConfigId;
            /// <summary>
            /// Every location the dialog browser visited; refreshedCookies removes WinInet cookies
            /// for each of them and then clears the set.
            /// </summary>
            private HashSet _browsingHistory;
            /// <summary>
            /// Millisecond timestamps: onUserRefresh sets _lastRefresh, and getCookies sets
            /// _lastConnect after a sign-in attempt; shouldReconnect compares the two.
            /// </summary>
            private long _lastRefresh;
            private long _lastConnect;
            /// <summary>
            /// From the UseCachedCookies property; while false, hasCachedCookies is always false
            /// and the cached list is ignored.
            /// </summary>
            private volatile bool _useCachedCookies;
            private List _cachedCookies;
            private bool _enabled;
            private bool _isBrowserAuthentication;
            /// <summary>
            /// Starts at -1; only getLoginResult and setLoginResult touch it here.
            /// </summary>
            private int _loginResult;
            internal bool _isOffice365;
            private ContentSiteSocialType _socialType;
            private BrowserCookies.HostInfoSiteCredentials _cred;
            private String _userFieldName;
            private String _passwordFieldName;
            private ExtLONG _parent;
            /// <summary>
            /// Null until setLatch; awaitInitialization returns false without waiting while it is
            /// null.
            /// </summary>
            private CountDownLatch _latch;
            private bool _refreshUser;

            /// <summary>
            /// Field names are read before any inheritance, so initFromOther fills only the blanks
            /// and the global defaults come last. _siteConfigId is set before
            /// tryInitWhenNotSwtBrowser, which matches on it.
            /// </summary>
            public HostInfo(BrowserCookies bc, ExtLONG parent, String url, String id, SiteNetworkCredential siteCredentials, ContentSiteSocialType sType, bool isBrowserAuthentication, bool refreshUser)
            {
                this.bc = bc;
                this._browsingHistory = new HashSet();
                this._url = url;
                this._enabled = true;
                this._isBrowserAuthentication = isBrowserAuthentication;
                this._cred = new BrowserCookies.HostInfoSiteCredentials(bc, siteCredentials);
                this._siteConfigId = id;
                this._loginResult = -1;
                this._socialType = sType;
                this._parent = parent;
                // Per-site override key, the attribute name followed by a backslash and the
                // top-level site URL returned by JWebUtil.getTopLevelSiteURL.
                String networkHierarchyConfig = JTextUtil.format("fill-office-forms-authentication\\{0}", new object[1] { JWebUtil.getTopLevelSiteURL(this._url) });
                this._userFieldName = BrowserCookies.getAttributeValue(bc._configElement, networkHierarchyConfig, "user-field-name");
                this._passwordFieldName = BrowserCookies.getAttributeValue(bc._configElement, networkHierarchyConfig, "password-field-name");
                this._useCachedCookies = JTextUtil.isTrue(BrowserCookies.getAttributeValue(bc._configElement, null, "UseCachedCookies"), true);
                this._refreshUser = refreshUser;
                if (!this.tryInitWhenNotSwtBrowser() && (this._socialType == ContentSiteSocialType.MYSITE || this._socialType == ContentSiteSocialType.FOLLOWED))
                    this.initFromSocial();
                if (JTextUtil.IsNullOrEmpty(this._userFieldName))
                    this._userFieldName = bc._fillOfficeFormsAuthUserFieldName;
                if (!JTextUtil.IsNullOrEmpty(this._passwordFieldName))
                    return;
                this._passwordFieldName = bc._fillOfficeFormsAuthPasswordFieldName;
            }

            public virtual void setNetworkCredentials(SiteNetworkCredential creds)
            {
                this._cred.setCredentials(creds);
            }

            public virtual bool isEnabled()
            {
                return this._enabled;
            }

            /// <summary>
            /// Returns the cookies for this host, signing in first when a reconnect is due and
            /// nothing is cached.
            /// </summary>
            public virtual KeyValue[] getCookies(WebRequestProvider requestProvider)
            {
                BrowserCookies.LOG.fine("BrowserCookies.getCookies: Enter");
                // Predefined cookies bypass the cache and all sign-in; an entry for which
                // parseCookiePair returns null stays null in the array.
                if (this.bc._predefinedCookies != null)
                {
                    KeyValue[] keyValueArray = new KeyValue[this.bc._predefinedCookies.Length];
                    for (int index = 0; index < this.bc._predefinedCookies.Length; ++index)
                    {
                        keyValueArray[index] = JWebUtil.parseCookiePair(this.bc._predefinedCookies[index]);
                        if (keyValueArray[index] != null && BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                            BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.getCookies: used predefined cookie {0} with value {1}", new object[2]
                {
                  keyValueArray[index].key,
                  keyValueArray[index].value
                }));
                    }
                    BrowserCookies.LOG.fine("BrowserCookies.getCookies: Returning with predefined cookies.");
                    return keyValueArray;
                }
                else
                {
                    // Starts from the cached list, or from the WinInet cookies when
                    // getCachedCookies gives null.
                    List cookies = (List)JTextUtil.valOrDefault(this.getCachedCookies(), OAuthHelper.getWinInetCookies(this.getUrl()));
                    // Example: a connect 20 s ago with a 60 s interval and no user refresh since
                    // means no reconnect, so the current list is returned without any sign-in.
                    if (!this.shouldReconnect() || this.hasCachedCookies())
                    {
                        BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.getCookies: returning (shouldReconnect()={0} hasCachedCookies()={1}", new object[2]
              {
                java.lang.Boolean.valueOf(this.shouldReconnect()),
                java.lang.Boolean.valueOf(this.hasCachedCookies())
              }));
                        return (KeyValue[])cookies.toArray(new KeyValue[0]);
                    }
                    else
                    {
                        JWebUtil.LocationHandler locationHandler = new JWebUtil.LocationHandler(requestProvider, this.getUrl(), this.bc._formsElementPath, this.bc._siteElementPath, this.bc._closeEmptyBrowser, this.bc._invalidHttpStatuses, this.bc._skipOfficeFormsAuth, this.bc._useOfficeFormsAuth, cookies);
                        if (!locationHandler.isValidSiteurl())
                        {
                            BrowserCookies.LOG.fine("BrowserCookies.getCookies: return with invalid site URL");
                            return new KeyValue[0];
                        }
                        else
                        {
                            // connected starts as 1 only when nothing is cached but the handler
                            // sees valid cookies, which makes the reload below put them into the
                            // cache.
                            int connected = !JColl.isNullOrEmpty(this.getCachedCookies()) || !locationHandler.hasValidCookies() ? 0 : 1;
                            // Forms authentication is tried only for hosts without browser
                            // authentication that lack valid cookies.
                            int formsAuth = !locationHandler.hasValidCookies() && !this.isBrowserAuthentication() ? 1 : 0;
                            if (formsAuth != 0)
                                connected = this.bc.authenticate(requestProvider, this) ? 1 : 0;
                            int useModernDialog = OAuthHelper.useModernAuthDialog(this.getUrl()) ? 1 : 0;
                            int useOauth = useModernDialog != 0 && OAuthHelper.ssoFeaturesEnabled() && this.getSocialType() == ContentSiteSocialType.SOCIAL ? 1 : 0;
                            // The dialog is needed for browser-authenticated hosts in an allowed
                            // network that lack valid cookies. The SOCIAL host on the OAuth path
                            // also needs it while Microsoft Graph still requires a refresh.
                            int showDialog = this.isBrowserAuthentication() && this.allowBrowserAuthentication() && (!locationHandler.hasValidCookies() || useOauth != 0 && this.getSocialType() == ContentSiteSocialType.SOCIAL && MicrosoftGraphAuthentication.requiresAuthenticationRefresh(this.getUrl(), true)) ? 1 : 0;
                            BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.getCookies: Before dialog: showDialog={0} (useOauth={1}, hasValidCookies={2})", new object[3]
                {
                  java.lang.Boolean.valueOf(showDialog != 0),
                  java.lang.Boolean.valueOf(useOauth != 0),
                  java.lang.Boolean.valueOf(locationHandler.hasValidCookies())
                }));
                            if (showDialog != 0)
                            {
                                // Before a dialog, for URLs that isOffice365Url accepts, the
                                // WinInet cookies of every configured login URL and of the site
                                // are wiped, unless never-remove is set.
                                if (BrowserCookies._removeWininetCookies && Office365AuthHelpers.isOffice365Url(this.getUrl()) && !BrowserCookies._neverRemoveWininetCookies)
                                {
                                    java.util.Iterator iterator = this.bc._removeWininetCookiesUrls.iterator();
                                    while (iterator.hasNext())
                                    {
                                        String url = (String)iterator.next();
                                        OAuthHelper.removeWininetCookies(url);
                                    }
                                    OAuthHelper.removeWininetCookies(this.getUrl());
                                }
                                BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.getCookies: Opening dialog: useModernDialog={0} _fillOfficeFormsAuth={1}", new object[2]
                  {
                    java.lang.Boolean.valueOf(useModernDialog != 0),
                    java.lang.Boolean.valueOf(this.bc._fillOfficeFormsAuth)
                  }));
                                // The modern dialog or fill-forms setting chooses the OAuth path,
                                // with access refresh only when useOauth is on; otherwise the
                                // embedded browser dialog is used.
                                connected = (useModernDialog != 0 || this.bc._fillOfficeFormsAuth ? this.bc.invokeOAuthOnUrl(requestProvider, this, locationHandler, useOauth != 0) : this.bc.invokeBrowserOnUrl(requestProvider, this, locationHandler)) ? 1 : 0;
                            }
                            BrowserCookies.LOG.fine("BrowserCookies.getCookies: getting cookies for getCookies");
                            // Locks the instance, as the synchronized cache methods do, so the
                            // reload and cache update happen as one step.
                            lock (this)
                            {
                                bool hadFedAuth = this.hasFedAuth(cookies);
                                // WinInet cookies are reloaded after a successful sign-in or when
                                // the list is empty; only a non-empty result replaces the cache.
                                if (connected != 0 || JColl.isNullOrEmpty(cookies))
                                {
                                    cookies = OAuthHelper.getWinInetCookies(this._url);
                                    if (JColl.hasElements(cookies))
                                        this.setCookies(cookies);
                                }
                                // The connect time is stamped after a dialog or forms attempt
                                // unless a FedAuth cookie present before is gone afterwards; in
                                // that case the next call is not held off by the reconnect window.
                                if ((showDialog != 0 || formsAuth != 0) && (!hadFedAuth || this.hasFedAuth(cookies)))
                                    this._lastConnect = java.lang.System.currentTimeMillis();
                                if (BrowserCookies.LOG.isLoggable(java.util.logging.Level.FINE))
                                    BrowserCookies.LOG.fine(JTextUtil.format("BrowserCookies.getCookies: result len of getting cookies: {0}", new object[1]
                      {
                        java.lang.Integer.valueOf(cookies.size())
                      }));
                            }
                            return (KeyValue[])cookies.toArray(new KeyValue[0]);
                        }
                    }
                }
            }

            public virtual ContentSiteSocialType getSocialType()
            {
                return this._socialType;
            }

            public virtual string getUrl()
            {
                return this._url;
            }

            public virtual ExtLONG getParent()
            {
                return this._parent;
            }

            public virtual String getTitle()
            {
                return JTextUtil.format("{0} - {1}", new object[2] { this.getUrl(), Messages.BrowserAuthentication });
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            public virtual List getCachedCookies()
            {
                // Null whenever hasCachedCookies is false, including when cached cookies are
                // turned off.
                return !this.hasCachedCookies() ? null : this._cachedCookies;
            }

            /// <summary>
            /// Inside the reconnect window it does nothing and returns false. Otherwise it deletes
            /// WinInet cookies for the site and its history when asked or globally configured, and
            /// never when never-remove is set. It then clears the history and the cache and returns
            /// true.
            /// </summary>
            public virtual bool refreshedCookies(bool removeWininetCookies)
            {
                lock (this)
                {
                    if (!this.shouldReconnect())
                        return false;
                    if ((removeWininetCookies || BrowserCookies._refreshRemovesWininetCookies) && !BrowserCookies._neverRemoveWininetCookies)
                    {
                        OAuthHelper.removeWininetCookies(this._url);
                        java.util.Iterator iterator = this._browsingHistory.iterator();
                        while (iterator.hasNext())
                        {
                            String visitedUrl = (String)iterator.next();
                            OAuthHelper.removeWininetCookies(visitedUrl);
                        }
                    }
                    this._browsingHistory.clear();
                    this.setCookies(null);
                }
                return true;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            public virtual void onUserRefresh()
            {
                // A refresh time at or after the last connect makes shouldReconnect return true
                // until the next connect is stamped.
                this._lastRefresh = java.lang.System.currentTimeMillis();
            }

            public virtual bool isBrowserAuthentication()
            {
                return this._isBrowserAuthentication;
            }

            public virtual void setParent(ExtLONG p)
            {
                this._parent = p;
            }

            public virtual void setBrowserAuthentication(bool isBrowserAuthentication)
            {
                // Turning browser authentication on while cookies are cached clears them and their
                // WinInet copies, subject to the reconnect window.
                if (!this._isBrowserAuthentication && isBrowserAuthentication && this.hasCachedCookies())
                    this.refreshedCookies(true);
                this._isBrowserAuthentication = isBrowserAuthentication;
            }

            public virtual void enable()
            {
                this._enabled = true;
            }

            public virtual void setSiteConfigId(String id)
            {
                this._siteConfigId = id;
            }

            public virtual void setSocialType(ContentSiteSocialType type)
            {
                this._socialType = type;
            }

            public virtual void setRefreshUser(bool refreshUser)
            {
                this._refreshUser = refreshUser;
            }

            public virtual void disable()
            {
                // getHostInfo passes over disabled hosts, but the entry and its cookies stay in
                // the table.
                this._enabled = false;
            }

            /// <summary>
            /// Blocks until the latch reaches zero and returns true; it returns false when no latch
            /// is set or the wait is interrupted.
            /// </summary>
            public virtual bool awaitInitialization()
            {
                if (this.getLatch() != null)
                {
                    try
                    {
                        this.getLatch().@await();
                        return true;
                    }
                    catch (java.lang.InterruptedException ex)
                    {
                        BrowserCookies.LOG.log(java.util.logging.Level.SEVERE, "HostInfo.awaitInitialization: thread was interrupted while awaiting for hInfo init", ex);
                    }
                }
                return false;
            }

            public virtual void addToHistory(string visitedUrl)
            {
                // The set ignores repeated locations.
                this._browsingHistory.add(visitedUrl);
            }

            /// <summary>
            /// Copies state from the first other cached host whose site config id is an ordinal
            /// prefix of this one, for example "site/sub" taking from "site". Disabled hosts count
            /// too. It returns true once something was copied.
            /// </summary>
            internal bool tryInitWhenNotSwtBrowser()
            {
                BrowserCookies.HostInfo[] cachedHostInfos = this.bc.getCachedHostInfos();
                int index = 0;
                int length = cachedHostInfos.Length;
                while (index < length)
                {
                    BrowserCookies.HostInfo hostInfo = cachedHostInfos[index];
                    if (this != hostInfo && this._siteConfigId.StartsWith(hostInfo.getSiteConfigId(), StringComparison.Ordinal))
                    {
                        this.initFromOther(hostInfo);
                        return true;
                    }
                    ++index;
                }
                return false;
            }

            /// <summary>
            /// Copies from the SOCIAL host when there is one. For URLs that isOffice365Url accepts,
            /// it also shares that host's SSO refresh token with this URL when this host uses
            /// browser authentication.
            /// </summary>
            internal void initFromSocial()
            {
                BrowserCookies.HostInfo ownerBrowserInfo = this.bc.getSocialHostInfo();
                if (ownerBrowserInfo != null)
                {
                    this.initFromOther(ownerBrowserInfo);
                    if (Office365AuthHelpers.isOffice365Url(this.getUrl()) && this.isBrowserAuthentication())
                        MicrosoftGraphAuthentication.setSsoRefreshToken(ownerBrowserInfo.getUrl(), this.getUrl());
                }
            }

            public virtual CountDownLatch getLatch()
            {
                return this._latch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            private bool hasCachedCookies()
            {
                // True only when caching is on and the list holds at least one cookie.
                return this._useCachedCookies && this._cachedCookies != null && this._cachedCookies.size() > 0;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            internal void setCookies(java.util.List cookies)
            {
                this._cachedCookies = cookies;
            }

            public virtual String getUserFieldName()
            {
                return this._userFieldName;
            }

            public virtual String getPasswordFieldName()
            {
                return this._passwordFieldName;
            }

            public virtual string getSiteConfigId()
            {
                return this._siteConfigId;
            }

            /// <summary>
            /// Waits for the other host's initialization first, then copies only what this host
            /// lacks: cookies when none are cached, and blank field names.
            /// </summary>
            private void initFromOther(BrowserCookies.HostInfo other)
            {
                if (other == null || this == other)
                    return;
                other.awaitInitialization();
                if (!this.hasCachedCookies())
                    this.setCookies(other.getCachedCookies());
                if (JTextUtil.IsNullOrEmpty(this._userFieldName))
                    this._userFieldName = other.getUserFieldName();
                if (JTextUtil.IsNullOrEmpty(this._passwordFieldName))
                    this._passwordFieldName = other.getPasswordFieldName();
            }

            /// <summary>
            /// Reconnect is refused only when the last connect is newer than the last user refresh
            /// and the interval has not yet run out. Example: interval 60 gives 60000 ms; with a
            /// connect at 1,000,000 and no refresh, now = 1,050,000 returns false and now =
            /// 1,070,000 returns true. With both timestamps at 0, the result is true.
            /// </summary>
            public virtual bool shouldReconnect()
            {
                long now = java.lang.System.currentTimeMillis();
                lock (this)
                {
                    bool reconnect = !(this._lastRefresh < this._lastConnect && now <= this._lastConnect + this.bc._reconnectInterval * BrowserCookies.MillInSeconds);
                    BrowserCookies.LOG.fine(JTextUtil.format("shouldReconnect result = {0}", new object[1]
            {
              java.lang.Boolean.valueOf(reconnect)
            }));
                    return reconnect;
                }
            }

            /// <summary>
            /// With no allowed networks configured, every host may use browser authentication.
            /// </summary>
            private bool allowBrowserAuthentication()
            {
                if (JColl.hasElements(this.bc._allowedNetworks))
                    return JWebUtil.localIPAddressInAllowedRange(this.bc._allowedNetworks, this.bc._allowedNetworksSubnetMask);
                return true;
            }

            /// <summary>
            /// Looks for a FedAuth key, ignoring case; a null list gives false, and each element
            /// must be a KeyValue.
            /// </summary>
            private bool hasFedAuth(java.util.List cookies)
            {
                if (cookies != null)
                {
                    java.util.Iterator iterator = cookies.iterator();
                    while (iterator.hasNext())
                    {
                        KeyValue keyValue = (KeyValue)iterator.next();
                        if (keyValue != null && keyValue.key != null && string.Equals(keyValue.key, "FedAuth", StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
                return false;
            }

            public virtual bool getRefreshUser()
            {
                return this._refreshUser;
            }

            public virtual void setLatch(CountDownLatch l)
            {
                this._latch = l;
            }

            public virtual int getLoginResult()
            {
                return this._loginResult;
            }

            public virtual void setLoginResult(int val)
            {
                this._loginResult = val;
            }

            public virtual SiteNetworkCredential getNetworkCredentials()
            {
                return this._cred.getCredentials();
            }

            public virtual bool isDirty()
            {
                return this._cred.isDirty();
            }

            public virtual void setDirty(bool val)
            {
                this._cred.setDirty(val);
            }
        }
    }
}
