/*
 * Connects a client to one SharePoint site and hands out wrappers for the site's SOAP and REST
 * endpoints. Open decides between forms login and HTTP authentication, first adding cookies from a
 * configured HTML login form. Those cookies are cached per host and identity in static tables. The
 * scheme actually used is read from the first authenticated SOAP response and cached per
 * connection group. Except for the two REST wrappers, each service property builds a fresh proxy
 * through InitializeServiceReference, which takes the connection's credentials, cookies, proxy and
 * current hook chain, so settings changed later only reach proxies built afterwards. Static
 * GetSPUrlParts methods probe a URL to split it into site, library and remaining path.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;

// ReSharper disable RedundantUsingDirective
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

// ReSharper restore RedundantUsingDirective
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Reflection;

using System.Net;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using System.Globalization;
using System.IO;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.frontpage;
using com.daltedor.sharepoint.services.People;
using com.daltedor.sharepoint.services.StsAdapter;
using com.daltedor.sharepoint.services.Alerts;
using com.daltedor.sharepoint.services.Properties;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.sharepoint.services.SiteData;
using com.daltedor.sharepoint.services.Authentication;
using Document = com.daltedor.sharepoint.services.Document;
using AlertInfo = com.daltedor.sharepoint.services.Alerts.AlertInfo;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Members used here without being declared, such as SiteUrl, Credentials, Proxy,
    /// CookieContainer, ConnectionGroupName, RootSite, ClientCertificate and PreAuthenticate, come
    /// from RESTConnection or its bases. Most nested service classes below are thin wrappers that
    /// build their own proxy in the constructor and turn a SoapException into a
    /// SharePointException. Other exceptions, such as WebException, reach the caller unchanged
    /// unless a method says otherwise.
    /// </summary>
    public class SharePointConnection : RESTConnection
    {
        private const int DefaultTimeout = 100000;

        /// <summary>
        /// Detected authentication settings shared by every instance, keyed by ConnectionGroupName.
        /// SetAuthConfig writes entries and GetAuthConfig reads them, both under a lock on this
        /// dictionary. Entries are overwritten but never removed, so a group keeps the last scheme
        /// seen for the life of the process.
        /// </summary>
        private static readonly IDictionary<string, AuthConfig> _authTypesCache = new Dictionary<string, AuthConfig>();

        /// <summary>
        /// Per-instance authentication settings. The field is null until one of three things
        /// happens: SetAuthConfig sees an authenticated response, GetAuthConfig adopts the cached
        /// entry for this group, or Open(rootParent) copies the parent's value. Once it is set,
        /// SetAuthConfig no longer changes it.
        /// </summary>
        private AuthConfig _authConfig;

        /// <summary>
        /// Form digest last fetched by GetXRequestDigest, reused until _restDigestExpiration
        /// passes; both fields are read and written under lock(this).
        /// </summary>
        private string _restDigestValue;

        /// <summary>
        /// The private constructor sets this to true, so every instance starts with it on.
        /// </summary>
        public bool AllowVersionRedirect { get; set; }

        /// <summary>
        /// Returns this instance's settings, lazily taking the cached entry for the current
        /// ConnectionGroupName when the instance has none yet. Once _authConfig is non-null, later
        /// cache updates for the group no longer affect it. Null means nothing has been detected
        /// for this instance or its group.
        /// </summary>
        protected override AuthConfig GetAuthConfig()
        {
            lock (_authTypesCache)
            {
                // The instance field is tested and filled inside the cache lock, so two threads
                // calling this together read the same entry.
                if (_authConfig == null && _authTypesCache.ContainsKey(ConnectionGroupName))
                    _authConfig = _authTypesCache[ConnectionGroupName];

                return _authConfig;
            }
        }

        /// <summary>
        /// True unless a detected configuration says otherwise. With no configuration yet the
        /// answer is true, so callers assume persistent authentication until a response has shown
        /// the contrary.
        /// </summary>
        public bool PersistentAuth
        {
            get
            {
                var tmp = GetAuthConfig();
                return tmp == null || tmp._persistentAuth;
            }
        }

        /// <summary>
        /// Records which scheme authenticated a request; MyServiceHooks calls it after each SOAP
        /// response. The first response whose request carried an Authorization header wins, and
        /// later calls return at once. The header sent on the request decides the scheme, not the
        /// server's challenge, and it is matched by case-insensitive prefix.
        /// </summary>
        void SetAuthConfig(WebRequest req, WebResponse resp)
        {                            
            if (_authConfig != null)
                return;

            // Requests sent without credentials, whether anonymous or before a challenge, carry no
            // header. Nothing is stored, so a later response still gets the chance to record the
            // scheme.
            var ah = req.Headers["Authorization"];
            if (string.IsNullOrEmpty(ah))
                return;

            // The tests run in this order. For example, "Basic abc" gives Basic and "NTLM abc"
            // gives NTLM, while a Negotiate header whose token matches neither listed prefix gives
            // Unknown.
            var authenticationType = ah.StartsWithIgnoreCase("basic") ? AuthenticationType.Basic :
                                     ah.StartsWithIgnoreCase("ntlm") ? AuthenticationType.NTLM :
                                     ah.StartsWithIgnoreCase("negotiate tlr") ? AuthenticationType.NTLM :
                                     ah.StartsWithIgnoreCase("negotiate yii") ? AuthenticationType.Kerberos :
                                     ah.StartsWithIgnoreCase("digest") ? AuthenticationType.Digest
                                                                       : AuthenticationType.Unknown;

            // Only Basic without a proxy makes the connection send credentials up front. This
            // changes the connection's own PreAuthenticate, which InitializeServiceReference
            // copies into proxies built from now on but not into existing ones. A later Open
            // resets it to false.
            if (Proxy == null && authenticationType == AuthenticationType.Basic)
                PreAuthenticate = true;

            // The Persistent-Auth response header is read and evaluated by Utils.IsTrue, with true
            // passed as the second argument.
            var persistentHeader = resp.Headers["Persistent-Auth"];
            var persistent = Utils.IsTrue(persistentHeader, true);

            // The value is stored on the instance first, so this instance stops parsing headers,
            // and then published for other connections in the same group.
            _authConfig = new AuthConfig(authenticationType, persistent);

            lock (_authTypesCache)
            {
                // Overwrites any entry that another connection in the same group stored earlier.
                _authTypesCache[ConnectionGroupName] = _authConfig;
            }
        }

        /// <summary>
        /// Runs once before the type is first used; the HTML login table must be loaded before any
        /// Open can call AddHtmlAuthCookies. If the embedded resource is missing,
        /// GetManifestResourceStream returns null and the StreamReader constructor throws, so the
        /// type cannot be used at all.
        /// </summary>
        static SharePointConnection()
        {
            ReadHtmlAuthData();
            BaseConnection.ForInit();
        }

        /// <summary>
        /// Base setup shared by every construction path. ServiceHooks is still null here, so the
        /// throttling hook has no next link and stays at the end of every chain built later around
        /// it, such as FormsLoginHook and each proxy's MyServiceHooks.
        /// </summary>
        private SharePointConnection()
            : base(GlobalSitesConfiguration.SupportedSSLProtocols.getValue())
        {
            // Each instance gets its own cookie container. Proxies receive it by reference, so
            // cookies set by a forms or HTML login are seen by all services of this connection.
            CookieContainer = WebHelpers.CreateCookieContainer();
            AllowVersionRedirect = true;

            ServiceHooks = new ThrottlingServiceHook(ServiceHooks);                        
        }

        /// <summary>
        /// Runs the base setup first, then stores site, credentials and client certificate; a null
        /// certificate is simply not attached to proxies later.
        /// </summary>
        private SharePointConnection(string siteUrl, ICredentials credentials, X509Certificate clientCert)
            : this()
        {
            SiteUrl = siteUrl;
            Credentials = credentials;
            ClientCertificate = clientCert;
        }

        /// <summary>
        /// The callback runs last, after the proxy is set, so it sees a fully configured instance
        /// and may change it before Open is called.
        /// </summary>
        public SharePointConnection(string siteUrl, ICredentials credentials, X509Certificate clientCert, IWebProxy proxy, OnCreateConnection onCreate)
            : this(siteUrl, credentials, clientCert)
        {
            Proxy = proxy;
            if (onCreate != null)
                onCreate(this);
        }

        /// <summary>
        /// Shows only the site URL, so it can be logged without exposing credentials.
        /// </summary>
        public override string ToString()
        {
            return "site: " + SiteUrl;
        }

        /// <summary>
        /// Set only by Open(). It starts at HTTP, switches to Forms while a forms login is
        /// attempted, and goes back to HTTP if that attempt throws. FormsAuthenticationLogin
        /// refuses to run unless this is Forms.
        /// </summary>
        private SharePointAuthenticationMode _sharePointAuthenticationMode;
        public SharePointAuthenticationMode SharePointAuthenticationMode
        {
            get
            {
                return _sharePointAuthenticationMode;
            }
        }

        /// <summary>
        /// MinValue makes the first GetXRequestDigest call fetch a digest.
        /// </summary>
        private DateTime _restDigestExpiration = DateTime.MinValue;

        /// <summary>
        /// Fills FullVersion from the MicrosoftSharePointTeamServices response header, keeping only
        /// the part before the first colon; for example "16.0.0.1234:5" gives 16.0.0.1234. A
        /// missing header leaves FullVersion as it was, and a value System.Version cannot parse
        /// throws.
        /// </summary>
        private void SetFullVersion(NameValueCollection respHeaders)
        {
            if (respHeaders != null)
            {
                string version = respHeaders["MicrosoftSharePointTeamServices"];
                if (version != null)
                {
                    var indexOf = version.IndexOf(":");
                    // The colon must be past position 0; a leading colon leaves the string whole.
                    if (indexOf > 0)
                    {
                        version = version.Substring(0, indexOf);
                    }

                    FullVersion = new System.Version(version);
                }
            }
        }

        private bool _isOpened;

        /// <summary>
        /// Result of the FrontPage version probe. Element 0 is the version string; null there means
        /// the server gave no FrontPage data.
        /// </summary>
        private string[] _versionAndAuthorScriptUrl;

        /// <summary>
        /// Probed once per instance and cached, with FullVersion filled from the same response
        /// headers. The array is cached even when element 0 is null, so every later read throws the
        /// same exception without contacting the server again.
        /// </summary>
        public string[] VersionAndAuthorScriptUrl
        {
            get
            {
                if (_versionAndAuthorScriptUrl == null)
                {
                    WebHeaderCollection respHeaders;
                    _versionAndAuthorScriptUrl = FrontPageHelper.getVersionAndScriptUrl(this, out respHeaders);
                    SetFullVersion(respHeaders);
                }

                if (_versionAndAuthorScriptUrl[0] == null)
                    throw SharePointException.getUnexpectedException("FrontPage extensions are not supported on the server.");

                return _versionAndAuthorScriptUrl;
            }
        }

        /// <summary>
        /// Only SetFullVersion sets this, so it stays null until VersionAndAuthorScriptUrl has been
        /// read.
        /// </summary>
        public System.Version FullVersion { get; private set; }

        /// <summary>
        /// Parsed anew on each read from the cached probe. The first read triggers the network
        /// probe and can throw just as VersionAndAuthorScriptUrl does.
        /// </summary>
        public System.Version Version
        {
            get
            {
                return new System.Version(VersionAndAuthorScriptUrl[0]);
            }
        }

        /// <summary>
        /// True only after Open or Open(rootParent) finished without throwing; the service
        /// properties do not check it.
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return _isOpened;
            }
        }

        /// <summary>
        /// Head of the retry and request hook chain. A successful forms login replaces it with a
        /// FormsLoginHook; proxies built earlier keep the chain that was current when they were
        /// built.
        /// </summary>
        public ServiceHooks ServiceHooks { get; set; }

        /// <summary>
        /// When true, Open skips the forms login even if the server reports forms mode, and always
        /// pings lists.asmx so the HTTP logon exchange takes place.
        /// </summary>
        public bool IsBrowserAuthentication { get; set; }

        /// <summary>
        /// Each service property returns a new wrapper on every read, and that wrapper builds a new
        /// proxy from the connection's current settings. Keeping the returned wrapper reuses one
        /// proxy; reading the property again builds another with the settings current at that
        /// moment. This one targets _vti_bin/alerts.asmx.
        /// </summary>
        public AlertsService Alerts
        {
            get
            {
                return new AlertsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/UserProfileService.asmx.
        /// </summary>
        public ProfileService Profile
        {
            get
            {
                return new ProfileService(this);
            }
        }

        /// <summary>
        /// Open uses this to query the authentication mode, and forms login uses it to log in. Each
        /// read builds a proxy for _vti_bin/authentication.asmx carrying the cookies gathered so
        /// far.
        /// </summary>
        public AuthenticationService Authentication
        {
            get
            {
                return new AuthenticationService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/copy.asmx.
        /// </summary>
        public CopyService Copy
        {
            get
            {
                return new CopyService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/dws.asmx.
        /// </summary>
        public DwsService Dws
        {
            get
            {
                return new DwsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/forms.asmx.
        /// </summary>
        public FormsService Forms
        {
            get
            {
                return new FormsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/dspsts.asmx.
        /// </summary>
        public DspStsService DspSts
        {
            get
            {
                return new DspStsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/meetings.asmx.
        /// </summary>
        public MeetingsService Meetings
        {
            get
            {
                return new MeetingsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/people.asmx.
        /// </summary>
        public PeopleService People
        {
            get
            {
                return new PeopleService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/permissions.asmx.
        /// </summary>
        public PermissionsService Permissions
        {
            get
            {
                return new PermissionsService(this);
            }
        }

        /// <summary>
        /// New wrapper per read; its endpoint sits under _layouts instead of _vti_bin.
        /// </summary>
        public PermissionsReportService PermissionsReport
        {
            get
            {
                return new PermissionsReportService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/publishedlinksservice.asmx.
        /// </summary>
        public PublishedLinksServiceService PublishedLinks
        {
            get
            {
                return new PublishedLinksServiceService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/sitedata.asmx.
        /// </summary>
        public SiteDataService SiteData
        {
            get
            {
                return new SiteDataService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read for _vti_bin/sites.asmx; GetXRequestDigest goes through
        /// it for each digest refresh.
        /// </summary>
        public SitesService Sites
        {
            get
            {
                return new SitesService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/versions.asmx.
        /// </summary>
        public VersionsService Versions
        {
            get
            {
                return new VersionsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read for _vti_bin/webs.asmx; its WebUrlFromPageUrl drives
        /// GetSPUrlParts2.
        /// </summary>
        public WebsService Webs
        {
            get
            {
                return new WebsService(this);
            }
        }



        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/WebPartPages.asmx.
        /// </summary>
        public WebPartPagesService WebPartPages
        {
            get
            {
                return new WebPartPagesService(this);
            }
        }


        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/imaging.asmx.
        /// </summary>
        public ImagingService Imaging
        {
            get
            {
                return new ImagingService(this);
            }
        }

        /// <summary>
        /// GetSPUrlParts uses this to verify a candidate site. Each read builds a proxy for
        /// _vti_bin/lists.asmx together with a wrapper that fronts the schema cache.
        /// </summary>
        public ListsService Lists
        {
            get
            {
                return new ListsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/views.asmx.
        /// </summary>
        public ViewsService Views
        {
            get
            {
                return new ViewsService(this);
            }
        }

        /// <summary>
        /// Same query proxy type as Search but bound to _vti_bin/SPSearch.asmx; its QueryEx
        /// therefore calls SPQueryEx.
        /// </summary>
        public SearchService SPSearch
        {
            get
            {
                return new SearchService(this, false);
            }
        }

        /// <summary>
        /// Bound to _vti_bin/Search.asmx; its QueryEx calls the service's QueryEx operation.
        /// </summary>
        public SearchService Search
        {
            get
            {
                return new SearchService(this, true);
            }
        }

        /// <summary>
        /// REST search over _api/search for GET and _api/search/postquery for POST. It does not go
        /// through InitializeServiceReference, and it is virtual so a subclass can return its own
        /// SearchRest.
        /// </summary>
        public virtual SearchRest SearchRestService
        {
            get
            {
                return new SearchRest(this);
            }
        }


        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/usergroup.asmx.
        /// </summary>
        public UserGroupsService UserGroups
        {
            get
            {
                return new UserGroupsService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/DocumentSharing.svc.
        /// </summary>
        public DocumentSharingService DocumentSharing
        {
            get
            {
                return new DocumentSharingService(this);
            }
        }

        /// <summary>
        /// REST wrapper for _api/social.feed, built directly on the connection rather than through
        /// InitializeServiceReference.
        /// </summary>
        public SocialFeedRestService SocialFeedRest
        {
            get
            {
                return new SocialFeedRestService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/SocialDataService.asmx.
        /// </summary>
        public SocialDataService SocialData
        {
            get
            {
                return new SocialDataService(this);
            }
        }

        /// <summary>
        /// New wrapper and proxy per read, bound to _vti_bin/taxonomyclientservice.asmx.
        /// </summary>
        public TaxonomyService Taxonomy
        {
            get
            {
                return new TaxonomyService(this);
            }
        }

        /// <summary>
        /// Opens a connection that shares a session with a parent that is already open. A full Open
        /// runs again only when the parent used forms login, because this instance has its own
        /// cookie container; otherwise no request is made. The parent's detected authentication
        /// settings then replace whatever this instance had, and the connection is marked open. A
        /// null rootParent throws NullReferenceException on first access.
        /// </summary>
        public void Open(SharePointConnection rootParent)
        {
            InitializeCommonProperties();
            // For a parent that did not use forms, this instance's SharePointAuthenticationMode
            // keeps its initial value, since only Open() assigns it.
            if (rootParent._sharePointAuthenticationMode == SharePointAuthenticationMode.Forms)
                Open();

            _authConfig = rootParent._authConfig;
            _isOpened = true;
        }

        private void InitializeCommonProperties()
        {
            //when set to true (default), forces a new connection group for each site
            //otherwise /multiple sites share same group if same identity and proxy
            //it doesn't help for anonymously accessed sites as same proxy is shared
            UnsafeAuthenticatedConnectionSharing = true;

            // Credentials are not sent before a challenge. SetAuthConfig turns this back on when
            // it detects Basic without a proxy.
            PreAuthenticate = false;
        }

        /// <summary>
        /// Builds a key that separates connections by identity: a SHA-256 hash, encoded as Base64,
        /// over the proxy credential string, the site URL and the user name, password and domain.
        /// The 32 hash bytes give 44 characters. Changing any input, even only the password, gives
        /// a different key. AddHtmlAuthCookies appends the key to the host to index the shared
        /// login cookie cache.
        /// </summary>
        protected override string CreateSecureGroupName()
        {
            // No credentials gives an empty key, so all such connections share one group and one
            // cookie-cache entry per host.
            if (Credentials == null)
                return string.Empty;

            // Credentials are looked up for RootSite with the Basic scheme; proxy credentials, by
            // contrast, are looked up for SiteUrl.
            var cred = Credentials.GetCredential(new Uri(RootSite), "Basic");
            // URLs accepted by Office365AuthHelpers.isOffice365Url with an empty user name also
            // get an empty key.
            if (cred.UserName.isEmpty() && Office365AuthHelpers.isOffice365Url(SiteUrl))
                return string.Empty;

            var sha = new System.Security.Cryptography.SHA256Managed();
            var hashBytes = sha.ComputeHash(Encoding.UTF8.GetBytes(CreateProxyUniqueString() + SiteUrl + cred.UserName + cred.Password + cred.Domain));
            var key = Convert.ToBase64String(hashBytes);

            return key;
        }

        /// <summary>
        /// Proxy part of the group key. When the proxy has credentials for SiteUrl with both user
        /// name and password set, it is the user name followed by the password; otherwise it is
        /// empty.
        /// </summary>
        private string CreateProxyUniqueString()
        {
            var proxyCredential = Proxy != null && Proxy.Credentials != null ? Proxy.Credentials.GetCredential(new Uri(SiteUrl), "Basic") : null;
            var strProxyCredential = "";
            if (proxyCredential != null && proxyCredential.UserName != null && proxyCredential.Password != null)
                strProxyCredential = proxyCredential.UserName + proxyCredential.Password;

            return strProxyCredential;
        }                       

        /// <summary>
        /// Authenticates against the site and marks the connection open. It first adds any
        /// configured HTML login cookies and asks the server for its authentication mode. If the
        /// server reports forms mode and IsBrowserAuthentication is off, a forms login is tried; if
        /// that throws, the error is kept and HTTP authentication is used instead. The HTTP path
        /// only makes a request when forms login failed or browser authentication is on. Failures
        /// leave IsOpened false.
        /// </summary>
        public void Open()
        {
            InitializeCommonProperties();

            _sharePointAuthenticationMode = SharePointAuthenticationMode.HTTP;

            // Stays None when the Mode call fails with a 302, which skips the forms login below.
            var mode = AuthenticationMode.None;
            try
            {
                // Cookies are added before the first request so the Mode call already carries
                // them; false reuses cookies cached for this host and identity.
                AddHtmlAuthCookies(false);
                mode = Authentication.Mode();
            }
            catch (WebException exw)
            {
                // Mode wraps only SoapException, so HTTP failures arrive here as WebException. A
                // 401 becomes the unauthorized SharePointException, and a 301 becomes the moved
                // exception carrying SiteUrl.
                if (NetExceptionUtils.getStatusCode(exw) == HttpStatusCode.Unauthorized)
                    throw SharePointException.GetUnauthorizedException();

                if (NetExceptionUtils.getStatusCode(exw) == HttpStatusCode.MovedPermanently)
                    throw SharePointException.GetMovedException(SiteUrl, exw);

                // On a 302 the HTML login cookies are fetched anew with reset true, and Open
                // continues with mode still None. Any other status is rethrown unchanged.
                if (NetExceptionUtils.getStatusCode(exw) == HttpStatusCode.Found)
                    AddHtmlAuthCookies(true);
                else
                    throw;
            }

            // Browser authentication overrides a forms answer from the server.
            var authenticateFormsBased = !IsBrowserAuthentication && mode == AuthenticationMode.Forms;
            Exception formAuthException = null;

            if (authenticateFormsBased)
            {
                try
                {
                    // Set before the login, because FormsAuthenticationLogin returns
                    // NotInFormsAuthenticationMode unless the mode is already Forms.
                    _sharePointAuthenticationMode = SharePointAuthenticationMode.Forms;
                    var res = FormsAuthenticationLogin();
                    // This unauthorized exception is thrown inside the try, so the catch below
                    // stores it in formAuthException like any other failure instead of letting it
                    // escape at once.
                    if (res.ErrorCode == LoginErrorCode.PasswordNotMatch)
                        throw SharePointException.GetUnauthorizedException();
                }
                catch (Exception e)
                {
                    // Any failure of the forms path, including a wrong password, falls back to
                    // HTTP authentication. The stored exception is rethrown later only if the
                    // fallback also fails with a status other than 404.
                    _sharePointAuthenticationMode = SharePointAuthenticationMode.HTTP;
                    authenticateFormsBased = false; //try NTLM \ kerberos
                    formAuthException = e;
                }
            }

            if (!authenticateFormsBased)
            {
                try
                {
                    // The lambda is run through RetryWebCall. It contacts the server only when
                    // forms login failed or browser authentication is on, and it returns 0 because
                    // the result is not used.
                    RetryWebCall<int>(() =>
                                      {
                                          //to make sure logon screen, if needed, shows up
                                          if (formAuthException != null || IsBrowserAuthentication)
                                          {
                                              try
                                              {
                                                  PingForAuthentication();
                                              }
                                              catch (WebException exw)
                                              {
                                                  // A 500 from the ping is reported as access denied,
                                                  // wrapped in a SharePointException with the
                                                  // WebException as its inner exception.
                                                  if (NetExceptionUtils.getStatusCode(exw) == HttpStatusCode.InternalServerError)
                                                      throw new SharePointException(exw.Message, exw, SharePointException.E_ACCESS_DENIED);
                                                  throw;
                                              }
                                          }

                                          return 0;
                                      });
                }
                catch (WebException exw)
                {
                    // When forms login had failed and the ping then failed with something other
                    // than 404, the stored forms error is rethrown instead of the ping's
                    // WebException.
                    if (NetExceptionUtils.getStatusCode(exw) != HttpStatusCode.NotFound && formAuthException != null)
                        throw formAuthException;

                    //to detect wrong password exceptions
                    if (NetExceptionUtils.getStatusCode(exw) == HttpStatusCode.Unauthorized)
                        throw SharePointException.GetUnauthorizedException();
                    // Any other WebException, including a 404 after a forms failure, reaches the
                    // caller unchanged.
                    throw;
                }
            }
            // Reached only when every step above succeeded or was skipped.
            _isOpened = true;
        }

        /// <summary>
        /// This public entry installs the relogin hook on success. It returns
        /// NotInFormsAuthenticationMode when Open did not choose forms.
        /// </summary>
        public LoginResult FormsAuthenticationLogin()
        {
            return FormsAuthenticationLogin(true);
        }

        private LoginResult FormsAuthenticationLogin(bool autoRelogin)
        {
            if (SharePointAuthenticationMode != SharePointAuthenticationMode.Forms)
                return new LoginResult { ErrorCode = LoginErrorCode.NotInFormsAuthenticationMode };

            var cred = Credentials.GetCredential(new Uri(SiteUrl), "Basic");
            var userName = string.IsNullOrEmpty(cred.Domain) ? cred.UserName : cred.Domain + "\\" + cred.UserName;
            var password = cred.Password;

            // Both values empty throws the integrated-security exception instead of posting an
            // empty login.
            if (string.IsNullOrEmpty(userName) && string.IsNullOrEmpty(password))
                throw SharePointException.getCannotUseIntegratedSecurityException();

            var result = Authentication.Login(userName, password);
            if (autoRelogin && result.ErrorCode == LoginErrorCode.NoError)
                ServiceHooks = new FormsLoginHook(this);

            return result;
        }

        /// <summary>
        /// Forces the HTTP authentication exchange by posting a GetListCollection SOAP envelope
        /// straight to _vti_bin/lists.asmx. The request goes through CreateWebRequest, so
        /// OnGetWebRequest hooks apply, but not through a proxy's MyServiceHooks. Only the status
        /// matters: HttpWebRequest throws WebException for error statuses, which Open then
        /// classifies, and a successful response is disposed unread.
        /// </summary>
        private void PingForAuthentication()
        {
            // false is passed to GetAbsoluteUrl just as it is for the service proxies.
            var url = GetAbsoluteUrl("_vti_bin/lists.asmx", false);
            var req = CreateWebRequest(url);
            req.Method = "POST";
            req.Headers.Add("SOAPAction", "\"http://schemas.microsoft.com/sharepoint/soap/GetListCollection\"");
            WebHelpers.SetBody(req, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><GetListCollection xmlns=\"http://schemas.microsoft.com/sharepoint/soap/\" /></soap:Body></soap:Envelope>");

            using ((HttpWebResponse)req.GetResponse())
            {
            }
        }

        /// <summary>
        /// Starts a download of an absolute URL with decompression off, so the stream holds the
        /// bytes exactly as the server sent them. The caller owns the returned response and must
        /// dispose it.
        /// </summary>
        public WebResponse GetDownloadResponse(string fullUrl)
        {
            var req = CreateWebRequest(fullUrl);
            req.AutomaticDecompression = DecompressionMethods.None;
            return req.GetResponse();
        }

        /// <summary>
        /// Copies the whole body into output, then disposes the response; output itself is not
        /// closed here.
        /// </summary>
        public void DownloadToStream(string fullUrl, Stream output)
        {
            using (var resp = GetDownloadResponse(fullUrl))
            {
                WebHelpers.DownloadResponseStrmToStream(resp.GetResponseStream(), output);
            }
        }

        /// <summary>
        /// File.Create creates the file or truncates an existing one. If the download throws, the
        /// file is closed but stays on disk with whatever was written.
        /// </summary>
        public void DownloadToFile(string fullUrl, string filePath)
        {
            using (var file = File.Create(filePath))
            {
                DownloadToStream(fullUrl, file);
            }
        }

        /// <summary>
        /// Retry hook installed after a successful forms login. When a call fails in a way the
        /// server gives for an expired forms session, it logs in again and asks for one last retry.
        /// </summary>
        private class FormsLoginHook : BaseServiceHooks
        {
            /// <summary>
            /// FrontPage status value that this hook handles the same way as a 401.
            /// </summary>
            private const long InFormLoginStatus = 917656L;

            readonly SharePointConnection _conn;

            /// <summary>
            /// Wraps the chain current at construction, so it ends up in front of the throttling
            /// hook and of any forms hook added earlier.
            /// </summary>
            public FormsLoginHook(SharePointConnection conn)
                : base(conn.ServiceHooks)
            {
                _conn = conn;
            }

            /// <summary>
            /// Decides whether a failed call is retried. If TestStatusStamp accepts the stamp
            /// passed in, the call is retried without logging in. Otherwise a 401, a 403, the
            /// FrontPage status above, or a non-web InvalidOperationException triggers a fresh
            /// login. A successful login raises the stamp with IncStatusStamp and returns
            /// LastRetry; a failed login, or any other error, is left to the next hook.
            /// </summary>
            public override RetryResult RetryHandler(string url, Exception ex, long statusStamp)
            {
                if (TestStatusStamp(statusStamp))
                    return RetryResult.ContinueRetry;

                var code = NetExceptionUtils.getStatusCode(ex);

                // Both 401 and 403 lead to a relogin attempt.
                var retry = code == HttpStatusCode.Unauthorized || code == HttpStatusCode.Forbidden;
                if (!retry && ex is FrontPageException)
                {
                    retry = ((FrontPageException)ex).getStatus().Status == InFormLoginStatus;
                }

                //sometimes the server returns invalid response when the form auth cookie expired, but doesn't send 401.
                //We could be more exact by trying to detect the invalid responses.
                retry |= ex is InvalidOperationException && !ExceptionUtils.isWebException(ex);

                if (retry)
                {
                    // autoRelogin false keeps this relogin from wrapping yet another
                    // FormsLoginHook around the chain.
                    var r = _conn.FormsAuthenticationLogin(autoRelogin: false);
                    retry = r.ErrorCode == LoginErrorCode.NoError;
                    if (retry)
                    {
                        IncStatusStamp();
                        return RetryResult.LastRetry;
                    }
                }

                return base.RetryHandler(url, ex, statusStamp);
            }
        }

        /// <summary>
        /// Hook that waits and allows one more try when the server throttles with 429 or 503; other
        /// failures pass to the next hook.
        /// </summary>
        private class ThrottlingServiceHook : BaseServiceHooks
        {
            public ThrottlingServiceHook(ServiceHooks next)
                : base(next)
            {
            }

            public override RetryResult FirstRetryHandler(string url, Exception ex, long statusStamp)
            {
                // 429 is written as a cast number. Any status other than 429 or 503 goes down the
                // chain untouched.
                if ((HttpStatusCode) 429 != NetExceptionUtils.getStatusCode(ex) && 
                    HttpStatusCode.ServiceUnavailable != NetExceptionUtils.getStatusCode(ex))
                    return base.FirstRetryHandler(url, ex, statusStamp);

                // Stays 0 unless the failure is a WebException with an HTTP response whose
                // Retry-After header InvTryParse reads as whole seconds.
                int seconds = 0;
                var wex = ex as WebException;
                if (wex != null && wex.Response is HttpWebResponse)
                    CultureUtils.InvTryParse(wex.Response.Headers[HttpResponseHeader.RetryAfter], out seconds);

                Logger.Error("Throttling Retry-After: {0} seconds. Max delay is 5.3 seconds.", seconds);

                // The wait is Retry-After clamped to 0..5 seconds, plus 300 ms. Retry-After 2
                // sleeps 2300 ms and 120 sleeps 5300 ms. A negative value, or a failure that is
                // not an HTTP WebException, sleeps 300 ms. The sleep blocks the calling thread
                // before LastRetry allows the next attempt.
                Thread.Sleep(Math.Max(0, Math.Min(seconds, 5)) * 1000 + 300);
                return RetryResult.LastRetry;
            }
        }

        /// <summary>
        /// Per-proxy hook built by InitializeServiceReference. It lets the connection learn the
        /// authentication scheme from each SOAP response before the response moves down the chain.
        /// </summary>
        private class MyServiceHooks : BaseServiceHooks
        {
            private CustomSoapHttpClientProtocol _service;
            private SharePointConnection _connection;

            public MyServiceHooks(ServiceHooks next, CustomSoapHttpClientProtocol service, SharePointConnection conn)
                : base(next)
            {
                _service = service;
                _connection = conn;
            }

            /// <summary>
            /// Adds nothing of its own; requests pass straight to the next hook.
            /// </summary>
            public override void OnGetWebRequest(WebRequest req)
            {
                base.OnGetWebRequest(req);
            }

            public override void OnGetWebRespone(WebRequest req, WebResponse resp)
            {
                // Runs before the rest of the chain, so the scheme is recorded even if a later
                // hook throws.
                _connection.SetAuthConfig(req, resp);

                base.OnGetWebRespone(req, resp);
            }
        }

        #region auth cookies

        /// <summary>
        /// Static host-to-login-form table, keyed by the host strings in the embedded resource.
        /// Only the static constructor writes it; later code only reads it. Lookups use the
        /// Hashtable's default case-sensitive match against RootSite.
        /// </summary>
        private static readonly Hashtable _htmlBasedAuthData = new Hashtable();

        /// <summary>
        /// Login cookies shared by all instances, keyed by host plus CreateSecureGroupName, so
        /// connections to one host with the same identity and proxy reuse one HTML login. The table
        /// is synchronized for concurrent writers, and empty collections are stored too.
        /// </summary>
        private static readonly Hashtable _htmlAuthCookies = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Parses the embedded htmlauth.data resource into _htmlBasedAuthData. Lines are trimmed;
        /// empty lines, lines starting with # and lines without = are skipped. Keys are
        /// case-insensitive, and the value is everything after the first =. Each host= line closes
        /// the previous block and starts a new one with every other value reset, so keys before the
        /// first host are discarded. Unknown keys are ignored, and a host listed twice makes
        /// Hashtable.Add throw, failing type initialization.
        /// </summary>
        private static void ReadHtmlAuthData()
        {
            var reader = new StreamReader(typeof(SharePointConnection).Assembly.GetManifestResourceStream("com.daltedor.sharepoint.services.htmlauth.data"));

            string userIdKey = null;
            string passwordKey = null;
            string domainKey = null;
            string defaultDomain = null;
            string loginUrl = null;
            string host = null;

            // Example: the lines host=a, loginurl=b, host=c store a with login URL b and no other
            // fields; c is stored after the loop.
            for (;;)
            {
                var line = reader.ReadLine();
                if (line == null)
                    break;

                line = line.Trim();

                if (line.StartsWith("#"))
                    continue;

                var index = line.IndexOf('=');

                if (index == -1)
                    continue;

                var key = line.Substring(0, index).ToLowerInvariant().Trim();
                // Only the first = splits the line, so "loginurl=x?y=z" keeps "x?y=z" as the
                // value.
                var val = line.Substring(index + 1).Trim();

                switch (key)
                {
                    case "host":
                        if (CultureUtils.NotEmpty(host))
                            _htmlBasedAuthData.Add(host, new HtmlAuthenticationData(userIdKey, passwordKey, domainKey, defaultDomain, loginUrl));

                        host = val;
                        loginUrl = null;
                        defaultDomain = null;
                        domainKey = null;
                        passwordKey = null;
                        userIdKey = null;
                        break;
                    case "useridkey":
                        userIdKey = val;
                        break;
                    case "passwordkey":
                        passwordKey = val;
                        break;
                    case "domainkey":
                        domainKey = val;
                        break;
                    case "defaultdomain":
                        defaultDomain = val;
                        break;
                    case "loginurl":
                        loginUrl = val;
                        break;
                }
            }

            // Flushes the last block, which no later host= line closed.
            if (CultureUtils.NotEmpty(host))
                _htmlBasedAuthData.Add(host, new HtmlAuthenticationData(userIdKey, passwordKey, domainKey, defaultDomain, loginUrl));

            reader.Close();
        }

        /// <summary>
        /// Posts the configured login form and returns the cookies the login response set. The body
        /// is domainKey=domain&amp;userIdKey=user&amp;passwordKey=password with URL-escaped values,
        /// except a DefaultDomain, which is used as stored. Redirects are not followed, so a 302
        /// answer comes back as a response with its cookies instead of being followed. A
        /// WebException is swallowed and gives an empty collection.
        /// </summary>
        private CookieCollection GetAuthenticationCookies(HtmlAuthenticationData data)
        {
            CookieCollection cookies = null;

            //alternative way to auth, used by VTIs non compatible servers
            //NOTE that we just assume that the two below(user\password) are IN-Scope

            var userCredentials = Credentials.GetCredential(new Uri(SiteUrl), "basic");
            var userName = userCredentials.UserName ?? string.Empty;
            var user = Uri.EscapeDataString(userName);
            var password = Uri.EscapeDataString(userCredentials.Password ?? string.Empty);
            var domain = Uri.EscapeDataString(userCredentials.Domain ?? string.Empty);

            // Without a credential domain, the configured DefaultDomain is used.
            if (string.IsNullOrEmpty(domain))
                domain = data.DefaultDomain;

            if (userName.IndexOf(@"\") == -1 && userName.IndexOf("@") == -1 && domain.NotEmpty())
                user += "@" + domain;

            var form = string.Format("{0}={1}&{2}={3}&{4}={5}", data.DomainKey, domain, data.UserIdKey, user, data.PasswordKey, password);
            // A missing or malformed LoginUrl throws here, outside the try, so it is not
            // swallowed.
            var loginUrl = new Uri(data.LoginUrl);

            try
            {
                var req = (HttpWebRequest)WebRequest.Create(loginUrl);
                req.Method = "POST";
                req.Proxy = Proxy;
                req.AllowAutoRedirect = false;
                // A new container is attached so that res.Cookies gets filled. The connection's
                // own container is left alone; AddHtmlAuthCookies copies the cookies into it.
                req.CookieContainer = WebHelpers.CreateCookieContainer();
                var res = (HttpWebResponse)WebHelpers.SetFormBody(req, form).GetResponse();

                using (res)
                {
                    var buf = new byte[4096];
                    using (var s = res.GetResponseStream())
                    {
                        // The body is drained before the cookies are read. The cookies are taken
                        // after draining, so an empty body still yields the login cookies.
                        if (s != null) while (s.Read(buf, 0, buf.Length) > 0)
                        {
                        }
                    }
                    cookies = res.Cookies;
                }
            }
            catch (WebException)
            {
            } //the response is practically unimportant

            return cookies ?? new CookieCollection();
        }

        /// <summary>
        /// Adds HTML login cookies for RootSite when the resource lists that host. Cookies are
        /// fetched once per host and identity, then reused from _htmlAuthCookies, and reset forces
        /// a new login post. An empty result is cached too, so a failed login is retried only when
        /// reset is true, which Open does after a 302.
        /// </summary>
        private void AddHtmlAuthCookies(bool reset)
        {
            var hostName = RootSite;
            var data = (HtmlAuthenticationData)_htmlBasedAuthData[hostName];
            if (data == null)
                return;

            // Host plus identity key, so a password change leads to a separate entry and a new
            // login.
            var groupName = hostName + CreateSecureGroupName();

            var cookies = (CookieCollection)_htmlAuthCookies[groupName];
            if (cookies == null || reset)
                _htmlAuthCookies[groupName] = cookies = GetAuthenticationCookies(data);

            if (cookies != null && cookies.Count > 0)
                CookieContainer.Add(cookies);
        }
        #endregion auth cookies

        /// <summary>
        /// Factory used by the URL discovery methods; it behaves exactly like the public
        /// constructor.
        /// </summary>
        public static SharePointConnection CreateConnection(string site, ICredentials cred, X509Certificate clientCert, IWebProxy proxy, OnCreateConnection onCreate)
        {
            return new SharePointConnection(site, cred, clientCert, proxy, onCreate);
        }
        #region login utilities 2

        /// <summary>
        /// Connects to the root of the given URL and splits the URL into site, document library and path.
        /// </summary>
        /// <param name="url">a URL that serves as a clue where sites discovery should start from.</param>
        /// <param name="throwOnError">whether errors are thrown rather than logged.</param>
        public static SPUrlParts GetSPUrlParts2(string url, ICredentials cred, X509Certificate clientCert, IWebProxy proxy, OnCreateConnection onCreate, bool throwOnError)
        {
            try
            {
                string urlPathNormalize = WebHelpers.normalizeUrl(url, false);
                Uri uri = new Uri(urlPathNormalize);
                //Site URL
                Uri uriJustSite = new Uri(uri.Scheme + Uri.SchemeDelimiter + uri.Authority);
                SharePointConnection spc = CreateConnection(uriJustSite.ToString(), cred, clientCert, proxy, onCreate);
                return spc.GetSPUrlParts2(url, throwOnError);
            }
            catch (Exception e) 
            {
                // Failures while parsing the URL or creating the connection are rethrown or
                // logged. On the logged path this returns null, whereas the instance method never
                // returns null.
                if (throwOnError)
                    throw;
                Logger.Debug(e, "Unexpected rrror connecting to site...");
               
            }
            return null;
        }//fn GetSPUrlParts2

        /// <summary>
        /// Splits a document URL using the server's WebUrlFromPageUrl answer. The web URL's
        /// segments must match the leading segments of the URL path, compared case-insensitively
        /// after unescaping. The next segment is the library, or two segments when it is lists/,
        /// and everything after that is pathAfterDocLib with the query appended. Errors are
        /// rethrown when throwOnError is set, and the returned object may be only partly filled.
        /// </summary>
        public SPUrlParts GetSPUrlParts2(string url, bool throwOnError)
        {
            SPUrlParts spUrlParts = new SPUrlParts();
            string urlPathNormalize, urlPath;
            Uri uriUrlPath, uriUrlPathJustSite, uriSubSite;
            string strSubSite;
            string fileAndPath;
            try
            {
                urlPathNormalize = WebHelpers.normalizeUrl(url, false);
                uriUrlPath = new Uri(urlPathNormalize);                
                //Always gets an absolute path from a full or relative URL
                urlPath = WebHelpers.getPathFromUrl(url);
    
                // Rebuilds an absolute URL from the path alone, dropping the query, so the
                // segments compared below come from the path only.
                uriUrlPathJustSite = new Uri(uriUrlPath, urlPath);                 

                //The site parts.  Example: webs/home/somewhere
                strSubSite = this.Webs.WebUrlFromPageUrl(url);
                // An empty answer from the server is raised as a SharePointException naming the
                // URL.
                if (string.IsNullOrEmpty(strSubSite))
                {
                    throw new SharePointException("GetSPUrlParts2 Unexpected: Even the top level site doesn't contain the give url" + url,5);
                }
                // A trailing '/' is added, so the last segment of the web compares equal to the
                // matching folder segment in the URL.
                uriSubSite = new Uri(WebHelpers.normalizeUrl(strSubSite, false).TrimEnd('/') + "/");// "/" at the end are needed!

                //Verify the beginning of the strings match: uriUrlPath, uriSubSite
                //URI return segments keeping the '/', remember
                string[] arySubSiteSegs = uriSubSite.Segments;
                string[] aryUrlPathSegs = uriUrlPathJustSite.Segments;
                for (int ii = 0; ii < arySubSiteSegs.Length; ii++)
                {
                    string strSubSeg = WebHelpers.UnescapeDataStringEx(arySubSiteSegs[ii]);
                    string strUrlSeg = WebHelpers.UnescapeDataStringEx( aryUrlPathSegs[ii]);
                    //The strings don't match
                    if (string.Compare(strSubSeg,strUrlSeg,StringComparison.InvariantCultureIgnoreCase)!=0)
                    {
                        throw new SharePointException(string.Format("GetSPUrlParts2 Unexpected: uriSubSite {0} is not a prefix of uriDoc {1}. Segments {2}!={3}", uriSubSite,uriUrlPathJustSite,strSubSeg,strUrlSeg), 5);
                    }
                }

                spUrlParts.site = WebHelpers.normalizeUrl(strSubSite,false).TrimEnd('/', ' ');
                // whole site = "/webs/ho/here"
                Logger.Debug("GetSPUrlParts2 (WebUrlFromPageUrl) found site: {0}", spUrlParts.site);
              
                //What is left now (i)  Example: /documents/stuff/item.pdf
                int nSkip = arySubSiteSegs.Length ;
                // Continuing the example, nSkip is 3 and the library segment is
                // Shared%20Documents/.
                if (nSkip < aryUrlPathSegs.Length)
                {
                    // For a _layouts/ page right after the web, the library is the ListId query
                    // value and pathAfterDocLib is the raw query string including the ?. nSkip
                    // jumps to the end so nothing more is appended.
                    if (CultureUtils.EqualsIgnoreCase(aryUrlPathSegs[nSkip], "_layouts/"))
                    {
                        //this is an edge case, working around SharePoint's  own mal-form URL for the "All Items" document viewer
                        var ListId = UriQueryBuilder.getParamValue(uriUrlPath, "ListId");

                        // Resolves documents in the 'View all' page.
                        spUrlParts.documentLibrary = ListId;
                        spUrlParts.pathAfterDocLib = uriUrlPath.Query;

                        nSkip = aryUrlPathSegs.Length;
                    }
                    else
                    {
                        //documentLibrary, or "lists/" followed by the list name
                        int numSeg = 1;
                        // lists/ takes the following segment along only when one exists.
                        // Lists/Tasks/AllItems.aspx gives library Lists/Tasks/ and path
                        // AllItems.aspx, while a URL ending in Lists/ gives library Lists/.
                        if (nSkip + 1 < aryUrlPathSegs.Length && CultureUtils.EqualsIgnoreCase(aryUrlPathSegs[nSkip], "lists/"))
                            numSeg = 2;

                        // Segments keep their trailing slash, so the library comes out as e.g.
                        // "Shared Documents/" after unescaping.
                        spUrlParts.documentLibrary = WebHelpers.UnescapeDataStringEx(string.Join(string.Empty, aryUrlPathSegs, nSkip, numSeg));
                        nSkip += numSeg;
                    }
                }

                //pathAfterDocLib
                if (nSkip < aryUrlPathSegs.Length)
                {
                    // The rest is joined without separators because each segment already ends in
                    // /; the example yields folder/a.docx plus any query.
                    fileAndPath = string.Join(string.Empty, aryUrlPathSegs, nSkip, aryUrlPathSegs.Length - nSkip);
                    spUrlParts.pathAfterDocLib = WebHelpers.UnescapeDataStringEx(fileAndPath) + uriUrlPath.Query;
                }
            }
            catch (WebException webExcept)
            {
                if (throwOnError)
                    throw;
                Logger.Debug(webExcept, "Error connecting to site: {0} conn.SiteUrl: {1} - WebException", url, SiteUrl);                
            }
            catch (InvalidOperationException ioe)
            {
                // InvalidOperationException is only logged, even when throwOnError is true.
                Logger.Debug(ioe, "Error connecting to site: {0} conn.SiteUrl: {1} - InvalidOperationException", url, SiteUrl);                 
            }
            catch (Exception ex)
            {
                if (throwOnError)
                    throw;
                Logger.Debug(ex, "Error connecting to site: {0} conn.SiteUrl: {1} - Inner Exception", url, SiteUrl);                 
            }
            return spUrlParts;
        }//fn GetSPUrlParts2

        /// <summary>
        /// Returns how many trailing segments to drop so the search starts at the segment before
        /// the first _layouts, compared case-insensitively without slashes. For /, sites/, a/,
        /// _layouts/, 15/ and x.aspx it returns 6 - 3 = 3, leaving /sites/a/ as the first
        /// candidate. Without _layouts it returns 0.
        /// </summary>
        private static int SkipSPKnownNonSiteSegments(string[] segments)
        {
            for (int i = 0; i < segments.Length; ++i)
                if (CultureUtils.EqualsIgnoreCase(segments[i].Trim('/'), "_layouts"))
                    return segments.Length - i;
            return 0;
        }//fn//SkipSPKnownNonSiteSegments

        /// <summary>
        /// Finds the site for a URL by trying ever shorter path prefixes, longest first, where
        /// offset counts the trailing segments dropped. For each prefix a connection is opened, and
        /// GetListCollection must succeed. When exactly one segment has been dropped, the
        /// web-service based GetSPUrlParts2 is tried first, and its answer wins if it names a site.
        /// userMsg reports success or failure; the result is null only when the outer fallback
        /// fails without throwing.
        /// </summary>
        public static SPUrlParts GetSPUrlParts(string url, ICredentials cred, 
                                                X509Certificate clientCert, IWebProxy proxy, 
                                                OnCreateConnection onCreate, out string userMsg, bool throwOnError)
        {
            userMsg = string.Empty;
            SPUrlParts spUrlParts = new SPUrlParts();

            try
            {
                // Trailing slashes and spaces are trimmed first, so the last segment is the final
                // name rather than an empty one.
                var uri = new Uri(url.TrimEnd('/', ' '));
                var segments = uri.Segments;
                int offset = SkipSPKnownNonSiteSegments(segments);


                for (; offset < segments.Length; ++offset)
                {
                    // Reached only when offset starts at 0 or 1. A _layouts skip that starts
                    // deeper never tries GetSPUrlParts2 inside this loop.
                    if (offset == 1)
                    {// means optimized got all the infotmation: site, document library and file path
                        spUrlParts = GetSPUrlParts2(url, cred, clientCert, proxy, onCreate, false);
                        if (spUrlParts != null && spUrlParts.site.NotEmpty())
                        {
                            userMsg = Messages.ConnectionSucceeded;
                            return spUrlParts;
                        }
                    }

                    // The last try is the bare root prefix "/".
                    bool lastTry = offset == segments.Length - 1;

                    string prefix = string.Join(string.Empty, segments, 0, segments.Length - offset);
                    var res = new Uri(uri.Scheme + Uri.SchemeDelimiter + uri.Authority + prefix);

                    SharePointConnection conn = CreateConnection(res.ToString(), cred, clientCert, proxy, onCreate);
                    try
                    {
                        try
                        {
                            Logger.Debug("Opening connection to: {0}", res);
                            // login to server
                            conn.Open();
                        }
                        catch (WebException)
                        {
                            // A WebException from Open is only logged; the prefix counts as a site
                            // only if GetListCollection below succeeds.
                            Logger.Debug("Site {0} has no login service", res);
                        }

                        Logger.Debug("GetListCollection from site: {0}", res);
                        //verify connection
                        conn.Lists.GetListCollection();

                        // Site is the probed prefix, trimmed of a trailing slash or space.
                        spUrlParts.site = res.ToString();
                        if (spUrlParts.site != null) spUrlParts.site = spUrlParts.site.TrimEnd('/', ' ');

                        if (offset > 0)
                        {
                            // The segment right after the site prefix is taken as the library,
                            // trimmed and unescaped; with offset 1 in the example that is Docs.
                            spUrlParts.documentLibrary = segments[segments.Length - offset];
                            if (spUrlParts.documentLibrary != null) spUrlParts.documentLibrary = spUrlParts.documentLibrary.TrimEnd('/', ' ');

                            spUrlParts.documentLibrary = Uri.UnescapeDataString(spUrlParts.documentLibrary);
                        }

                        break;
                    }
                    catch (WebException ex)
                    {
                        Logger.Debug(ex, "Error connecting to site: {0} - WebException", res);

                        // A not-found answer moves on to the next shorter prefix unless this was
                        // the root. Any other WebException ends the search, and it is rethrown
                        // when throwOnError is set.
                        if (!lastTry && ErrorUtil.IsNotFoundException(ex))
                            continue;

                        if (throwOnError)
                            throw;

                        break;
                    }
                    catch (InvalidOperationException ioe)
                    {
                        // InvalidOperationException always moves on to the next prefix; it is
                        // rethrown only on the root try with throwOnError.
                        if (lastTry && throwOnError)
                            throw;

                        Logger.Debug(ioe, "Error connecting to site: {0} - InvalidOperationException", res);
                        continue;
                    }
                    catch (Exception ex2)
                    {
                        // Any other exception ends the search, rethrown or logged depending on
                        // throwOnError.
                        if (throwOnError)
                            throw;

                        Logger.Debug(ex2, "Error connecting to site: {0} - inner Exception", res);

                        break;
                    }
                }

                // Both success branches set the same message, whether the URL itself or one of its
                // parents turned out to be the site.
                if (string.IsNullOrEmpty(spUrlParts.site))
                {
                    userMsg = String.Format(Messages.FailedConnect, url);
                }
                else if (offset == 0)
                {
                    userMsg = Messages.ConnectionSucceeded;
                }
                else
                {
                    userMsg = Messages.ConnectionSucceeded;  // continue to support like before
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex, "Unexpected error connecting to site - about to call GetSPUrlParts2 ... - outer Exception");

                // Unauthorized errors are rethrown as they are and never passed to the fallback.
                if (ExceptionUtils.isUnauthorized(ex))
                    throw;

                // Redirect to GetSPUrlParts2()
                spUrlParts = GetSPUrlParts2(url, cred, clientCert, proxy, onCreate, false);
                if (spUrlParts != null && spUrlParts.site.NotEmpty())
                {
                    userMsg = Messages.ConnectionSucceeded;
                    return spUrlParts;
                }

                if (throwOnError)
                    throw;
                Logger.Debug(ex, "Unexpected error connecting to site...");
                userMsg = string.Format(Messages.FailedConnect, url);
                spUrlParts = null;
            }
            return spUrlParts;
        }//fn GetSPUrlParts
        /// <summary>
        /// Returns only the site part, or null when GetSPUrlParts gave up; userMsg and throwOnError
        /// behave as they do there.
        /// </summary>
        public static string GetSiteFromUrl(string url,
                                            ICredentials cred,
                                            X509Certificate clientCert, IWebProxy proxy,
                                            OnCreateConnection onCreate, out string userMsg, bool throwOnError)
        {
            var urlParts = GetSPUrlParts(url, cred, clientCert, proxy, onCreate, out userMsg, throwOnError);
            return urlParts != null ? urlParts.site : null;
        }
        #endregion

        /// <summary>
        /// Returns the form digest for REST writes, fetching a new one through sites.asmx once the
        /// cached one has expired. The lock covers only the reads and writes of the cached fields,
        /// not the fetch. Several threads that see an expired digest may each fetch one, and the
        /// last to finish wins. For example, TimeoutSeconds 1800 keeps a digest for 30 minutes of
        /// local time.
        /// </summary>
        public override string GetXRequestDigest()
        {
            lock (this)
            {
                // A digest is reused only while its expiry lies ahead and a value exists.
                if (DateTime.Now < _restDigestExpiration && _restDigestValue != null)
                    return _restDigestValue;
            }

            // Called outside the lock; if it throws, the old cached values stay untouched.
            var informationDigest = Sites.GetUpdatedFormDigestInformation(null);

            lock (this)
            {
                _restDigestValue = informationDigest.DigestValue;
                // Expiry is counted from when the answer arrived, in local time.
                _restDigestExpiration = DateTime.Now.AddSeconds(informationDigest.TimeoutSeconds);

                return _restDigestValue;
            }
        }

        /// <summary>
        /// Every request made through this method passes the current hook chain's OnGetWebRequest
        /// before it is returned.
        /// </summary>
        public override HttpWebRequest CreateWebRequest(string absoluteUrl)
        {
            var wr = base.CreateWebRequest(absoluteUrl);
            if (ServiceHooks != null)
                ServiceHooks.OnGetWebRequest(wr);

            return wr;
        }

        /// <summary>
        /// Retries follow the hook chain current at the time of the call, so calls made after a
        /// forms login go through FormsLoginHook.
        /// </summary>
        public override T RetryWebCall<T>(string url, Functor<T> func)
        {
            return BaseServiceHooks.RetryWebCall(ServiceHooks, url, func);
        }

        /// <summary>
        /// Copies the connection's settings into a newly built SOAP proxy and sets its URL from the
        /// relative endpoint path. Credentials, cookie container and proxy object are shared by
        /// reference, so cookies added later are seen by this proxy. PreAuthenticate, the redirect
        /// flag, the connection group and the hook chain are fixed at this moment and do not follow
        /// later changes.
        /// </summary>
        private void InitializeServiceReference(CustomSoapHttpClientProtocol service, string relativeUrl)
        {
            // The proxy gets its own MyServiceHooks in front of the connection's current chain, so
            // its responses feed SetAuthConfig.
            service.HooksHandler = new MyServiceHooks(ServiceHooks, service, this);
            service.Url = GetAbsoluteUrl(relativeUrl, false);
            service.Credentials = Credentials;
            service.AllowAutoRedirect = AllowAutoRedirect;
            if (CookieContainer != null)
                service.CookieContainer = CookieContainer;
            service.PreAuthenticate = PreAuthenticate;
            service.Proxy = Proxy;
            if (ClientCertificate != null)
                service.ClientCertificates.Add(ClientCertificate);
            service.UserAgent = Utils.getUserAgent();
            // An empty group name leaves the proxy's own default.
            if (CultureUtils.NotEmpty(ConnectionGroupName))
                service.ConnectionGroupName = ConnectionGroupName;
            service.UnsafeAuthenticatedConnectionSharing = UnsafeAuthenticatedConnectionSharing;
        }

        /// <summary>
        /// Wrapper for a custom endpoint under _layouts. SOAP faults become a SharePointException
        /// whose message is the fault detail's inner text.
        /// </summary>
        public sealed class PermissionsReportService
        {
            private readonly com.daltedor.sharepoint.services.PermissionsReport.PermissionsReport _service;

            internal PermissionsReportService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.PermissionsReport.PermissionsReport();
                conn.InitializeServiceReference(_service, "_layouts/obvaro/PermissionsReportService.asmx");
            }

            public com.daltedor.sharepoint.services.PermissionsReport.PermissionResult HasOpenPermissions(string url, string[] loginNames)
            {
                try
                {
                    return _service.HasOpenPermissions(url, loginNames);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// This overload calls HasOpenPermissionsByArray, checking many URLs in one call.
            /// </summary>
            public com.daltedor.sharepoint.services.PermissionsReport.PermissionResult[] HasOpenPermissions(string[] urls, string[] loginNames)
            {
                try
                {
                    return _service.HasOpenPermissionsByArray(urls, loginNames);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetVersion()
            {
                try
                {
                    return _service.GetVersion();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for DocumentSharing.svc. Every request carries the same kind of base request: a
        /// fixed client application id and the UI language of the current thread. SOAP faults go
        /// through SharePointException.CreateSharePointException.
        /// </summary>
        public sealed class DocumentSharingService
        {
            private readonly com.daltedor.sharepoint.services.DocumentSharing _service;
            /// <summary>
            /// Fixed client application id sent in every base request.
            /// </summary>
            private const string AppName = "harmon.ie";

            internal DocumentSharingService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.DocumentSharing();
                conn.InitializeServiceReference(_service, "_vti_bin/DocumentSharing.svc");
            }

            /// <summary>
            /// Requests basic principal details for the item and wraps the response in
            /// SharePointDocumentSharingData.
            /// </summary>
            public SharePointDocumentSharingData GetPermissions(string itemUrl)
            {
                try
                {
                    var getPermissionsOperationRequest = new GetPermissionsOperationRequest
                                                             {
                                                                 BaseRequest = CreateBaseRequest(),
                                                                 Document = CreateDocument(itemUrl),
                                                                 PrincipalDetailsView = PrincipalDetailsView.Basic
                                                             };

                    var response = _service.GetPermissions(getPermissionsOperationRequest);

                    return new SharePointDocumentSharingData(response);
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }

            /// <summary>
            /// Asks the server to generate both the tokenized edit link and the tokenized view link
            /// for the item.
            /// </summary>
            public SetLinksOperationResponse SetLinks(string itemUrl)
            {
                try
                {
                    var setLinksOperationRequest = new SetLinksOperationRequest
                                                       {
                                                           BaseRequest = CreateBaseRequest(),
                                                           Document = CreateDocument(itemUrl),
                                                           TokenizedEditLinkAction = SetLinkAction.Generate,
                                                           TokenizedViewLinkAction = SetLinkAction.Generate
                                                       };

                    var response = _service.SetLinks(setLinksOperationRequest);

                    return response;
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }

            /// <summary>
            /// Returns only the HostSharingCapabilities part of the response.
            /// </summary>
            public HostSharingCapabilities GetHostSharingCapabilities(string itemUrl)
            {
                try
                {
                    var getHostSharingCapabilitiesOperationRequest = new GetHostSharingCapabilitiesOperationRequest
                                                                         {
                                                                             BaseRequest = CreateBaseRequest(),
                                                                             Document = CreateDocument(itemUrl)
                                                                         };

                    var response = _service.GetHostSharingCapabilities(getHostSharingCapabilitiesOperationRequest);

                    return response.HostSharingCapabilities;
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }

            public DocumentSharingUserCapabilities GetUserSharingAttributes(string itemUrl)
            {
                try
                {
                    var getUserSharingAttributesOperationRequest = new GetUserSharingAttributesOperationRequest
                                                                       {
                                                                           BaseRequest = CreateBaseRequest(),
                                                                           Document = CreateDocument(itemUrl)
                                                                       };

                    var response = _service.GetUserSharingAttributes(getUserSharingAttributesOperationRequest);

                    return new DocumentSharingUserCapabilities(response);
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }

            /// <summary>
            /// force true sends PermissionMode.Update and false sends PermissionMode.Revoke; the
            /// other arguments pass on to the private overload.
            /// </summary>
            public SetPermissionsOperationResponse SetPermissions(string itemUrl, SharePointDocumentSharingData data, string customMessage, bool force, bool invitePeople)
            {
                return SetPermissions(itemUrl, data, customMessage, invitePeople, force ? PermissionMode.Update : PermissionMode.Revoke);
            }

            /// <summary>
            /// Market is the two-letter code of the current thread's UI culture, for example "en"
            /// for en-US, so it follows the thread that builds the request.
            /// </summary>
            private static SharingOperationBaseRequest CreateBaseRequest()
            {
                return new SharingOperationBaseRequest
                           {
                               ClientAppId = AppName,
                               Market = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName
                           };
            }

            /// <summary>
            /// A null or empty URL gives a null document, so the request goes out without one
            /// rather than with an empty identifier.
            /// </summary>
            private static Document CreateDocument(string url)
            {
                return string.IsNullOrEmpty(url)
                           ? null
                           : new Document
                                 {
                                     Identifier = url,
                                     IdentifierType = DocumentIdentifierType.WebUrl
                                 };
            }

            /// <summary>
            /// One recipient entry per item in data, in the same order, with the role from
            /// DocumentSharingPermission.GetRole for that item's access value. An empty data set
            /// gives an empty array.
            /// </summary>
            private static RecipientRoleInfo[] CreatePermissions(SharePointDocumentSharingData data)
            {
                var permissions = new RecipientRoleInfo[data.Count];

                for (int i = 0; i < data.Count; i++)
                {
                    permissions[i] = new RecipientRoleInfo
                                         {
                                             Recipient = CreateRecipient(data[i]),
                                             Role = DocumentSharingPermission.GetRole(data[i].Access)
                                         };
                }

                return permissions;
            }

            private static IdentityInfo CreateRecipient(DocumentSharingPermission documentSharingData)
            {
                string id = documentSharingData.Id;
                var identity = new IdentityInfo
                                   {
                                       Identifier = documentSharingData.Id,
                                       IdentityType = DocumentSharingPermission.GetIdentityType(documentSharingData.IdType)
                                   };
                var ids = id?.Split('|') ?? new string[0];
                if (ids.Length == 3 && ids[1] == "membership" && ids[2].Contains("@"))
                    identity.EmailAddress = ids[2];
                return identity;
            }


            /// <summary>
            /// Feed notifications and tokenized links in notifications are always off; a
            /// server-managed notification is sent only when invitePeople is true.
            /// </summary>
            private SetPermissionsOperationResponse SetPermissions(string itemUrl, SharePointDocumentSharingData data, string customMessage, bool invitePeople, PermissionMode permissionMode)
            {
                try
                {
                    var setPermissionsOperationRequest = new SetPermissionsOperationRequest
                                                             {
                                                                 BaseRequest = CreateBaseRequest(),
                                                                 CustomMessageText = customMessage,
                                                                 Document = CreateDocument(itemUrl),
                                                                 PermissionMode = permissionMode,
                                                                 Recipients = CreatePermissions(data),
                                                                 SendFeedNotification = false,
                                                                 SendServerManagedNotification = invitePeople,
                                                                 SendTokenizedLinkInNotifications = false
                                                             };

                    var response = _service.SetPermissions(setPermissionsOperationRequest);

                    return response;
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/publishedlinksservice.asmx; faults go through
        /// CreateSharePointException.
        /// </summary>
        public sealed class PublishedLinksServiceService
        {
            private PublishedLinksService.PublishedLinksService _service;

            internal PublishedLinksServiceService(SharePointConnection conn)
            {
                _service = new PublishedLinksService.PublishedLinksService();
                conn.InitializeServiceReference(_service, "_vti_bin/publishedlinksservice.asmx");
            }

            public com.daltedor.sharepoint.services.PublishedLinksService.ServerLink[] GetLinks()
            {
                try
                {
                    return _service.GetLinks();
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }
        }

        /// <summary>
        /// Pass-through wrapper for _vti_bin/dws.asmx. Each method returns the service's string
        /// result unchanged and only converts SOAP faults.
        /// </summary>
        public sealed class DwsService
        {
            private com.daltedor.sharepoint.services.Dws.Dws _service;

            internal DwsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Dws.Dws();
                conn.InitializeServiceReference(_service, "_vti_bin/dws.asmx");
            }

            public string CreateDws(string name, string users, string title, string documents)
            {
                try
                {
                    return _service.CreateDws(name, users, title, documents);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string DeleteDws()
            {
                try
                {
                    return _service.DeleteDws();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetDwsMetaData(string document, string id, bool minimal)
            {
                try
                {
                    return _service.GetDwsMetaData(document, id, minimal);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetDwsData(string document, string lastUpdate)
            {
                try
                {
                    return _service.GetDwsData(document, lastUpdate);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string UpdateDwsData(string updates, string meetingInstance)
            {
                try
                {
                    return _service.UpdateDwsData(updates, meetingInstance);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string RemoveDwsUser(string id)
            {
                try
                {
                    return _service.RemoveDwsUser(id);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string RenameDws(string title)
            {
                try
                {
                    return _service.RenameDws(title);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string FindDwsDoc(string id)
            {
                try
                {
                    return _service.FindDwsDoc(id);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string CanCreateDwsUrl(string url)
            {
                try
                {
                    return _service.CanCreateDwsUrl(url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string CreateFolder(string url)
            {
                try
                {
                    return _service.CreateFolder(url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string DeleteFolder(string url)
            {
                try
                {
                    return _service.DeleteFolder(url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/forms.asmx that reads the form collection of a list or one form by
        /// URL.
        /// </summary>
        public sealed class FormsService
        {
            private com.daltedor.sharepoint.services.Forms.Forms _service;

            internal FormsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Forms.Forms();
                conn.InitializeServiceReference(_service, "_vti_bin/forms.asmx");
            }

            public System.Xml.XmlNode GetFormCollection(string listName)
            {
                try
                {
                    return _service.GetFormCollection(listName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetForm(string listName, string formUrl)
            {
                try
                {
                    return _service.GetForm(listName, formUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Pass-through wrapper for _vti_bin/meetings.asmx; arguments, including the uint sequence,
        /// recurrence and lcid values, reach the service as given.
        /// </summary>
        public sealed class MeetingsService
        {
            private com.daltedor.sharepoint.services.Meetings.Meetings _service;

            internal MeetingsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Meetings.Meetings();
                conn.InitializeServiceReference(_service, "_vti_bin/meetings.asmx");
            }

            public System.Xml.XmlNode CreateWorkspace(string title, string templateName, uint lcid, com.daltedor.sharepoint.services.Meetings.TimeZoneInf timeZoneInformation)
            {
                try
                {
                    return _service.CreateWorkspace(title, templateName, lcid, timeZoneInformation);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void DeleteWorkspace()
            {
                try
                {
                    _service.DeleteWorkspace();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetMeetingWorkspaces(bool recurring)
            {
                try
                {
                    return _service.GetMeetingWorkspaces(recurring);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void SetWorkspaceTitle(string title)
            {
                try
                {
                    _service.SetWorkspaceTitle(title);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode AddMeetingFromICal(string organizerEmail, string icalText)
            {
                try
                {
                    return _service.AddMeetingFromICal(organizerEmail, icalText);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode AddMeeting(string organizerEmail, string uid, uint sequence, System.DateTime utcDateStamp, string title, string location, System.DateTime utcDateStart, System.DateTime utcDateEnd, bool nonGregorian)
            {
                try
                {
                    return _service.AddMeeting(organizerEmail, uid, sequence, utcDateStamp, title, location, utcDateStart, utcDateEnd, nonGregorian);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateMeetingFromICal(string icalText, bool ignoreAttendees)
            {
                try
                {
                    return _service.UpdateMeetingFromICal(icalText, ignoreAttendees);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void UpdateMeeting(string uid, uint sequence, System.DateTime utcDateStamp, string title, string location, System.DateTime utcDateStart, System.DateTime utcDateEnd, bool nonGregorian)
            {
                try
                {
                    _service.UpdateMeeting(uid, sequence, utcDateStamp, title, location, utcDateStart, utcDateEnd, nonGregorian);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveMeeting(uint recurrenceId, string uid, uint sequence, System.DateTime utcDateStamp, bool cancelMeeting)
            {
                try
                {
                    _service.RemoveMeeting(recurrenceId, uid, sequence, utcDateStamp, cancelMeeting);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void SetAttendeeResponse(string attendeeEmail, uint recurrenceId, string uid, uint sequence, System.DateTime utcDateTimeOrganizerCriticalChange, System.DateTime utcDateTimeAttendeeCriticalChange, com.daltedor.sharepoint.services.Meetings.AttendeeResponse response)
            {
                try
                {
                    _service.SetAttendeeResponse(attendeeEmail, recurrenceId, uid, sequence, utcDateTimeOrganizerCriticalChange, utcDateTimeAttendeeCriticalChange, response);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetMeetingsInformation(uint requestFlags, uint lcid)
            {
                try
                {
                    return _service.GetMeetingsInformation(requestFlags, lcid);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RestoreMeeting(string uid)
            {
                try
                {
                    _service.RestoreMeeting(uid);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/people.asmx to resolve or search principals; addToUserInfoList is
        /// passed to the server as given.
        /// </summary>
        public sealed class PeopleService
        {
            private com.daltedor.sharepoint.services.People.People _service;

            internal PeopleService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.People.People();
                conn.InitializeServiceReference(_service, "_vti_bin/people.asmx");
            }

            public com.daltedor.sharepoint.services.People.PrincipalInfo[] ResolvePrincipals(string[] principalKeys, SPPrincipalType principalType, bool addToUserInfoList)
            {
                try
                {
                    return _service.ResolvePrincipals(principalKeys, principalType, addToUserInfoList);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.People.PrincipalInfo[] SearchPrincipals(string searchText, int maxResults, SPPrincipalType principalType)
            {
                try
                {
                    return _service.SearchPrincipals(searchText, maxResults, principalType);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/permissions.asmx; object names, types and masks reach the service
        /// unchecked.
        /// </summary>
        public sealed class PermissionsService
        {
            private com.daltedor.sharepoint.services.Permissions.Permissions _service;

            internal PermissionsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Permissions.Permissions();
                conn.InitializeServiceReference(_service, "_vti_bin/permissions.asmx");
            }

            public System.Xml.XmlNode GetPermissionCollection(string objectName, string objectType)
            {
                try
                {
                    return _service.GetPermissionCollection(objectName, objectType);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddPermission(string objectName, string objectType, string permissionIdentifier, string permissionType, int permissionMask)
            {
                try
                {
                    _service.AddPermission(objectName, objectType, permissionIdentifier, permissionType, permissionMask);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddPermissionCollection(string objectName, string objectType, System.Xml.XmlNode permissionsInfoXml)
            {
                try
                {
                    _service.AddPermissionCollection(objectName, objectType, permissionsInfoXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void UpdatePermission(string objectName, string objectType, string permissionIdentifier, string permissionType, int permissionMask)
            {
                try
                {
                    _service.UpdatePermission(objectName, objectType, permissionIdentifier, permissionType, permissionMask);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemovePermission(string objectName, string objectType, string permissionIdentifier, string permissionType)
            {
                try
                {
                    _service.RemovePermission(objectName, objectType, permissionIdentifier, permissionType);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemovePermissionCollection(string objectName, string objectType, System.Xml.XmlNode memberIdsXml)
            {
                try
                {
                    _service.RemovePermissionCollection(objectName, objectType, memberIdsXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/UserProfileService.asmx. Each method converts faults using the
        /// detail text, except UpdateLink, which uses CreateSharePointException.
        /// </summary>
        public sealed class ProfileService
        {
            private readonly com.daltedor.sharepoint.services.Profile.UserProfileService _service;
           
            internal ProfileService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Profile.UserProfileService();
                conn.InitializeServiceReference(_service, "_vti_bin/UserProfileService.asmx");
            }

            public com.daltedor.sharepoint.services.Profile.ContactData AddColleague(string accountName, string colleagueAccountName, string group, com.daltedor.sharepoint.services.Profile.Privacy privacy, bool isInWorkGroup)
            {
                try
                {
                    return _service.AddColleague(accountName, colleagueAccountName, group, privacy, isInWorkGroup);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveColleague(string accountName, string colleagueAccountName)
            {
                try
                {
                    _service.RemoveColleague(accountName, colleagueAccountName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Profile.ContactData[] GetUserColleagues(string accountName)
            {
                try
                {
                    return _service.GetUserColleagues(accountName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void ModifyUserPropertyByAccountName(string accountName, com.daltedor.sharepoint.services.Profile.PropertyData[] newData)
            {
                try
                {
                    _service.ModifyUserPropertyByAccountName(accountName, newData);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Profile.PropertyData[] GetUserProfileByName(string accountName)
            {
                try
                {
                    return _service.GetUserProfileByName(accountName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Profile.PropertyData[] GetUserProfileByGuid(System.Guid userGuid)
            {
                try
                {
                    return _service.GetUserProfileByGuid(userGuid);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Profile.MembershipData[] GetUserMemberships(string accountName)
            {
                try
                {
                    return _service.GetUserMemberships(accountName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Profile.QuickLinkData[] GetUserLinks(string accountName)
            {
                try
                {
                    return _service.GetUserLinks(accountName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Profile.QuickLinkData AddLink(string accountName, string name, string url, string group, com.daltedor.sharepoint.services.Profile.Privacy privacy)
            {
                try
                {
                    return this._service.AddLink(accountName, name, url, group, privacy);
                }
                catch (SoapException ex)
                {                    
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveLink(string accountName, int id)
            {
                try
                {
                    _service.RemoveLink(accountName, id);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void UpdateLink(string accountName, com.daltedor.sharepoint.services.Profile.QuickLinkData data)
            {
                try
                {
                    _service.UpdateLink(accountName, data);
                }
                catch (SoapException ex)
                {                    
                    throw SharePointException.CreateSharePointException(ex);
                }
            }
        }

        /// <summary>
        /// Search through the REST endpoints _api/search and _api/search/postquery, via
        /// RestService.
        /// </summary>
        public class SearchRest
        {
            private const string SEARCH_API_URI_GET = "_api/search";
            private const string SEARCH_API_URI_POST = "_api/search/postquery";

            private readonly RestService _restService;

            /// <summary>
            /// Public, unlike the SOAP wrappers' constructors, so it can be created outside the
            /// connection.
            /// </summary>
            public SearchRest(SharePointConnection conn)
            {
                _restService = new RestService(conn, SEARCH_API_URI_GET, SEARCH_API_URI_POST);
            }

            /// <summary>
            /// Any exception, including WebException, is wrapped in a SharePointException that
            /// keeps the original message.
            /// </summary>
            public virtual string Query(string query)
            {
                try
                {
                    return _restService.Query(query);
                }
                catch (Exception ex)
                {
                    throw new SharePointException(ex.Message, ex);
                }
            }

            /// <summary>
            /// Not wrapped: whatever RestService.IsOnline throws reaches the caller.
            /// </summary>
            public bool IsOnline()
            {
                return _restService.IsOnline();
            }
        }


        /// <summary>
        /// Wrapper for _vti_bin/sitedata.asmx; out and ref parameters pass straight through to and
        /// from the service.
        /// </summary>
        public sealed class SiteDataService
        {
            private com.daltedor.sharepoint.services.SiteData.SiteData _service;

            internal SiteDataService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.SiteData.SiteData();
                conn.InitializeServiceReference(_service, "_vti_bin/sitedata.asmx");
            }

            /// <summary>
            /// Returns the service's uint result, with site and web URLs given back through the out
            /// parameters.
            /// </summary>
            public uint GetSiteAndWeb(string strUrl, out string strSite, out string strWeb)
            {
                try
                {
                    return _service.GetSiteAndWeb(strUrl, out strSite, out strWeb);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public uint GetSite(out com.daltedor.sharepoint.services.SiteData._sSiteMetadata sSiteMetadata, out com.daltedor.sharepoint.services.SiteData._sWebWithTime[] vWebs, out string strUsers, out string strGroups, out string[] vGroups)
            {
                try
                {
                    return _service.GetSite(out sSiteMetadata, out vWebs, out strUsers, out strGroups, out vGroups);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public uint GetWeb(out com.daltedor.sharepoint.services.SiteData._sWebMetadata sWebMetadata, out com.daltedor.sharepoint.services.SiteData._sWebWithTime[] vWebs, out com.daltedor.sharepoint.services.SiteData._sListWithTime[] vLists, out com.daltedor.sharepoint.services.SiteData._sFPUrl[] vFPUrls, out string strRoles, out string[] vRolesUsers, out string[] vRolesGroups)
            {
                try
                {
                    return _service.GetWeb(out sWebMetadata, out vWebs, out vLists, out vFPUrls, out strRoles, out vRolesUsers, out vRolesGroups);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public uint GetList(string strListName, out com.daltedor.sharepoint.services.SiteData._sListMetadata sListMetadata, out com.daltedor.sharepoint.services.SiteData._sProperty[] vProperties)
            {
                try
                {
                    return _service.GetList(strListName, out sListMetadata, out vProperties);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetListItems(string strListName, string strQuery, string strViewFields, uint uRowLimit)
            {
                try
                {
                    return _service.GetListItems(strListName, strQuery, strViewFields, uRowLimit);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public uint EnumerateFolder(string strFolderUrl, out com.daltedor.sharepoint.services.SiteData._sFPUrl[] vUrls)
            {
                try
                {
                    return _service.EnumerateFolder(strFolderUrl, out vUrls);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public uint GetAttachments(string strListName, string strItemId, out string[] vAttachments)
            {
                try
                {
                    return _service.GetAttachments(strListName, strItemId, out vAttachments);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public bool GetURLSegments(string strURL, out string strWebID, out string strBucketID, out string strListID, out string strItemID)
            {
                try
                {
                    return _service.GetURLSegments(strURL, out strWebID, out strBucketID, out strListID, out strItemID);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public uint GetListCollection(out com.daltedor.sharepoint.services.SiteData._sList[] vLists)
            {
                try
                {
                    return _service.GetListCollection(out vLists);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// lastItemIdOnPage is passed by ref, so the value the service writes back is visible
            /// to the caller for the next call.
            /// </summary>
            public string GetContent(com.daltedor.sharepoint.services.SiteData.ObjectType objectType, string objectId, string folderUrl, string itemId, bool retrieveChildItems, bool securityOnly, ref string lastItemIdOnPage)
            {
                try
                {
                    return _service.GetContent(objectType, objectId, folderUrl, itemId, retrieveChildItems, securityOnly, ref lastItemIdOnPage);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public uint GetSiteUrl(string Url, out string siteUrl, out string siteId)
            {
                try
                {
                    return _service.GetSiteUrl(Url, out siteUrl, out siteId);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// LastChangeId and CurrentChangeId are ref values the service may update, and
            /// moreChanges is whatever the service reports.
            /// </summary>
            public string GetChanges(com.daltedor.sharepoint.services.SiteData.ObjectType objectType, string contentDatabaseId, ref string LastChangeId, ref string CurrentChangeId, int Timeout, out bool moreChanges)
            {
                try
                {
                    return _service.GetChanges(objectType, contentDatabaseId, ref LastChangeId, ref CurrentChangeId, Timeout, out moreChanges);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/sites.asmx. GetUpdatedFormDigestInformation supplies the digest and
        /// its timeout to GetXRequestDigest.
        /// </summary>
        public sealed class SitesService
        {
            private com.daltedor.sharepoint.services.Sites.Sites _service;

            internal SitesService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Sites.Sites();
                conn.InitializeServiceReference(_service, "_vti_bin/sites.asmx");
            }

            public uint GetSiteTemplates(uint LCID, out com.daltedor.sharepoint.services.Sites.Template[] TemplateList)
            {
                try
                {
                    return _service.GetSiteTemplates(LCID, out TemplateList);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetUpdatedFormDigest()
            {
                try
                {
                    return _service.GetUpdatedFormDigest();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Sites.FormDigestInformation GetUpdatedFormDigestInformation(string url)
            {
                try
                {
                    return _service.GetUpdatedFormDigestInformation(url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public int ExportWeb(string jobName, string webUrl, string dataPath, bool includeSubwebs, bool includeUserSecurity, bool overWrite, int cabSize)
            {
                try
                {
                    return _service.ExportWeb(jobName, webUrl, dataPath, includeSubwebs, includeUserSecurity, overWrite, cabSize);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public int ImportWeb(string jobName, string webUrl, string[] dataFiles, string logPath, bool includeUserSecurity, bool overWrite)
            {
                try
                {
                    return _service.ImportWeb(jobName, webUrl, dataFiles, logPath, includeUserSecurity, overWrite);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/SocialDataService.asmx that supplies fixed values for the arguments
        /// it does not offer to callers.
        /// </summary>
        public sealed class SocialDataService
        {
            private com.daltedor.sharepoint.services.SocialDataService _service;

            internal SocialDataService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.SocialDataService();
                conn.InitializeServiceReference(_service, "_vti_bin/SocialDataService.asmx");
            }

            public System.DateTime SetRating(string url, int rating, string title, FeedbackData analysisDataEntry)
            {
                try
                {
                    return _service.SetRating(url, rating, title, analysisDataEntry);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public SocialRatingDetail GetRatingOnUrl(string url)
            {
                try
                {
                    return _service.GetRatingOnUrl(url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public int CountRatingsOnUrl(string url)
            {
                try
                {
                    return _service.CountRatingsOnUrl(url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public SocialRatingAverageDetail GetRatingAverageOnUrl(string url)
            {
                try
                {
                    return _service.GetRatingAverageOnUrl(url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public SocialRatingDetail GetRatingOfUserOnUrl(string userAccountName, string url)
            {
                try
                {
                    return _service.GetRatingOfUserOnUrl(userAccountName, url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
            
            /// <summary>
            /// Passes 0 and null for the two further arguments of GetCommentsOnUrl.
            /// </summary>
            public SocialCommentDetail[] GetCommentsOnUrl(string url, int maxItems)
            {
                try
                {
                    return _service.GetCommentsOnUrl(url, maxItems, 0, null);
                }
                catch (SoapException ex)
                {                    
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void DeleteComment(string url, System.DateTime lastModifiedTime)
            {
                try
                {
                    _service.DeleteComment(url, lastModifiedTime);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Sends false, false and an empty string for the service's three extra arguments.
            /// </summary>
            public SocialCommentDetail AddComment(string url, string comment)
            {
                try
                {
                    return _service.AddComment(url, comment, false, false, string.Empty);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
            
            /// <summary>
            /// The extra argument of UpdateComment is sent as false.
            /// </summary>
            public DateTime UpdateComment(string url, DateTime lastModifiedTime, string comment)
            {
                try
                {                    
                    return _service.UpdateComment(url, lastModifiedTime, comment, false);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Probes the comment service with CountCommentsOnUrl and reports true only if the call
            /// succeeds. Any failure gives false: a WebException with ProtocolError status quietly,
            /// and anything else, a SOAP fault included, after an error is logged.
            /// </summary>
            public bool IsEnabled(string url)
            {
                bool enabled;
                try
                {
                    _service.CountCommentsOnUrl(url);
                    enabled = true;
                }
                catch (Exception e)
                {
                    var webException = e as WebException;
                    if (webException != null && webException.Status == WebExceptionStatus.ProtocolError)
                    {
                        enabled = false;
                    }
                    else
                    {
                        Logger.Error(e, "Failed accessing the social comments (data) service.");
                        enabled = false;
                    }
                }

                return enabled;
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/dspsts.asmx with a single Query method.
        /// </summary>
        public sealed class DspStsService
        {
            private com.daltedor.sharepoint.services.StsAdapter.StsAdapter _service;

            internal DspStsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.StsAdapter.StsAdapter();
                conn.InitializeServiceReference(_service, "_vti_bin/dspsts.asmx");
            }

            public System.Xml.XmlNode Query(com.daltedor.sharepoint.services.StsAdapter.QueryRequest queryRequest)
            {
                try
                {
                    return _service.Query(queryRequest);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Term operations that TaxonomyService implements against the taxonomy web service.
        /// </summary>
        public interface ITaxonomyService
        {
            ITermData[] GetKeywordTermsByGuids(ITermSetData termSetData, string[] termIds);
            ITermData[] GetTermsByLabel(ITermSetData termSetData, string label);
            ITermData[] GetTermsByLabel(ITermSetData termSetData, string label, StringMatchOption matchOption, int resultCollectionSize, string termId, bool addIfNotFound);
            ITermData[] AddTerm(ICustomTermSetData termSetData, string sharedServiceId, string newTerm, string parentTermId);
            int GetTermSets(ICustomTermSetData termSetData, string termStoreId, bool isNew);
        }

        /// <summary>
        /// Wrapper for _vti_bin/taxonomyclientservice.asmx. Requests are built as XML fragments by
        /// string formatting, results are parsed by SharePointTermSetData, and every call sends the
        /// LCID of the current UI culture.
        /// </summary>
        public sealed class TaxonomyService : ITaxonomyService
        {
            private com.daltedor.sharepoint.services.TaxonomyService _service;

            internal TaxonomyService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.TaxonomyService();
                conn.InitializeServiceReference(_service, "_vti_bin/taxonomyclientservice.asmx");
            }

            /// <summary>
            /// Reads one term set from one term store and returns how many terms were read. The
            /// term set's stored server stamp goes out as the dateTime value, and version is 1 only
            /// for an existing set with a non-zero stamp, otherwise 0. After the call, the stamp
            /// parsed from the returned timestamp replaces the stored one.
            /// </summary>
            public int GetTermSets(ICustomTermSetData termSetData, string termStoreId, bool isNew)
            {
                try
                {
                    var stamp = termSetData.getServerTimeStanp();
                    // Ids are inserted without escaping: one sspId and one termSetId.
                    var sspIds = string.Format("<sspIds><sspId>{0}</sspId></sspIds>", termStoreId);
                    var termSetIds = string.Format("<termSetIds><termSetId>{0}</termSetId></termSetIds>", termSetData.getTermSetId());
                    var dateTimes = string.Format("<dateTimes><dateTime>{0}</dateTime></dateTimes>", stamp);
                    var versions = string.Format("<versions><version>{0}</version></versions>", !isNew && stamp != 0 ? 1 : 0);
                    string timestamp;
                    var rawData = _service.GetTermSets(sspIds, termSetIds, UI_LCID, dateTimes, versions, out timestamp);

                    termSetData.setServerTimeStanp(ParseServerStamp(timestamp));

                    return new SharePointTermSetData(termSetData).Read(rawData).Length;
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// LCID of the current UI culture, e.g. 1033 for en-US.
            /// </summary>
            private int UI_LCID
            {
                get { return CultureInfo.CurrentUICulture.LCID; }
            }

            /// <summary>
            /// Extracts the number inside Time="..." from the returned timestamp text; for example
            /// &lt;x Time="123"/&gt; gives 123. A missing attribute, a missing closing quote, or
            /// text that long.TryParse rejects all give 0.
            /// </summary>
            private long ParseServerStamp(string s)
            {
                var pos = s.IndexOf("Time=\"");
                if (pos == -1)
                    return 0;

                // 6 is the length of the searched text Time=" including the quote.
                s = s.Substring(pos + 6);
                var p2 = s.IndexOf('"');
                if (p2 == -1)
                    return 0;

                long n;
                long.TryParse(s.Substring(0, p2), out n);
                return n;
            }

            /// <summary>
            /// Adds one term under parentTermId. The label is HTML-encoded before it goes into the
            /// attribute, parentTermId is inserted as given, and clientId is always 1. Both ids
            /// must be GUID strings; otherwise new Guid throws FormatException, which is not a
            /// SoapException and passes unwrapped.
            /// </summary>
            public ITermData[] AddTerm(ICustomTermSetData termSetData, string sharedServiceId, string newTerm, string parentTermId)
            {
                try
                {
                    var newTerms = string.Format("<newTerms><newTerm label=\"{0}\" clientId=\"1\" parentTermId=\"{1}\"/></newTerms>", HttpUtility.HtmlEncode(newTerm), parentTermId);
                    var response = _service.AddTerms(new Guid(sharedServiceId), new Guid(termSetData.getTermSetId()), UI_LCID, newTerms);

                    return new SharePointTermSetData(termSetData).Read(response);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Looks up terms by id, with each id as one termId element; an empty array sends only
            /// the wrapper element.
            /// </summary>
            public ITermData[] GetKeywordTermsByGuids(ITermSetData termSetData, string[] termIds)
            {
                try
                {
                    var uidsStr = new StringBuilder();
                    uidsStr.Append("<TermIdsForGetKeywordsClientService>");
                    foreach (var uid in termIds)
                        uidsStr.AppendFormat("<termId>{0}</termId>", uid);
                    uidsStr.Append("</TermIdsForGetKeywordsClientService>");

                    var response = _service.GetKeywordTermsByGuids(uidsStr.ToString(), UI_LCID);

                    return new SharePointTermSetData(termSetData).Read(response);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Defaults to exact match, at most 100 results, an empty termId and addIfNotFound
            /// true.
            /// </summary>
            public ITermData[] GetTermsByLabel(ITermSetData termSetData, string label)
            {
                return GetTermsByLabel(termSetData,
                                       label,
                                       StringMatchOption.ExactMatch,
                                       100,
                                       string.Empty,
                                       true);
            }

            /// <summary>
            /// termId goes into a single termId element, which stays empty with the default empty
            /// value.
            /// </summary>
            public ITermData[] GetTermsByLabel(ITermSetData termSetData, string label, StringMatchOption matchOption, int resultCollectionSize, string termId, bool addIfNotFound)
            {
                try
                {
                    var parentId = string.Format("<termId>{0}</termId>", termId);
                    var response = _service.GetTermsByLabel(label, UI_LCID, matchOption, resultCollectionSize, parentId, addIfNotFound);

                    ITermData[] res = new SharePointTermSetData(termSetData).Read(response);
                    return res;
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/versions.asmx. The first three methods hand any exception to
        /// SharePointException.HandleException and rethrow the original if that returns;
        /// DeleteAllVersions converts only SOAP faults.
        /// </summary>
        public sealed class VersionsService
        {
            private com.daltedor.sharepoint.services.Versions.Versions _service;

            internal VersionsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Versions.Versions();
                conn.InitializeServiceReference(_service, "_vti_bin/versions.asmx");
            }

            public System.Xml.XmlNode GetVersions(string fileName)
            {
                try
                {
                    return _service.GetVersions(fileName);
                }
                catch (Exception ex)
                {
                    SharePointException.HandleException(ex);
                    throw;
                }
            }

            public System.Xml.XmlNode RestoreVersion(string fileName, string fileVersion)
            {
                try
                {
                    return _service.RestoreVersion(fileName, fileVersion);
                }
                catch (Exception ex)
                {
                    SharePointException.HandleException(ex);
                    throw;
                }
            }

            public System.Xml.XmlNode DeleteVersion(string fileName, string fileVersion)
            {
                try
                {
                    return _service.DeleteVersion(fileName, fileVersion);
                }
                catch (Exception ex)
                {
                    SharePointException.HandleException(ex);
                    throw;
                }
            }

            public System.Xml.XmlNode DeleteAllVersions(string fileName)
            {
                try
                {
                    return _service.DeleteAllVersions(fileName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/copy.asmx.
        /// </summary>
        public sealed class CopyService
        {
            private readonly com.daltedor.sharepoint.services.Copy.Copy _service;

            internal CopyService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Copy.Copy();
                conn.InitializeServiceReference(_service, "_vti_bin/copy.asmx");
            }

            /// <summary>
            /// Forwards to the Copy service's CopyIntoItems operation with the same arguments,
            /// returning its uint result and the Results array.
            /// </summary>
            public uint DeleteAlerts(string SourceUrl, string[] DestinationUrls, com.daltedor.sharepoint.services.Copy.FieldInformation[] Fields, byte[] Stream, out com.daltedor.sharepoint.services.Copy.CopyResult[] Results)
            {
                try
                {
                    return _service.CopyIntoItems(SourceUrl, DestinationUrls, Fields, Stream, out Results);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

          

            public uint CopyIntoItemsLocal(string SourceUrl, string[] DestinationUrls, out com.daltedor.sharepoint.services.Copy.CopyResult[] Results)
            {
                try
                {
                    return _service.CopyIntoItemsLocal(SourceUrl, DestinationUrls, out Results);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// This overload forwards to the Copy service's GetItem, returning the item's fields
            /// and content bytes through the out parameters.
            /// </summary>
            public uint CopyIntoItemsLocal(string Url, out com.daltedor.sharepoint.services.Copy.FieldInformation[] Fields, out byte[] Stream)
            {
                try
                {
                    return _service.GetItem(Url, out Fields, out Stream);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/authentication.asmx, used by Open and by forms login.
        /// </summary>
        public sealed class AuthenticationService
        {
            private readonly com.daltedor.sharepoint.services.Authentication.Authentication _service;

            internal AuthenticationService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Authentication.Authentication();
                conn.InitializeServiceReference(_service, "_vti_bin/authentication.asmx");
            }

            public com.daltedor.sharepoint.services.Authentication.LoginResult Login(string username, string password)
            {
                try
                {
                    return _service.Login(username, password);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// WebExceptions pass through unwrapped, which lets Open read the HTTP status of a
            /// failed Mode call.
            /// </summary>
            public com.daltedor.sharepoint.services.Authentication.AuthenticationMode Mode()
            {
                try
                {
                    return _service.Mode();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/alerts.asmx.
        /// </summary>
        public sealed class AlertsService
        {
            private readonly com.daltedor.sharepoint.services.Alerts.Alerts _service;

            internal AlertsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Alerts.Alerts();
                conn.InitializeServiceReference(_service, "_vti_bin/alerts.asmx");
            }

            public DeleteFailure[] DeleteAlerts(string[] IDs)
            {
                try
                {
                    return _service.DeleteAlerts(IDs);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public AlertInfo GetAlerts()
            {
                try
                {
                    return _service.GetAlerts();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/imaging.asmx; list, folder and file names reach the service as
        /// given.
        /// </summary>
        public sealed class ImagingService
        {
            private readonly com.daltedor.sharepoint.services.Imaging.Imaging _service;

            internal ImagingService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Imaging.Imaging();
                conn.InitializeServiceReference(_service, "_vti_bin/imaging.asmx");
            }

            public System.Xml.XmlNode CheckSubwebAndList(string strUrl)
            {
                try
                {
                    return _service.CheckSubwebAndList(strUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode CreateNewFolder(string strListName, string strParentFolder)
            {
                try
                {
                    return _service.CreateNewFolder(strListName, strParentFolder);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode Delete(string strListName, string strFolder, string[] itemFileNames)
            {
                try
                {
                    return _service.Delete(strListName, strFolder, itemFileNames);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// This five-argument overload forwards to the imaging service's Download operation.
            /// </summary>
            public System.Xml.XmlNode Delete(string strListName, string strFolder, string[] itemFileNames, uint type, bool fFetchOriginalIfNotAvailable)
            {
                try
                {
                    return _service.Download(strListName, strFolder, itemFileNames, type, fFetchOriginalIfNotAvailable);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode Edit(string strListName, string strFolder, string itemFileName, System.Xml.XmlElement recipe)
            {
                try
                {
                    return _service.Edit(strListName, strFolder, itemFileName, recipe);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetItemsByIds(string strListName, uint[] ids)
            {
                try
                {
                    return _service.GetItemsByIds(strListName, ids);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetItemsXMLData(string strListName, string strFolder, string[] itemFileNames)
            {
                try
                {
                    return _service.GetItemsXMLData(strListName, strFolder, itemFileNames);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetListItems(string strListName, string strFolder)
            {
                try
                {
                    return _service.GetListItems(strListName, strFolder);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode ListPictureLibrary()
            {
                try
                {
                    return _service.ListPictureLibrary();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode Rename(string strListName, string strFolder, System.Xml.XmlElement request)
            {
                try
                {
                    return _service.Rename(strListName, strFolder, request);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode Upload(string strListName, string strFolder, byte[] bytes, string fileName, bool fOverWriteIfExist)
            {
                try
                {
                    return _service.Upload(strListName, strFolder, bytes, fileName, fOverWriteIfExist);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/WebPartPages.asmx; each method passes its arguments straight
        /// through.
        /// </summary>
        public sealed class WebPartPagesService
        {
            private com.daltedor.sharepoint.services.WebPartPages.WebPartPagesWebService _service;

            internal WebPartPagesService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.WebPartPages.WebPartPagesWebService();
                conn.InitializeServiceReference(_service, "_vti_bin/WebPartPages.asmx");
            }

            public string GetWebPartPageDocument(string documentName)
            {
                try
                {
                    return _service.GetWebPartPageDocument(documentName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetWebPartPage(string documentName, com.daltedor.sharepoint.services.WebPartPages.SPWebServiceBehavior behavior)
            {
                try
                {
                    return _service.GetWebPartPage(documentName, behavior);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string RenderWebPartForEdit(string webPartXml)
            {
                try
                {
                    return _service.RenderWebPartForEdit(webPartXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetXmlDataFromDataSource(string queryXml)
            {
                try
                {
                    return _service.GetXmlDataFromDataSource(queryXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetFormCapabilityFromDataSourceControl(string dscXml)
            {
                try
                {
                    return _service.GetFormCapabilityFromDataSourceControl(dscXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetDataFromDataSourceControl(string dscXml, string contextUrl)
            {
                try
                {
                    return _service.GetDataFromDataSourceControl(dscXml, contextUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string FetchLegalWorkflowActions()
            {
                try
                {
                    return _service.FetchLegalWorkflowActions();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string ValidateWorkflowMarkupAndCreateSupportObjects(string workflowMarkupText, string rulesText, string configBlob, string flag)
            {
                try
                {
                    return _service.ValidateWorkflowMarkupAndCreateSupportObjects(workflowMarkupText, rulesText, configBlob, flag);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string AssociateWorkflowMarkup(string configUrl, string configVersion)
            {
                try
                {
                    return _service.AssociateWorkflowMarkup(configUrl, configVersion);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string RemoveWorkflowAssociation(string configUrl, string configVersion)
            {
                try
                {
                    return _service.RemoveWorkflowAssociation(configUrl, configVersion);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string ConvertWebPartFormat(string inputFormat, com.daltedor.sharepoint.services.WebPartPages.FormatConversionOption formatConversionOption)
            {
                try
                {
                    return _service.ConvertWebPartFormat(inputFormat, formatConversionOption);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetAssemblyMetaData(string assemblyName, string baseTypes)
            {
                try
                {
                    return _service.GetAssemblyMetaData(assemblyName, baseTypes);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetBindingResourceData(string ResourceName)
            {
                try
                {
                    return _service.GetBindingResourceData(ResourceName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string ExecuteProxyUpdates(string updateData)
            {
                try
                {
                    return _service.ExecuteProxyUpdates(updateData);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Guid AddWebPartToZone(string pageUrl, string webPartXml, com.daltedor.sharepoint.services.WebPartPages.Storage storage, string zoneId, int zoneIndex)
            {
                try
                {
                    return _service.AddWebPartToZone(pageUrl, webPartXml, storage, zoneId, zoneIndex);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Guid AddWebPart(string pageUrl, string webPartXml, com.daltedor.sharepoint.services.WebPartPages.Storage storage)
            {
                try
                {
                    return _service.AddWebPart(pageUrl, webPartXml, storage);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetWebPart(string pageurl, System.Guid storageKey, com.daltedor.sharepoint.services.WebPartPages.Storage storage)
            {
                try
                {
                    return _service.GetWebPart(pageurl, storageKey, storage);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetWebPart2(string pageurl, System.Guid storageKey, com.daltedor.sharepoint.services.WebPartPages.Storage storage, com.daltedor.sharepoint.services.WebPartPages.SPWebServiceBehavior behavior)
            {
                try
                {
                    return _service.GetWebPart2(pageurl, storageKey, storage, behavior);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetCustomControlList()
            {
                try
                {
                    return _service.GetCustomControlList();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetSafeAssemblyInfo()
            {
                try
                {
                    return _service.GetSafeAssemblyInfo();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetWebPartProperties(string pageUrl, com.daltedor.sharepoint.services.WebPartPages.Storage storage)
            {
                try
                {
                    return _service.GetWebPartProperties(pageUrl, storage);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetWebPartProperties2(string pageUrl, com.daltedor.sharepoint.services.WebPartPages.Storage storage, com.daltedor.sharepoint.services.WebPartPages.SPWebServiceBehavior behavior)
            {
                try
                {
                    return _service.GetWebPartProperties2(pageUrl, storage, behavior);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void SaveWebPart(string pageUrl, System.Guid storageKey, string webPartXml, com.daltedor.sharepoint.services.WebPartPages.Storage storage)
            {
                try
                {
                    _service.SaveWebPart(pageUrl, storageKey, webPartXml, storage);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void SaveWebPart2(string pageUrl, System.Guid storageKey, string webPartXml, com.daltedor.sharepoint.services.WebPartPages.Storage storage, bool allowTypeChange)
            {
                try
                {
                    _service.SaveWebPart2(pageUrl, storageKey, webPartXml, storage, allowTypeChange);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void DeleteWebPart(string pageUrl, System.Guid storageKey, com.daltedor.sharepoint.services.WebPartPages.Storage storage)
            {
                try
                {
                    _service.DeleteWebPart(pageUrl, storageKey, storage);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetWebPartPageConnectionInfo(string sourcePageUrl, string sourcePageContents, string providerPartID, string lcid)
            {
                try
                {
                    return _service.GetWebPartPageConnectionInfo(sourcePageUrl, sourcePageContents, providerPartID, lcid);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetWebPartCrossPageCompatibility(string sourcePageUrl, string sourcePageContents, string targetPageUrl, string targetPageContents, string providerPartID, string lcid)
            {
                try
                {
                    return _service.GetWebPartCrossPageCompatibility(sourcePageUrl, sourcePageContents, targetPageUrl, targetPageContents, providerPartID, lcid);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/webs.asmx.
        /// </summary>
        public sealed class WebsService
        {
            private com.daltedor.sharepoint.services.Webs.Webs _service;

            internal WebsService(SharePointConnection conn)
            {
                _service = new com.daltedor.sharepoint.services.Webs.Webs();
                conn.InitializeServiceReference(_service, "_vti_bin/webs.asmx");
            }

            /// <summary>
            /// Unlike the other methods here, a 401 WebException becomes the unauthorized
            /// SharePointException and SOAP faults go through CreateSharePointException; other
            /// WebExceptions are rethrown as they are.
            /// </summary>
            public System.Xml.XmlNode GetWebCollection()
            {
                try
                {
                    return _service.GetWebCollection();
                }
                catch (WebException ex)
                {
                    if (ex.Response is HttpWebResponse r && r.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw SharePointException.GetUnauthorizedException();
                    }
                    throw;
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }

            public System.Xml.XmlNode GetWeb(string webUrl)
            {
                try
                {
                    return _service.GetWeb(webUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetListTemplates()
            {
                try
                {
                    return _service.GetListTemplates();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetAllSubWebCollection()
            {
                try
                {
                    return _service.GetAllSubWebCollection();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Returns the URL of the web that contains pageUrl; GetSPUrlParts2 depends on this
            /// answer.
            /// </summary>
            public string WebUrlFromPageUrl(string pageUrl)
            {
                try
                {
                    return _service.WebUrlFromPageUrl(pageUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetContentTypes()
            {
                try
                {
                    return _service.GetContentTypes();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetContentType(string contentTypeId)
            {
                try
                {
                    return _service.GetContentType(contentTypeId);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetObjectIdFromUrl(string objectUrl)
            {
                try
                {
                    return _service.GetObjectIdFromUrl(objectUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string CreateContentType(string displayName, string parentType, System.Xml.XmlNode newFields, System.Xml.XmlNode contentTypeProperties)
            {
                try
                {
                    return _service.CreateContentType(displayName, parentType, newFields, contentTypeProperties);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateContentType(string contentTypeId, System.Xml.XmlNode contentTypeProperties, System.Xml.XmlNode newFields, System.Xml.XmlNode updateFields, System.Xml.XmlNode deleteFields)
            {
                try
                {
                    return _service.UpdateContentType(contentTypeId, contentTypeProperties, newFields, updateFields, deleteFields);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode DeleteContentType(string contentTypeId)
            {
                try
                {
                    return _service.DeleteContentType(contentTypeId);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateContentTypeXmlDocument(string contentTypeId, System.Xml.XmlNode newDocument)
            {
                try
                {
                    return _service.UpdateContentTypeXmlDocument(contentTypeId, newDocument);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode RemoveContentTypeXmlDocument(string contentTypeId, string documentUri)
            {
                try
                {
                    return _service.RemoveContentTypeXmlDocument(contentTypeId, documentUri);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetColumns()
            {
                try
                {
                    return _service.GetColumns();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateColumns(System.Xml.XmlNode newFields, System.Xml.XmlNode updateFields, System.Xml.XmlNode deleteFields)
            {
                try
                {
                    return _service.UpdateColumns(newFields, updateFields, deleteFields);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public com.daltedor.sharepoint.services.Webs.CustomizedPageStatus GetCustomizedPageStatus(string fileUrl)
            {
                try
                {
                    return _service.GetCustomizedPageStatus(fileUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RevertFileContentStream(string fileUrl)
            {
                try
                {
                    _service.RevertFileContentStream(fileUrl);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RevertAllFileContentStreams()
            {
                try
                {
                    _service.RevertAllFileContentStreams();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void CustomizeCss(string cssFile)
            {
                try
                {
                    _service.CustomizeCss(cssFile);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RevertCss(string cssFile)
            {
                try
                {
                    _service.RevertCss(cssFile);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetActivatedFeatures()
            {
                try
                {
                    return _service.GetActivatedFeatures();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/lists.asmx. Most methods reject an empty list name before any
        /// request. It also fronts the schema and view cache in SchemaCacheManager, keyed by this
        /// proxy and the list name.
        /// </summary>
        public sealed class ListsService
        {
            /// <summary>
            /// Error code that makes UpdateListItems try again.
            /// </summary>
            private const long RetryableErrorCode = 0x81020015;

            /// <summary>
            /// Static, so one value applies to every ListsService.
            /// </summary>
            private static int _schemaCacheDuration = 1;

            private readonly com.daltedor.sharepoint.services.Service.Lists lws;
            private readonly SharePointConnection _conn;

            internal ListsService(SharePointConnection conn)
            {
                _conn = conn;
                lws = new com.daltedor.sharepoint.services.Service.Lists();
                conn.InitializeServiceReference(lws, "_vti_bin/lists.asmx");
            }

            public static int SchemaCacheDuration
            {
                get { return _schemaCacheDuration; }
                set { _schemaCacheDuration = value; }
            }

            /// <summary>
            /// Rejects an empty list name, an empty item id and null or empty content before
            /// calling the server. A fault whose message ends with the code 0x800401e6 becomes the
            /// file-blocked exception for fileName.
            /// </summary>
            public string AddAttachment(string listName, string listItemID, string fileName, byte[] attachment)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                if (string.IsNullOrEmpty(listItemID))
                    throw SharePointException.getlistItemNotSpecifiedException();
                if (attachment == null || attachment.Length == 0)
                    throw SharePointException.getEmptyItemException(fileName);

                try
                {
                    return lws.AddAttachment(listName, listItemID, fileName, attachment);
                }
                catch (SoapException ex)
                {
                    var spException = new SharePointException(ex.Detail.InnerText, ex);
                    if (spException.Message.EndsWith("0x800401e6"))
                        throw SharePointException.getFileIsBlockedException(fileName);
                    throw spException;
                }
            }

            /// <summary>
            /// The message bytes go to the server as given.
            /// </summary>
            public System.Xml.XmlNode AddDiscussionBoardItem(string listName, byte[] message)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.AddDiscussionBoardItem(listName, message);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode AddList(string listName, string description, int templateID)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.AddList(listName, description, templateID);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode AddListFromFeature(string listName, string description, System.Guid featureID, int templateID)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.AddListFromFeature(listName, description, featureID, templateID);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode ApplyContentTypeToList(string webUrl, string contentTypeId, string listName)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.ApplyContentTypeToList(webUrl, contentTypeId, listName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Check-out, check-in, undo check-out and GetListCollection hand every exception to
            /// SharePointException.HandleException and rethrow the original if that returns.
            /// </summary>
            public bool CheckOutFile(string pageUrl, string checkoutToLocal, string lastmodified)
            {
                try
                {
                    return lws.CheckOutFile(pageUrl, checkoutToLocal, lastmodified);
                }
                catch (Exception ex)
                {
                    SharePointException.HandleException(ex);
                    throw;
                }
            }

            public bool CheckInFile(string pageUrl, string comment, string CheckinType)
            {
                try
                {
                    return lws.CheckInFile(pageUrl, comment, CheckinType);
                }
                catch (Exception ex)
                {
                    SharePointException.HandleException(ex);
                    throw;
                }
            }

            public string CreateContentType(string listName, string displayName, string parentType, System.Xml.XmlNode fields, System.Xml.XmlNode contentTypeProperties, string addToView)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.CreateContentType(listName, displayName, parentType, fields, contentTypeProperties, addToView);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void DeleteAttachment(string listName, string listItemID, string url)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                if (string.IsNullOrEmpty(listItemID))
                    throw SharePointException.getlistItemNotSpecifiedException();
                try
                {
                    lws.DeleteAttachment(listName, listItemID, url);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode DeleteContentType(string listName, string contentTypeId)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.DeleteContentType(listName, contentTypeId);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode DeleteContentTypeXmlDocument(string listName, string contentTypeId, string documentUri)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.DeleteContentTypeXmlDocument(listName, contentTypeId, documentUri);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// An empty name is rejected before the delete is sent.
            /// </summary>
            public void DeleteList(string listName)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    lws.DeleteList(listName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public bool UndoCheckOut(string pageUrl)
            {
                try
                {
                    return lws.UndoCheckOut(pageUrl);
                }
                catch (Exception ex)
                {
                    SharePointException.HandleException(ex);
                    throw;
                }
            }

            public System.Xml.XmlNode UpdateContentType(string listName, string contentTypeId, System.Xml.XmlNode contentTypeProperties, System.Xml.XmlNode newFields, System.Xml.XmlNode updateFields, System.Xml.XmlNode deleteFields, string addToView)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.UpdateContentType(listName, contentTypeId, contentTypeProperties, newFields, updateFields, deleteFields, addToView);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateList(string listName, System.Xml.XmlNode listProperties, System.Xml.XmlNode newFields, System.Xml.XmlNode updateFields, System.Xml.XmlNode deleteFields, string listVersion)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.UpdateList(listName, listProperties, newFields, updateFields, deleteFields, listVersion);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Reads the hex text of the ErrorCode child of the first Result element;
            /// Convert.ToUInt32 with base 16 accepts an optional 0x prefix. The uint is widened to
            /// long, so it compares with RetryableErrorCode without sign issues. A missing Result,
            /// a missing ErrorCode or unparsable text gives 0, the last after logging.
            /// </summary>
            private long getErrorCode(System.Xml.XmlNode resp)
            {
                try
                {
                    var result = resp["Result"];
                    var errorCode = result != null ? result["ErrorCode"] : null;
                    return errorCode != null ? Convert.ToUInt32(errorCode.InnerText, 16) : 0;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "unexpected");
                    return 0;
                }
            }

            /// <summary>
            /// Sends the batch, and sends it again while the first result reports
            /// RetryableErrorCode, sleeping delay milliseconds between tries. With retries 3 there
            /// are at most 3 calls and 2 sleeps. With retries 0 or less the attempt count never
            /// equals it, so calls continue until a non-retryable code comes back.
            /// </summary>
            public System.Xml.XmlNode UpdateListItems(string listName, System.Xml.XmlNode updates, int retries, int delay)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    var attempt = 0;
                    while (true)
                    {
                        var response = lws.UpdateListItems(listName, updates);
                        if (++attempt == retries || getErrorCode(response) != RetryableErrorCode)
                            return response;

                        Thread.Sleep(delay);
                    }
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// A rowLimit of 0 or less sends null instead of a number. Faults go through
            /// CreateSharePointException, unlike most methods here.
            /// </summary>
            public System.Xml.XmlNode GetListItems(string listName, string viewName, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, int rowLimit, System.Xml.XmlNode queryOptions, string webID)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.GetListItems(listName, viewName, query, viewFields, rowLimit > 0 ? rowLimit.ToString() : null, queryOptions, webID);
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }

            public System.Xml.XmlNode GetListAndView(string listName, string viewName)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.GetListAndView(listName, viewName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetListCollection()
            {
                try
                {
                    return lws.GetListCollection();
                }
                catch (Exception ex)
                {
                    SharePointException.HandleException(ex);
                    throw;
                }
            }

            /// <summary>
            /// A fault that ErrorUtil.MethodNotFound matches to GetListContentType becomes
            /// MethodNotFoundException.
            /// </summary>
            public System.Xml.XmlNode GetListContentType(string listName, string contentTypeId)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.GetListContentType(listName, contentTypeId);
                }
                catch (SoapException ex)
                {
                    throw CreateException(ex, "GetListContentType");
                }
            }

            /// <summary>
            /// Maps a fault that ErrorUtil.MethodNotFound attributes to the named method to
            /// MethodNotFoundException, so callers can handle a missing operation apart from other
            /// faults.
            /// </summary>
            private Exception CreateException(SoapException ex, string methodName)
            {
                if (ErrorUtil.MethodNotFound(methodName, ex))
                    return new MethodNotFoundException(methodName);

                return new SharePointException(ex.Detail.InnerText, ex);
            }

            public System.Xml.XmlNode GetListContentTypes(string listName, string contentTypeId)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.GetListContentTypes(listName, contentTypeId);
                }
                catch (SoapException ex)
                {
                    throw CreateException(ex, "GetListContentTypes");
                }
            }

            public System.Xml.XmlNode GetListItemChanges(string listName, System.Xml.XmlNode viewFields, string since, System.Xml.XmlNode contains)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.GetListItemChanges(listName, viewFields, since, contains);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Same row limit rule as GetListItems; faults use CreateSharePointException.
            /// </summary>
            public System.Xml.XmlNode GetListItemChangesSinceToken(string listName, string viewName, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, int rowLimit, System.Xml.XmlNode queryOptions, string changeToken, System.Xml.XmlNode contains)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.GetListItemChangesSinceToken(listName, viewName, query, viewFields, rowLimit > 0 ? rowLimit.ToString() : null, queryOptions, changeToken, contains);
                }
                catch (SoapException ex)
                {
                    throw SharePointException.CreateSharePointException(ex);
                }
            }

            /// <summary>
            /// No list name check here; ids and field name are sent as given.
            /// </summary>
            public System.Xml.XmlNode GetVersionCollection(string strlistID, string strlistItemID, string strFieldName)
            {
                try
                {
                    return lws.GetVersionCollection(strlistID, strlistItemID, strFieldName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetList(string listName)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return lws.GetList(listName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Both list name and item id are required.
            /// </summary>
            public System.Xml.XmlNode GetAttachmentCollection(string listName, string listItemID)
            {
                Logger.Debug("GetAttachmentCollection");
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                if (string.IsNullOrEmpty(listItemID))
                    throw SharePointException.getlistItemNotSpecifiedException();
                try
                {
                    return lws.GetAttachmentCollection(listName, listItemID);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            /// <summary>
            /// Runs GetListItems and wraps the result together with the SchemaCacheManager entry
            /// for this proxy and list.
            /// </summary>
            public SharePointListDataReader ExecuteReader(string listName, string viewName, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, int rowLimit, System.Xml.XmlNode queryOptions, string webID)
            {
                var items = GetListItems(listName, viewName, query, viewFields, rowLimit, queryOptions, webID);
                return new SharePointListDataReader(items, SchemaCacheManager.Get(lws, listName));
            }

            /// <summary>
            /// Change-token variant: fetches changes since changeToken and hands the proxy, list
            /// name and token to the reader instead of a cached schema.
            /// </summary>
            public SharePointListDataReader ExecuteReader(string listName, string viewName, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, int rowLimit, System.Xml.XmlNode queryOptions, System.Xml.XmlNode contains, string changeToken)
            {
                var changes = GetListItemChangesSinceToken(listName, viewName, query, viewFields, rowLimit, queryOptions, changeToken, contains);
                return new SharePointListDataReader(changes, lws, listName, changeToken);
            }

            /// <summary>
            /// The view and schema methods below all work on the SchemaCacheManager entry for this
            /// proxy and list; those that take the connection pass it along.
            /// </summary>
            public void SetCachedListViews(string listName, SharepointViewDescription[] descs)
            {
                SchemaCacheManager.Get(lws, listName).SetCachedViews(_conn, descs);
            }

            public SharepointViewDescription[] GetCachedListViews(string listName)
            {
                return SchemaCacheManager.Get(lws, listName).GetCachedViews(_conn);
            }

            public SharepointViewDescription[] GetListViewsFromServer(string listName)
            {
                return SchemaCacheManager.Get(lws, listName).GetViewsFromServer(_conn, listName);
            }

            public SharepointViewInfo GetListView(string listName, string viewName)
            {
                return SchemaCacheManager.Get(lws, listName).GetView(_conn, listName, viewName);
            }

            public SharepointViewInfo SetListView(string listName, System.Xml.XmlNode viewNode, string siteFixPath)
            {
                return SchemaCacheManager.Get(lws, listName).SetView(viewNode, siteFixPath);
            }

            public SharePointListSchemaTable GetListSchemaTable(string listName)
            {
                return SchemaCacheManager.Get(lws, listName).GetSharePointListSchemaTable();
            }

            /// <summary>
            /// Drops the cached schema entry for this list.
            /// </summary>
            public void ClearListSchemaTable(string listName)
            {
                SchemaCacheManager.Clear(lws, listName);
            }

            public void RemoveViews(string listName)
            {
                SchemaCacheManager.Get(lws, listName).ResetViews(_conn);
            }
        }

        /// <summary>
        /// Wraps the search query service at either SPSearch.asmx or Search.asmx, chosen at
        /// construction; the choice also selects QueryEx or SPQueryEx.
        /// </summary>
        public sealed class SearchService
        {
            private readonly com.daltedor.sharepoint.services.Service.QueryService _service;
            private readonly string _asmx;
            private readonly bool _isMoss;
            private readonly SharePointConnection _conn;

            public string Asmx
            {
                get { return _asmx; }
            }

            /// <summary>
            /// The connection this wrapper was built from.
            /// </summary>
            public SharePointConnection SharePointConnection
            {
                get { return _conn; }
            }

            internal SearchService(SharePointConnection conn, bool isMoss)
            {
                _service = new com.daltedor.sharepoint.services.Service.QueryService();
                _isMoss = isMoss;
                _asmx = isMoss ? "Search.asmx" : "SPSearch.asmx";
                _conn = conn;
                conn.InitializeServiceReference(_service, "_vti_bin/" + _asmx);
            }

            public string Query(string queryXml)
            {
                try
                {
                    return _service.Query(queryXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public SharePointSearchDataReader ExecuteReader(string queryXml, eSearchFor searchFor)
            {
                return new SharePointSearchDataReader(Query(queryXml), searchFor);
            }

            /// <summary>
            /// Defaults the reader to eSearchFor.Documents.
            /// </summary>
            public SharePointSearchDataReader ExecuteReader(string queryXml)
            {
                return new SharePointSearchDataReader(Query(queryXml), eSearchFor.Documents);
            }

            /// <summary>
            /// Search.asmx proxies call QueryEx and SPSearch.asmx proxies call SPQueryEx; both
            /// return a DataSet.
            /// </summary>
            public DataSet QueryEx(string queryXml)
            {
                try
                {
                    if (_isMoss)
                        return _service.QueryEx(queryXml);
                    return _service.SPQueryEx(queryXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string Registration(string registrationXml)
            {
                try
                {
                    return _service.Registration(registrationXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string Status()
            {
                try
                {
                    return _service.Status();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public string GetPortalSearchInfo()
            {
                try
                {
                    return _service.GetPortalSearchInfo();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public DataSet GetSearchMetadata()
            {
                try
                {
                    return _service.GetSearchMetadata();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RecordClick(string clickInfoXml)
            {
                try
                {
                    _service.RecordClick(clickInfoXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/usergroup.asmx; each method passes its arguments through and only
        /// converts SOAP faults.
        /// </summary>
        public sealed class UserGroupsService
        {
            private readonly com.daltedor.sharepoint.services.Service.UserGroup ugws;

            internal UserGroupsService(SharePointConnection conn)
            {
                ugws = new com.daltedor.sharepoint.services.Service.UserGroup();
                conn.InitializeServiceReference(ugws, "_vti_bin/usergroup.asmx");
            }

            public System.Xml.XmlNode GetUserInfo(string userLoginName)
            {
                try
                {
                    return ugws.GetUserInfo(userLoginName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddGroup(string groupName, string ownerIdentifier, string ownerType, string defaultUserLoginName, string description)
            {
                try
                {
                    ugws.AddGroup(groupName, ownerIdentifier, ownerType, defaultUserLoginName, description);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddGroupToRole(string roleName, string groupName)
            {
                try
                {
                    ugws.AddGroupToRole(roleName, groupName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddRole(string roleName, string description, int permissionMask)
            {
                try
                {
                    ugws.AddRole(roleName, description, permissionMask);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddRoleDef(string roleName, string description, ulong permissionMask)
            {
                try
                {
                    ugws.AddRoleDef(roleName, description, permissionMask);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddUserCollectionToGroup(string groupName, System.Xml.XmlNode usersInfoXml)
            {
                try
                {
                    ugws.AddUserCollectionToGroup(groupName, usersInfoXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddUserCollectionToRole(string roleName, System.Xml.XmlNode usersInfoXml)
            {
                try
                {
                    ugws.AddUserCollectionToRole(roleName, usersInfoXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddUserToGroup(string groupName, string userName, string userLoginName, string userEmail, string userNotes)
            {
                try
                {
                    ugws.AddUserToGroup(groupName, userName, userLoginName, userEmail, userNotes);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void AddUserToRole(string groupName, string userName, string userLoginName, string userEmail, string userNotes)
            {
                try
                {
                    ugws.AddUserToRole(groupName, userName, userLoginName, userEmail, userNotes);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetAllUserCollectionFromWeb()
            {
                try
                {
                    return ugws.GetAllUserCollectionFromWeb();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetGroupCollection(System.Xml.XmlNode groupNamesXml)
            {
                try
                {
                    return ugws.GetGroupCollection(groupNamesXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetGroupCollectionFromRole(string roleName)
            {
                try
                {
                    return ugws.GetGroupCollectionFromRole(roleName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetGroupCollectionFromSite()
            {
                try
                {
                    return ugws.GetGroupCollectionFromSite();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetGroupCollectionFromUser(string userLoginName)
            {
                try
                {
                    return ugws.GetGroupCollectionFromUser(userLoginName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetGroupCollectionFromWeb()
            {
                try
                {
                    return ugws.GetGroupCollectionFromWeb();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetGroupInfo(string groupName)
            {
                try
                {
                    return ugws.GetGroupInfo(groupName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetRoleCollection(System.Xml.XmlNode roleNamesXml)
            {
                try
                {
                    return ugws.GetRoleCollection(roleNamesXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetRoleCollectionFromGroup(string groupName)
            {
                try
                {
                    return ugws.GetRoleCollectionFromGroup(groupName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetRoleCollectionFromUser(string userLoginName)
            {
                try
                {
                    return ugws.GetRoleCollectionFromUser(userLoginName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetRoleCollectionFromWeb()
            {
                try
                {
                    return ugws.GetRoleCollectionFromWeb();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetRoleInfo(string roleName)
            {
                try
                {
                    return ugws.GetRoleInfo(roleName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetRolesAndPermissionsForCurrentUser()
            {
                try
                {
                    return ugws.GetRolesAndPermissionsForCurrentUser();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetRolesAndPermissionsForSite()
            {
                try
                {
                    return ugws.GetRolesAndPermissionsForSite();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetUserCollection(System.Xml.XmlNode userLoginNamesXml)
            {
                try
                {
                    return ugws.GetUserCollection(userLoginNamesXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetUserCollectionFromGroup(string groupName)
            {
                try
                {
                    return ugws.GetUserCollectionFromGroup(groupName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetUserCollectionFromRole(string roleName)
            {
                try
                {
                    return ugws.GetUserCollectionFromRole(roleName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetUserCollectionFromSite()
            {
                try
                {
                    return ugws.GetUserCollectionFromSite();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetUserCollectionFromWeb()
            {
                try
                {
                    return ugws.GetUserCollectionFromWeb();
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetUserLoginFromEmail(System.Xml.XmlNode emailXml)
            {
                try
                {
                    return ugws.GetUserLoginFromEmail(emailXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveGroup(string groupName)
            {
                try
                {
                    ugws.RemoveGroup(groupName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveGroupFromRole(string roleName, string groupName)
            {
                try
                {
                    ugws.RemoveGroupFromRole(roleName, groupName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveRole(string roleName)
            {
                try
                {
                    ugws.RemoveRole(roleName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveUserCollectionFromGroup(string groupName, System.Xml.XmlNode userLoginNamesXml)
            {
                try
                {
                    ugws.RemoveUserCollectionFromGroup(groupName, userLoginNamesXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveUserCollectionFromRole(string roleName, System.Xml.XmlNode userLoginNamesXml)
            {
                try
                {
                    ugws.RemoveUserCollectionFromRole(roleName, userLoginNamesXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveUserCollectionFromSite(System.Xml.XmlNode userLoginNamesXml)
            {
                try
                {
                    ugws.RemoveUserCollectionFromSite(userLoginNamesXml);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveUserFromGroup(string groupName, string userLoginName)
            {
                try
                {
                    ugws.RemoveUserFromGroup(groupName, userLoginName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveUserFromRole(string roleName, string userLoginName)
            {
                try
                {
                    ugws.RemoveUserFromRole(roleName, userLoginName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveUserFromSite(string userLoginName)
            {
                try
                {
                    ugws.RemoveUserFromSite(userLoginName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void RemoveUserFromWeb(string userLoginName)
            {
                try
                {
                    ugws.RemoveUserFromWeb(userLoginName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void UpdateGroupInfo(string oldGroupName, string groupName, string ownerIdentifier, string ownerType, string description)
            {
                try
                {
                    ugws.UpdateGroupInfo(oldGroupName, groupName, ownerIdentifier, ownerType, description);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void UpdateRoleDefInfo(string oldRoleName, string roleName, string description, ulong permissionMask)
            {
                try
                {
                    ugws.UpdateRoleDefInfo(oldRoleName, roleName, description, permissionMask);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void UpdateRoleInfo(string oldRoleName, string roleName, string description, int permissionMask)
            {
                try
                {
                    ugws.UpdateRoleInfo(oldRoleName, roleName, description, permissionMask);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void UpdateUserInfo(string userLoginName, string userName, string userEmail, string userNotes)
            {
                try
                {
                    ugws.UpdateUserInfo(userLoginName, userName, userEmail, userNotes);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Wrapper for _vti_bin/views.asmx; each method requires a list name and rejects an empty
        /// one before any request.
        /// </summary>
        public sealed class ViewsService
        {
            private readonly com.daltedor.sharepoint.services.Service.Views vws;

            internal ViewsService(SharePointConnection conn)
            {
                vws = new com.daltedor.sharepoint.services.Service.Views();
                conn.InitializeServiceReference(vws, "_vti_bin/views.asmx");
            }

            public System.Xml.XmlNode AddView(string listName, string viewName, System.Xml.XmlNode viewFields, System.Xml.XmlNode query, System.Xml.XmlNode rowLimit, string type, bool makeViewDefault)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return vws.AddView(listName, viewName, viewFields, query, rowLimit, type, makeViewDefault);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public void DeleteView(string listName, string viewName)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    vws.DeleteView(listName, viewName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetViewCollection(string listName)
            {
                Logger.Debug("GetViewCollection");
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return vws.GetViewCollection(listName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetView(string listName, string viewName)
            {
                Logger.Debug("GetView");
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return vws.GetView(listName, viewName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode GetViewHtml(string listName, string viewName)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return vws.GetViewHtml(listName, viewName);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateView(string listName, string viewName, System.Xml.XmlNode viewProperties, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, System.Xml.XmlNode aggregations, System.Xml.XmlNode formats, System.Xml.XmlNode rowLimit)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return vws.UpdateView(listName, viewName, viewProperties, query, viewFields, aggregations, formats, rowLimit);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateViewHtml(string listName, string viewName, System.Xml.XmlNode viewProperties, System.Xml.XmlNode toolbar, System.Xml.XmlNode viewHeader, System.Xml.XmlNode viewBody, System.Xml.XmlNode viewFooter, System.Xml.XmlNode viewEmpty, System.Xml.XmlNode rowLimitExceeded, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, System.Xml.XmlNode aggregations, System.Xml.XmlNode formats, System.Xml.XmlNode rowLimit)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return vws.UpdateViewHtml(listName, viewName, viewProperties, toolbar, viewHeader, viewBody, viewFooter, viewEmpty, rowLimitExceeded, query, viewFields, aggregations, formats, rowLimit);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }

            public System.Xml.XmlNode UpdateViewHtml2(string listName, string viewName, System.Xml.XmlNode viewProperties, System.Xml.XmlNode toolbar, System.Xml.XmlNode viewHeader, System.Xml.XmlNode viewBody, System.Xml.XmlNode viewFooter, System.Xml.XmlNode viewEmpty, System.Xml.XmlNode rowLimitExceeded, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, System.Xml.XmlNode aggregations, System.Xml.XmlNode formats, System.Xml.XmlNode rowLimit, string openApplicationExtension)
            {
                if (string.IsNullOrEmpty(listName))
                    throw SharePointException.getListNotSpecifiedException();
                try
                {
                    return vws.UpdateViewHtml2(listName, viewName, viewProperties, toolbar, viewHeader, viewBody, viewFooter, viewEmpty, rowLimitExceeded, query, viewFields, aggregations, formats, rowLimit, openApplicationExtension);
                }
                catch (SoapException ex)
                {
                    throw new SharePointException(ex.Detail.InnerText, ex);
                }
            }
        }

        /// <summary>
        /// Posts to the social feed through RestService, using _api/social.feed for both GET and
        /// POST.
        /// </summary>
        public class SocialFeedRestService : RestService
        {
            private const string ServiceUrl = "_api/social.feed";

            public SocialFeedRestService(SharePointConnection sharePointConnection)
                : base(sharePointConnection, ServiceUrl, ServiceUrl)
            {
            }

            /// <summary>
            /// Posts a status text to the current user's feed. A 500 answer returns false, other
            /// WebExceptions are rethrown, and other exceptions pass through.
            /// </summary>
            public bool PostStatus(string postText)
            {
                try
                {
                    ExecutePostQuery("/my/Feed/Post", CreatePostParameter(postText));

                    return true;

                }
                catch (WebException ex)
                {
                    if (NetExceptionUtils.getStatusCode(ex) == HttpStatusCode.InternalServerError)
                        return false;

                    throw;
                }
            }

            /// <summary>
            /// Builds the JSON-style body with single-quoted strings, so each single quote in the
            /// text is escaped with a backslash, e.g. it's becomes it\'s. Only the single quote is
            /// replaced, and UpdateStatusText is always true.
            /// </summary>
            private static string CreatePostParameter(string postText)
            {
                postText = postText.Replace("'", "\\'");
                return "{'restCreationData': {'__metadata': {'type': 'SP.Social.SocialRestPostCreationData'},'ID': null,'creationData': {'__metadata': {'type': 'SP.Social.SocialPostCreationData'},'ContentText': '" + postText + "','UpdateStatusText': true}}}";
            }
        }
    }
}
