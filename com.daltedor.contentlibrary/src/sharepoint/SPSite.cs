/*
 * Represents one SharePoint web (a root site, a site collection or a subweb) and lets callers
 * browse it: it lists child webs and libraries, resolves document URLs through the REST API, and
 * answers capability questions through getString and isTrue by property name. Child SPSite objects
 * come from the listing methods or from getSite and share the root's factory properties and
 * version; several managers and the connection info are reached by delegating to _rootSite or the
 * parent. Connections are created lazily and opened on demand by getConnection, and a subsite
 * opens through the root's connection. Per-instance hashtables cache libraries and failed lookups,
 * while static tables shared by every instance cache site-collection URLs, descriptions,
 * compliance labels and per-user visibility. refresh and RefreshCurrentSite rebuild the connection
 * and clear the instance caches.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.feed;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.frontpage;
using com.daltedor.sharepoint.services.PublishedLinksService;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.providers;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.sharepoint.Search.QueryManagers;
using System.Runtime.CompilerServices;
using com.daltedor.contentlibrary.sharepoint.office365;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.social;
using com.daltedor.contentlibrary.social;
using HttpUtility = System.Web.HttpUtility;
using Path = System.IO.Path;
using VirtualPathUtility = System.Web.VirtualPathUtility;
using com.daltedor.contentlibrary.visitors;
using Encoding = System.Text.Encoding;

using static com.daltedor.contentlibrary.sharepoint.SPSite;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// SharePoint site object.
    /// </summary>
    public class SPSite : ContentSite, ContentNode, IFeedManagerProvider, RESTRequestProvider, IPropertiesBase
    {
        /// <summary>
        /// The _api templates here are passed to getJsonResponse, which prepends this web's URL, so
        /// each request targets this web's own endpoint; {0} receives the formatted argument.
        /// </summary>
        private const string GetFileGuidByServerRelativeUrl = "/_api/web/GetFileByServerRelativeUrl(@v)?@v='{0}'&$select=UniqueId";
        /// <summary>
        /// Appended to the REST root site URL rather than to this web's URL by
        /// getWopiFrameUrlByDocumentUrl; {0} is the file's UniqueId.
        /// </summary>
        private const string UrlPatternWopiFrameWithGuid = "/_layouts/15/WopiFrame.aspx?sourcedoc={0}";
        private const string GetFileByGuid = "/_api/web/GetFileById(@v)?@v='{0}'&$select=ServerRelativeUrl";
        private const string GetFileByGuestUrl = "/_api/web/GetFileByGuestUrl(@v)?@v='{0}'&$select=ServerRelativeUrl";
        private const string GetFileByWopiFrameUrl = "/_api/web/GetFileByWopiFrameUrl(@v)?@v='{0}'&$select=ServerRelativeUrl";
        /// <summary>
        /// Used for SharePoint 2013 only; its response is read by fillSitesFromRestResponce, like
        /// the 2016 query.
        /// </summary>
        private const string GetSubwebs2013 = "/_api/web/webs?$select=Id,Title,ServerRelativeUrl,Language,Description,effectivebasepermissions&$filter=effectivebasepermissions/high%20gt%2032";
        /// <summary>
        /// {0} receives the OData filter built by getSitesFromRestApi from the included templates,
        /// e.g. "WebTemplate eq 'STS'"; an empty template setting leaves $filter empty.
        /// </summary>
        private const string GetSubwebs2016OrLater = "/_api/web/GetSubwebsFilteredForCurrentUser(nwebtemplatefilter=-1,nconfigurationfilter=0)?$select=Id,Title,ServerRelativeUrl,Language,Description,WebTemplate&$filter={0}";
        /// <summary>
        /// Search query for site collections: {0} is the row limit, {1} the zero-based start row
        /// used for paging and {2} the refinement filter built by refineSiteCollectionsQuery.
        /// </summary>
        private const string GetSiteCollectionsQuery = "/_api/search/query?querytext='contentclass:sts_site'&trimduplicates=false&selectproperties='Id,Title,Language,Url,Description,WebTemplate'&RowLimit={0}&StartRow={1}&Properties='EnableDynamicGroups:true'&Refiners='WebTemplate'&RefinementFilters='{2}'";
        private const string GetTenantAppCatalog = "/_api/web/TenantAppCatalog";

        /// <summary>
        /// Per-instance cache of library objects keyed by library id; entries set to null by
        /// RemoveFromCache behave as misses.
        /// </summary>
        private readonly Hashtable _librariesCache = SPUtils.CreateIgnoreCaseSyncHashtable();
        /// <summary>
        /// Library ids known not to exist on this web, so getLibrary returns null without a server
        /// call; seeded in the constructor and again after RefreshCurrentSite.
        /// </summary>
        private readonly Hashtable _librariesNegativeCache = SPUtils.CreateIgnoreCaseSyncHashtable();
        /// <summary>
        /// Memoized answers of hasRequiredFields and hasCommitRequiredFields per library id;
        /// nothing in this class clears them.
        /// </summary>
        private readonly Hashtable _libraryRequiredFields = SPUtils.CreateIgnoreCaseSyncHashtable();
        private readonly Hashtable _libraryCommitRequiredFields = SPUtils.CreateIgnoreCaseSyncHashtable();
        /// <summary>
        /// Sub-site paths that answered 404 in getSite; later lookups of them return null for the
        /// lifetime of this instance.
        /// </summary>
        private readonly Hashtable _subSitesNegativeCache = SPUtils.CreateIgnoreCaseSyncHashtable();
        /// <summary>
        /// Read once, when the type is first used, so later changes to the excluded-templates
        /// setting are not seen; each listed site's WebTemplate is compared by exact string, with
        /// no trimming of the split entries.
        /// </summary>
        private static readonly string[] ExcludedSiteTemplates = (GlobalSitesConfiguration.SiteCollectionsExcludedTemplates as BaseConfigurationElement).getValue().Split(',');
        /// <summary>
        /// Static maps shared by every SPSite: web URL to its site collection URL and to its site
        /// collection UUID. getSiteCollectionData fills both for each probed URL prefix.
        /// </summary>
        private static readonly Hashtable _url2SiteCollectionUrl = SPUtils.CreateIgnoreCaseSyncHashtable();
        private static readonly Hashtable _url2SiteCollectionUUID = SPUtils.CreateIgnoreCaseSyncHashtable();
        /// <summary>
        /// Static description cache keyed by getId, which is the site URL; an entry is added once
        /// and never replaced.
        /// </summary>
        private static readonly Hashtable _sitesDescriptionCache = SPUtils.CreateIgnoreCaseSyncHashtable();
        /// <summary>
        /// Static retention-label cache per site id, written only after a successful query.
        /// </summary>
        private static readonly Hashtable _complianceTagCache = SPUtils.CreateIgnoreCaseSyncHashtable();
        /// <summary>
        /// Static visibility cache for security trimming keyed by normalized URL plus user. It is a
        /// plain Dictionary, so every access happens under a lock on the dictionary itself.
        /// </summary>
        private static Dictionary<string, bool> s_cacheSecVisibleSites = new Dictionary<string, bool>(300);
        /// <summary>
        /// Group 3 captures everything after the host, e.g. "/sites/team" for an http or https URL;
        /// the constructor trims it to form _sitePrefix.
        /// </summary>
        private static readonly Regex URL_PATTERN = new Regex("^(http|https)(://[^/]+)(.*)$", RegexOptions.Compiled);
        /// <summary>
        /// User info objects keyed by UserInfoData.userIndex; known subsites leave this empty and
        /// use their parent's table.
        /// </summary>
        private readonly Hashtable _userInfos = Hashtable.Synchronized(new Hashtable());
        private readonly ICredentials _creds;
        private readonly X509Certificate _clientCert;
        private readonly string _url;
        private readonly string _path;
        /// <summary>
        /// The root of this hierarchy: the instance itself when it is built without a root.
        /// Subsites delegate the version, connection opening and several managers to it.
        /// </summary>
        private readonly SPSite _rootSite;
        /// <summary>
        /// Server-relative path of the web without outer slashes, or null when the URL did not
        /// match URL_PATTERN.
        /// </summary>
        private readonly string _sitePrefix;
        /// <summary>
        /// Subsites copy the root's reference in the private constructor, so one property set
        /// serves the whole hierarchy.
        /// </summary>
        private readonly IProperties _factoryProperties;
        private string _name;
        private string _lang;
        private string _description;
        private SPSite _parent;
        /// <summary>
        /// Set by initFromParent; when true, getUserInfo delegates to _parent.
        /// </summary>
        private volatile bool _isKnownSubSite = false;
        private IWebProxy _proxy;
        private SPConnectionInfo _connInfo;
        private SharePointConnection _sharePointConnection;
        private QueryManager _queryManager;

        private IPrincipalManager _principalManager;
        private SPFollowManager _followManager;
        /// <summary>
        /// Once set, getQueryManager returns null for the lifetime of this root site.
        /// </summary>
        private bool _searchIsDisabled;
        private string _version;
        private Version _fullVersion;
        private string _webId;
        private UserProfileManager _profileManager;
        private IFileShareManager _sharingManager;
        private IVerifyAccessManager _verifyAccessManager;
        private IEWSManager _ewsManager;
        /// <summary>
        /// Tells "not yet computed" apart from a computed null verifier, so the setting is read
        /// only once.
        /// </summary>
        private bool _isVerifyAccessManagerInitialized;

        private IMicroBloggerManager _microBloggerManager;
        private IContentTypeManager _contentTypeManager;
        private ContentLibrary _recentDocumentsLibrary;
        private ContentLibrary _sharedWithMeLibrary;
        private FrontPageHelper _fpHelper;
        private bool? _useFrontpageForRemovingItems;
        /// <summary>
        /// The semicolon-separated wildcard setting, split once per instance; defaults to the
        /// single entry "sites".
        /// </summary>
        private string[] _pathCollectionWildCards;
        private string _mySiteDocumentsId;
        /// <summary>
        /// Null until allowSpecialCharactersInFileFolderNames first runs, then memoized.
        /// </summary>
        private bool? _allowSpecialCharactersInFileFolderNames;

        private SPSite(SharePointConnection conn, string url, ICredentials creds, X509Certificate clientCert, SPSite rootSite, string path, IWebProxy proxy)
        {
            _rootSite = rootSite ?? this;
            _factoryProperties = _rootSite._factoryProperties;
            _path = path;
            _creds = creds;
            _clientCert = clientCert;
            _proxy = proxy;
            _url = url;
            _sharePointConnection = conn;

            var match = URL_PATTERN.Match(_url);
            if (match.Success)
            {
                _sitePrefix = match.Groups[3].Value;
                _sitePrefix = _sitePrefix.Trim('/').Trim();
            }

            // Seeds the negative cache so these two ids never reach the server through getLibrary;
            // RefreshCurrentSite reseeds the same pair after clearing.
            _librariesNegativeCache["Docs"] = _librariesNegativeCache["AppPrincipals"] = true;
        }

        /// <summary>
        /// Two sites are equal when they have the same runtime type and share URL, name and id.
        /// Since getId returns the URL, this means URL plus name. getName may load site properties
        /// from the server.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null || GetType() != other.GetType())
            {
                return false;
            }
            var otherSite = other as SPSite;

            if (_url == otherSite._url
                    && getName() == otherSite.getName()
                    && getId() == otherSite.getId())
                return true;

            return base.Equals(other);
        }

        /// <summary>
        /// Hashes only the URL, which Equals requires to match.
        /// </summary>
        public override int GetHashCode()
        {
            return _url.GetHashCode();
        }

        /// <summary>
        /// Creates a root site; a null factProps becomes an empty PropertyBag, so getString's
        /// default branch always has a target.
        /// </summary>
        public SPSite(SharePointConnection conn, string url, ICredentials creds, X509Certificate clientCert, IWebProxy proxy, IProperties factProps)
            : this(conn, url, creds, clientCert, null, null, proxy)
        {
            _factoryProperties = factProps ?? new PropertyBag();
        }

        /// <summary>
        /// Root site without a prebuilt connection; the SharePointConnection property then creates
        /// one lazily.
        /// </summary>
        public SPSite(string url, ICredentials creds, X509Certificate clientCert, IWebProxy proxy, IProperties factProps)
            : this(null, url, creds, clientCert, proxy, factProps)
        {
        }

        /// <summary>
        /// Lazily creates the connection from the stored URL, credentials, certificate and proxy.
        /// refresh sets the field back to null, so the next access builds a new connection with the
        /// new proxy. The browser-authentication flag comes through isTrue and thus from
        /// getString's default branch, the factory properties.
        /// </summary>
        SharePointConnection SharePointConnection
        {
            get => _sharePointConnection ?? (_sharePointConnection = new SharePointConnection(_url, _creds, _clientCert, _proxy, (OnCreateConnection)null)
            {
                IsBrowserAuthentication = isTrue("site.IsBrowserAuth")
            });
        }

        /// <summary>
        /// Adds only when the id is absent, so an existing entry is kept; the lock makes the check
        /// and the add one step.
        /// </summary>
        public void addLibraryToCache(ContentLibrary library)
        {
            lock (_librariesCache.SyncRoot)
            {
                var id = library.getId();
                if (!_librariesCache.Contains(id))
                    _librariesCache.Add(id, library);
            }
        }

        /// <summary>
        /// The same first-writer-wins rule, applied to the static description cache shared by all
        /// sites.
        /// </summary>
        public void addDescriptionToCache(string siteId, string description)
        {
            lock (_sitesDescriptionCache.SyncRoot)
            {
                if (!_sitesDescriptionCache.Contains(siteId))
                    _sitesDescriptionCache.Add(siteId, description);
            }
        }

        /// <summary>
        /// The lookup uses ContainsKey, so the stored value does not matter.
        /// </summary>
        private void addLibraryToNegativeCache(string libraryId)
        {
            _librariesNegativeCache[libraryId] = true;
        }
        /// <summary>
        /// Builds the activity feed URL under this site. An empty user id asks for the consolidated
        /// feed; otherwise the URL-encoded id is passed as publisher. 2013 and later use the
        /// _layouts/15 path.
        /// </summary>
        public IFeedItem[] getActivityFeed(QueryArguments qyArgs, PageArguments pgArgs)
        {
            if (this.IsSharePoint2007)
            {// for some reason SP 2007 sends "Page not found" error when trying to get feed
                return new IFeedItem[0];
            }

            var actorId = HttpUtility.UrlEncode(qyArgs.getUserId());
            var consolidationArg = (string.IsNullOrEmpty(actorId)) ? "consolidated=true" : "publisher=" + actorId;
            var activityFeedUrl = IsSharePoint2013OrLater ? String.Format("{0}/_layouts/15/activityfeed.aspx?{1}", _url, consolidationArg)
                : String.Format("{0}/_layouts/activityfeed.aspx?{1}", _url, consolidationArg);
            return getFeed(activityFeedUrl);
        }

        /// <summary>
        /// Reads the Atom feed through an opened connection, with a new AtomManager for each call.
        /// </summary>
        private IFeedItem[] getFeed(string activityFeedUrl)
        {
            return new AtomManager().ReadFeed(this.getConnection(true), activityFeedUrl);
        }

        private ContentLibrary GetFromCache(string libraryId)
        {
            return (ContentLibrary)_librariesCache[libraryId];
        }

        private bool isLibraryInNegativeCache(string libraryId)
        {
            return _librariesNegativeCache.ContainsKey(libraryId);
        }

        /// <summary>
        /// Sub-sites are listed first and libraries second. A failure listing sub-sites is logged
        /// and leaves only the libraries, while a failure listing libraries reaches the caller.
        /// </summary>
        public ContentChanges getChildren(com.daltedor.social.QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            ArrayList children = [];
            try
            {
                children.AddRange(getSites(args));
            }
            catch (Exception)
            {
                Logger.Debug("GetSites() Webservice call failed");
            }
            children.AddRange(getLibraries(args));
            return new AllChildren((ContentNode[])children.ToArray(typeof(ContentNode)));
        }

        /// <summary>
        /// Turns search result rows into site-collection SPSite objects. Each row holds Key/Value
        /// cells; only the six keys below are read, and cells with a null key or value are skipped.
        /// Each site gets an empty path, so IsRoot holds for it, and its URL is recorded as its own
        /// site collection URL.
        /// </summary>
        private void fillSitesFromRestQueryResponce(IList sites, List<object> items)
        {
            try
            {
                if (items == null || items.Count == 0)
                    return;
                foreach (IDictionary<string, object> item in items)
                {
                    var cells = ExtJson.getArray(item, "Cells.results");
                    if ((cells == null) || (cells.Length == 0))
                        continue;
                    var title = string.Empty;
                    var url = string.Empty;
                    var webTemplate = string.Empty;
                    var lang = string.Empty;
                    var desc = string.Empty;
                    var webId = string.Empty;
                    foreach (IDictionary<string, object> cell in cells)
                    {
                        var key = ExtJson.getString(cell, "Key");
                        var value = ExtJson.getString(cell, "Value");
                        if (key == null || value == null)
                            continue;
                        if (key.Equals("Title")) title = value;
                        else if (key.Equals("Url")) url = value;
                        else if (key.Equals("WebTemplate")) webTemplate = value;
                        else if (key.Equals("Language")) lang = value;
                        else if (key.Equals("Description")) desc = value;
                        else if (key.Equals("Id")) webId = value;
                    }
                    try
                    {
                        // The Language cell is passed as a culture name string here, unlike the
                        // numeric LCID conversion in fillSitesFromRestResponce; a value that
                        // throws leaves the language empty.
                        lang = System.Globalization.CultureInfo.GetCultureInfo(lang).Name;
                    }
                    catch
                    {
                        lang = string.Empty;
                        Logger.Error("Failed to get language for site {0}", getName());
                    }
                    // Sites whose template is in the excluded list are dropped; a row without a
                    // template is kept.
                    if (CultureUtils.NotEmpty(webTemplate) && Array.IndexOf(ExcludedSiteTemplates, webTemplate) != -1)
                    {
                        continue;
                    }

                    var site = new SPSite(null, url, _creds, _clientCert, _rootSite, string.Empty, _proxy)
                    {
                        _name = title,
                        _lang = lang,
                        _description = desc,
                        _webId = webId
                    };

                    // Records the site as its own site collection only when no mapping exists for
                    // the URL yet.
                    if (_url2SiteCollectionUrl[url] == null)
                        _url2SiteCollectionUrl[url] = url;
                    sites.Add(site);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a row that fails to cast, is logged and rethrown as a
                // content library exception.
                Logger.Error(e, "fillSitesFromRestQueryResponce failed");
                throw SPUtils.createContentLibraryException(e);
            }
        }

        /// <summary>
        /// Turns the d.results array of a subwebs REST response into SPSite objects. The absolute
        /// URL is the REST root site URL plus the server-relative URL. The path is the
        /// server-relative URL without outer slashes, e.g. "/sites/a/sub" gives "sites/a/sub". A
        /// null response or a missing array adds no sites.
        /// </summary>
        private void fillSitesFromRestResponce(IList sites, IDictionary<string, object> obj)
        {
            try
            {
                var rows = (obj != null) ? ExtJson.getArray(obj, "d.results") : null;
                if (rows == null)
                    return;
                foreach (IDictionary<string, object> row in rows)
                    {
                        var title = ExtJson.getString(row, "Title");
                        var serverRelativeUrl = ExtJson.getString(row, "ServerRelativeUrl");

                        var url = string.Format("{0}{1}", ((RESTConnection)this.SharePointConnection).RootSite.TrimEnd('/'), serverRelativeUrl);
                        var path = serverRelativeUrl.Trim('/');
                        var lang = ExtJson.get(row, "Language");
                        try
                        {
                            // Language arrives as a numeric LCID; a value that does not convert
                            // leaves the language empty and is logged.
                            lang = System.Globalization.CultureInfo.GetCultureInfo(Convert.ToInt32(lang)).Name;
                        }
                        catch
                        {
                            lang = string.Empty;
                            Logger.Error("Failed to get language for site {0}", getName());
                        }
                        var desc = ExtJson.getString(row, "Description");
                        var webId = ExtJson.getString(row, "Id");
                        var webTemplate = ExtJson.getString(row, "WebTemplate");
                        if (CultureUtils.NotEmpty(webTemplate) && Array.IndexOf(ExcludedSiteTemplates, webTemplate) != -1)
                            continue;
                        var site = new SPSite(null, url, _creds, _clientCert, _rootSite, path, _proxy)
                        {
                            _name = title,
                            _lang = lang.ToString(),
                            _description = desc,
                            _webId = webId
                        };
                        sites.Add(site);
                    }
            }
            catch (Exception e)
            {
                // Failures are rethrown as content library exceptions without logging here.
                throw SPUtils.createContentLibraryException(e);
            }
        }

        private void fillSitesFromWebCollection(IList sites, XmlNode subSites)
        {
            try
            {
                // Child elements only; a null node list ends the listing with no sites.
                var nodes = subSites.SelectNodes("*");
                if (nodes == null)
                    return;

                foreach (XmlNode subSite in nodes)
                {
                    var name = SPXmlUtils.GetAttributeValue(subSite, "Title");
                    var url = SPXmlUtils.GetAttributeValue(subSite, "Url");
                    if (!CultureUtils.StartsWithIgnoreCase(url, getUrl()))
                        continue;

                    var webTemplate = SPXmlUtils.GetAttributeValue(subSite, "WebTemplate");
                    if (CultureUtils.NotEmpty(webTemplate) && Array.IndexOf(ExcludedSiteTemplates, webTemplate) != -1)
                        continue;
                    var path = _path + "/" + url.Substring(getUrl().Length);
                    path = path.Trim('/');
                    var site = new SPSite(null, url, _creds, _clientCert, _rootSite, path, _proxy)
                    {
                        _name = name
                    };
                    sites.Add(site);
                }
            }
            catch (SharePointException exec)
            {
                // Only SharePointException is handled here. A 401 is logged at Debug and any other
                // code at Error, and both are rethrown wrapped.
                var loglevel = LogEnum.Error;
                if (exec.ErrorCode == (int)HttpStatusCode.Unauthorized)
                {
                    // So, logging flood is dangerous and we're considering
                    // User not having access as nothing going wrong, 
                    // but this is request from product management as Error anyway
                    loglevel = LogEnum.Debug;
                }

                Logger.Log(loglevel, "getSites() for {0} failed", getName());
                throw SPUtils.createContentLibraryException(exec);
            }
        }
        /// <summary>Return WopiFrame url by server relative url of document
        /// </summary>
        public string getWopiFrameUrlByDocumentUrl(string url)
        {
            try
            {                
                // The document URL must begin with the REST root site URL; that prefix is cut off
                // to get the server-relative URL. The cast requires the connection to be a
                // RESTConnection.
                var siteUrl = ((RESTConnection)this.SharePointConnection).RootSite.TrimEnd('/');
                var docServerRelativeUrl = url.Substring(siteUrl.Length);
                // Single quotes are doubled to form a valid OData string literal before
                // percent-encoding, e.g. "/a/It's.docx" becomes "/a/It''s.docx". The request goes
                // to this web's _api, and the returned UniqueId fills the WopiFrame pattern under
                // the root URL.
                var fileGuidData = getJsonResponse(string.Format(GetFileGuidByServerRelativeUrl, Uri.EscapeDataString(docServerRelativeUrl.Replace("'", "''"))));
                return siteUrl + string.Format(UrlPatternWopiFrameWithGuid, ExtJson.getString(fileGuidData, "d.UniqueId"));
            }
            catch (Exception e)
            {
                Logger.Error(e, "getWopiFrameUrlByDocumentUrl failed for url {0}", url);
                throw;
            }
        }

        /// <summary>
        /// Returns server relative document url by guid
        /// </summary>
        public string getDocumentUrlByGuid(string guid)
        {
            try
            {
                // The guid is inserted as given. The returned ServerRelativeUrl is appended to the
                // REST root site URL with its trailing slash removed.
                var fileData = getJsonResponse(string.Format(GetFileByGuid, guid));
                return ((RESTConnection)this.SharePointConnection).RootSite.TrimEnd('/') + ExtJson.getString(fileData, "d.ServerRelativeUrl");
            }
            catch (Exception e)
            {
                Logger.Error(e, "getDocumentUrlByGuid failed for guid {0}", guid);
                throw;
            }
        }

        /// <summary>
        /// Returns server relative document url by guest url
        /// </summary>
        public string getDocumentUrlByGuestUrl(string url)
        {
            try
            {
                // The guest URL is URL-encoded with UTF-8 before it is placed into the @v
                // parameter; the result is built from the root URL like the guid lookup.
                var guestUrl = HttpUtility.UrlEncode(url, Encoding.UTF8);
                var fileData = getJsonResponse(string.Format(GetFileByGuestUrl, guestUrl));
                return ((RESTConnection)this.SharePointConnection).RootSite.TrimEnd('/') + ExtJson.getString(fileData, "d.ServerRelativeUrl");
            }
            catch (Exception e)
            {
                Logger.Error(e, "getDocumentUrlByGuestUrl failed for url {0}", url);
                throw;
            }
        }

        /// <summary>
        /// Returns server relative document url by wopi frame url
        /// </summary>
        public string getDocumentUrlByWopiFrameUrl(string url)
        {
            try
            {
                // Encoded the same way as the guest URL before the lookup.
                var wopiFrameUrl = HttpUtility.UrlEncode(url, Encoding.UTF8);
                var fileData = getJsonResponse(string.Format(GetFileByWopiFrameUrl, wopiFrameUrl));
                return ((RESTConnection)this.SharePointConnection).RootSite.TrimEnd('/') + ExtJson.getString(fileData, "d.ServerRelativeUrl");
            }
            catch (Exception e)
            {
                Logger.Error(e, "getDocumentUrlByWopiFrameUrl failed for url {0}", url);
                throw;
            }
        }

        public IProperties getFactoryProperties()
        {
            return _factoryProperties;
        }

        /// <summary>
        /// Asks Webs.asmx, through an opened connection, for the URL of the web that contains the
        /// given page URL.
        /// </summary>
        public string getSiteUrl(string url)
        {
            return getConnection(true).Webs.WebUrlFromPageUrl(url);
        }

        /// <summary>
        /// Key for the static visibility cache. Appending the user keeps one user's visible sites
        /// from answering for another user.
        /// </summary>
        private string getUrlsVisibleCacheKey(string origUrl)
        {
            //Unpleasant, but subwebs cannot exist in SP without sites so for such case normalization should be less thaen that applied on production
            var normUrl = WebHelpers.normalizeUrl(origUrl, false, true, true);
            return (normUrl + " user:" + getConnectionInfo().getUser());
        }

        /// <summary>
        /// Filters listed sites down to those the current user can see, using the static visibility
        /// cache. A single missing key triggers a depth-1 fetch of this site's children through the
        /// FrontPage helper. All listed sites are marked invisible first; then the folders in the
        /// response are marked visible. If the fetch or the parse fails, no filtering is applied
        /// and the input list is returned.
        /// </summary>
        private List<SPSite> getSecurityTrimmedSites(List<SPSite> sites)
        {
            var needFetch = false;
            lock (s_cacheSecVisibleSites)
            {
                foreach (var websInList in sites)
                {
                    SPSite site = websInList;
                    var cacheKeyThisSite = getUrlsVisibleCacheKey(site.getUrl());
                    if (!s_cacheSecVisibleSites.ContainsKey(cacheKeyThisSite))
                    {
                        needFetch = true;
                        break;
                    }
                }
            }

            var ok = true;
            if (needFetch)
            {
                try
                {
                    var status = getFrontPageHelper().GetChildren(getUrl(), 1);
                    var propFindXml = getPropFindXml(status.ResponseText);
                    lock (s_cacheSecVisibleSites)
                    {
                        foreach (var websInList in sites)
                        {
                            SPSite site = websInList;
                            var cacheKeyThisSite = getUrlsVisibleCacheKey(site.getUrl());
                            // Marking every candidate false first ensures each key exists for the
                            // indexer in the filtering loop, even for sites the response leaves
                            // out.
                            s_cacheSecVisibleSites[cacheKeyThisSite] = false;
                        }
                        // Runs inside this lock because it writes to the shared dictionary.
                        fillSecurityTrimmingCacheFromPropFind(propFindXml);
                    }
                }
                catch (Exception)
                {
                    ok = false; // mod_dav not accessible - disable security trimming
                }
            }

            List<SPSite> filtered;
            if (ok)
            {
                lock (s_cacheSecVisibleSites)
                {
                    filtered = new List<SPSite>(sites.Count);
                    foreach (var websInList in sites)
                    {
                        SPSite site = websInList;
                        var cacheKeyThisSite = getUrlsVisibleCacheKey(site.getUrl());
                        if (s_cacheSecVisibleSites[cacheKeyThisSite])
                            filtered.Add(site);
                    }
                }
            }
            else
            { // skip the filtering
                filtered = sites;
            }
            return filtered;
        }

        /// <summary>
        /// Marks as visible each DAV response that is a folder (isFolder "t") and a collection
        /// (iscollection "1") and has a non-empty href; both values are compared after
        /// lower-casing. The caller must hold the lock on s_cacheSecVisibleSites.
        /// </summary>
        private void fillSecurityTrimmingCacheFromPropFind(XmlDocument xmlDoc)
        {
            var namespaceManager = new XmlNamespaceManager(new NameTable());
            namespaceManager.AddNamespace("D", "DAV:");
            var responseNodes = xmlDoc.SelectNodes("//D:response", namespaceManager);
            for (int j = 0; responseNodes != null && j < responseNodes.Count; j++)
            {
                var responseNode = (XmlElement)responseNodes[j];
                var isFolderNode = responseNode.SelectSingleNode("D:propstat/D:prop/D:isFolder", namespaceManager);
                if (isFolderNode == null || isFolderNode.InnerText.ToLowerInvariant() != "t") continue;
                var isCollectionNode = responseNode.SelectSingleNode("D:propstat/D:prop/D:iscollection", namespaceManager);
                if (isCollectionNode == null || isCollectionNode.InnerText.ToLowerInvariant() != "1") continue;
                var hrefNode = responseNode.SelectSingleNode("D:href", namespaceManager);
                if (hrefNode == null || string.IsNullOrEmpty(hrefNode.InnerText)) continue;
                // The href goes through the same key builder as the site URLs, so keys for the
                // same web and user match.
                var key = getUrlsVisibleCacheKey(hrefNode.InnerText);
                s_cacheSecVisibleSites[key] = true;
            }
        }

        /// <summary>
        /// Strips display names before parsing. The non-greedy pattern removes each element up to
        /// its first closing tag, and because '.' does not match a newline, a display name spread
        /// over several lines is left in. With XmlResolver null, external resources are not
        /// fetched; other invalid XML still throws from LoadXml.
        /// </summary>
        private static XmlDocument getPropFindXml(string responseText)
        {
            // HTML: responses of PropFind contain invalid xml: unescaped: ampersand, >, <
            var regex = new Regex(@"\<D:displayname\>.*?\</D:displayname\>");
            responseText = regex.Replace(responseText, "");
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responseText);
            return xmlDoc;
        }

        /// <summary>
        /// Loads name, language, description and web id. Without refresh it returns early when
        /// name, language and description are all set, and otherwise it prefers the static
        /// SiteWebData entry for this URL. With refresh, or on a cache miss, it calls
        /// Webs.GetWeb(".") over an opened connection, and the new SiteWebData registers itself in
        /// the cache. A listed name is kept unless refreshing or empty.
        /// </summary>
        private void InitSiteProperties(bool refresh)
        {
            if (!refresh && _name != null && _lang != null && _description != null)
                return;

            var cache = refresh ? null : SiteWebData.getData(getUrl());
            if (cache == null)
                cache = new SiteWebData(getUrl(), getConnection(true).Webs.GetWeb("."));
            _lang = cache.Lang;
            if (refresh || CultureUtils.isEmpty(_name))
                _name = cache.Name;
            _description = cache.Description;
            _webId = cache.WebId;
        }

        public virtual string getName()
        {
            if (_name == null)
            {
                InitSiteProperties(false);
            }
            if (string.IsNullOrEmpty(_name))
            {
                // fallback if the name is missing in the SP properties
                if (Uri.TryCreate(_url, UriKind.Absolute, out var parsedUrl))
                {
                    var siteUrlPath = parsedUrl.AbsolutePath.Trim('/');
                    _name = CultureUtils.NotEmpty(siteUrlPath) ? Path.GetFileName(siteUrlPath) : parsedUrl.Host;
                }
                else
                    _name = _url;
            }
            return _name;
        }

        /// <summary>
        /// Each call goes through InitSiteProperties, which returns early once name, language and
        /// description are known.
        /// </summary>
        public virtual string GetLang()
        {
            InitSiteProperties(false);
            return _lang;
        }

        /// <summary>
        /// The description is always taken from the static cache keyed by the site URL, replacing
        /// whatever a listing set, and is null when nothing is cached. Only with refresh and an
        /// empty result are the properties reloaded and the new description offered to the cache,
        /// which keeps an existing entry.
        /// </summary>
        public virtual string getSiteDescription(bool refresh)
        {
            _description = (string)_sitesDescriptionCache[getId()];
            if (string.IsNullOrEmpty(_description) && refresh)
            {
                InitSiteProperties(true);
                addDescriptionToCache(getId(), _description);
            }
            return _description;
        }

        /// <summary>
        /// Indexes sites by getPath; when two sites share a path, the later one wins.
        /// </summary>
        private static Hashtable CreateHashByPath(ArrayList subsites)
        {
            var ht = new Hashtable(subsites.Count);
            foreach (SPSite subsite in subsites)
            {
                ht[subsite.getPath()] = subsite;
            }
            return ht;
        }

        /// <summary>
        /// Created once over an opened connection with UTF-8 encoding; refresh drops it, so the
        /// next call uses the new connection.
        /// </summary>
        internal FrontPageHelper getFrontPageHelper()
        {
            if (_fpHelper == null)
                _fpHelper = new FrontPageHelper(this.getConnection(true), Encoding.UTF8);
            return _fpHelper;
        }

        /// <summary>
        /// Picks the listing by server version. 2016 and later use the filtered REST subwebs call,
        /// 2013 uses REST with a Webs.asmx fallback, and older versions use Webs.asmx. Security
        /// trimming runs only before 2016, and only when config.site.SecurityTrimming is true. Each
        /// result is then linked to this site as its parent.
        /// </summary>
        public ContentSite[] getSites(QueryArguments args)
        {
            var sites = IsSharePoint2016OrLater ? getSitesFromRestApi() : IsSharePoint2013 ? getSitesFrom2013() : getSitesFromWebsAsmx();
            if ((!IsSharePoint2016OrLater) && isTrue("config.site.SecurityTrimming"))
                sites = getSecurityTrimmedSites(sites);
            foreach (var site in sites)
                site.initFromParent(this);
            return sites.ToArray();
        }

        /// <summary>
        /// Static cache first; otherwise the first element of getSiteCollectionData, or null when
        /// that lookup fails.
        /// </summary>
        internal string getSiteCollectionUrl(string url)
        {
            if (_url2SiteCollectionUrl[url] != null)
                return (string)_url2SiteCollectionUrl[url];
            var allData = getSiteCollectionData(url);
            return allData == null ? null : allData[0];
        }

        /// <summary>
        /// Returns {site collection URL, site collection UUID} for url, or for this site when url
        /// is empty. A cache hit needs both values. Otherwise SiteData.GetSiteUrl is called, and on
        /// success each URL prefix still inside the site collection is cached. Failures are logged
        /// as warnings and give null.
        /// </summary>
        public string[] getSiteCollectionData(string url)
        {
            url = CultureUtils.NotEmpty(url) ? url : getUrl();
            string siteCollectionUrl = (string)_url2SiteCollectionUrl[url],
                    siteCollectionUUID = (string)_url2SiteCollectionUUID[url];
            if (CultureUtils.NotEmpty(siteCollectionUrl) && CultureUtils.NotEmpty(siteCollectionUUID))
                return new[] { siteCollectionUrl, siteCollectionUUID };

            try
            {
                getConnection(true).SiteData.GetSiteUrl(url, out siteCollectionUrl, out siteCollectionUUID);
                if (CultureUtils.NotEmpty(siteCollectionUUID) && CultureUtils.NotEmpty(siteCollectionUrl))
                {
                    while (url.IndexOf('/') != -1) // we're not at the site collection root - add the probed path to cache
                    {
                        if (!WebHelpers.urlStartsWith(url, siteCollectionUrl) ||
                                _url2SiteCollectionUUID.ContainsKey(url)) // stop, the url is outside the site collection or already cached
                        {
                            break;
                        }
                        _url2SiteCollectionUrl[url] = siteCollectionUrl;
                        _url2SiteCollectionUUID[url] = siteCollectionUUID;
                        url = url.Substring(0, url.LastIndexOf('/'));
                    }
                    return new[] { siteCollectionUrl, siteCollectionUUID };
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e, "GetSiteUrl failed - _rootSiteUUID remains null");
            }
            return null;
        }

        /// <summary>
        /// Site collections are read from search only on 2013 and later; older versions give an
        /// empty array.
        /// </summary>
        public ContentSite[] getSiteCollections(QueryArguments args)
        {
            if (!IsSharePoint2013OrLater) // SP 2007 / 2010 doesn't have the mechanism allowing getting all site collections
                return new ContentSite[0];

            // well, site, subsites and site collections are all the same SPSite (the latter - only former root site)
            // browsing through rest performs better though (avoids POST)
            return getSiteCollectionsFromRestApi().ToArray();
        }

        /// <summary>
        /// Falls back to Webs.asmx only when the REST call fails with HTTP 500; any other web error
        /// propagates.
        /// </summary>
        private List<SPSite> getSitesFrom2013()
        {
            try
            {
                return getSitesFromRestApi();
            }
            catch (WebException e)
            {
                if (e.Response is HttpWebResponse && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.InternalServerError)
                {
                    return getSitesFromWebsAsmx();
                }

                throw;
            }
        }

        /// <summary>
        /// On 2016 and later, builds an OR filter of the configured templates in upper case:
        /// "sts,blog" becomes "WebTemplate eq 'STS' or WebTemplate eq 'BLOG'", and empty entries
        /// are dropped. On 2013 the fixed subwebs query is used. Web errors are logged with the
        /// escaped site URL and rethrown.
        /// </summary>
        private List<SPSite> getSitesFromRestApi()
        {
            IDictionary<string, object> obj;
            try
            {
                if (IsSharePoint2016OrLater)
                {
                    var data = new StringBuilder();
                    var templates = (GlobalSitesConfiguration.SiteCollectionsIncludedTemplates as BaseConfigurationElement).getSettingsValue() ?? string.Empty;
                    string[] listTemplateId = templates.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var id in listTemplateId)
                    {
                        if (data.Length > 0)
                            data.Append(" or ");

                        data.AppendFormat("WebTemplate eq '{0}'", id.ToUpperInvariant());
                    }

                    obj = getJsonResponse(string.Format(GetSubwebs2016OrLater, data));
                }
                else
                    obj = getJsonResponse(GetSubwebs2013);
            }
            catch (WebException webExc)
            {
                Logger.Error(webExc, "getSitesFromRestApi failed for site {0}", getAccessUrl());
                throw;
            }
            var sites = new List<SPSite>();
            fillSitesFromRestResponce(sites, obj);
            return sites;
        }

        /// <summary>
        /// Builds one page of the site-collection search. The row limit comes from configuration
        /// and is capped at 500 on 2013. One template gives WebTemplate:equals("X"), and a single
        /// empty setting gives no refinement filter. Several templates give or(...) with one equals
        /// per template: "sts,group" yields
        /// or(WebTemplate:equals("STS"),WebTemplate:equals("GROUP")).
        /// </summary>
        private string refineSiteCollectionsQuery(int startRow)
        {
            var querylimit = (GlobalSitesConfiguration.SiteCollectionsQueryLimit as BaseConfigurationElement).getInt();
            if (IsSharePoint2013) querylimit = Math.Min(querylimit, 500);

            var templates = (GlobalSitesConfiguration.SiteCollectionsIncludedTemplates as BaseConfigurationElement).getValue().Split(',');
            if (templates.Length == 1)
            {
                return CultureUtils.NotEmpty(templates[0]) ?
                            string.Format(GetSiteCollectionsQuery, querylimit, startRow, String.Format("WebTemplate:equals(\"{0}\")", templates[0].ToUpperInvariant())) :
                            string.Format(GetSiteCollectionsQuery, querylimit, startRow, string.Empty);
            }

            var orTemplates = new StringBuilder();
            foreach (var template in templates)
            {
                orTemplates.Append(String.Format("WebTemplate:equals(\"{0}\")", template.ToUpperInvariant()));
                orTemplates.Append(',');
            }
            // Drops the trailing comma appended after the last template.
            orTemplates.Length = orTemplates.Length - 1;

            return string.Format(GetSiteCollectionsQuery, querylimit, startRow, string.Format("or({0})", orTemplates));
        }

        /// <summary>
        /// Gathers every page of search rows first, then converts them to sites in one pass.
        /// </summary>
        private List<SPSite> getSiteCollectionsFromRestApi()
        {
            var sitesJson = getSiteCollectionsFromRestApi(new List<object>(), 0);
            var resultset = new List<SPSite>();
            fillSitesFromRestQueryResponce(resultset, sitesJson);
            return resultset;
        }

        /// <summary>
        /// Fetches page after page, moving StartRow forward by the RowCount of each page until it
        /// reaches TotalRows. A page with RowCount 0 ends the paging.
        /// </summary>
        private List<object> getSiteCollectionsFromRestApi(List<object> items, int startRow)
        {
            // Example: with TotalRows 1200 and pages of 500 rows, pages are fetched at start rows
            // 0, 500 and 1000, and paging stops when startRow reaches 1200. The same items list
            // collects every page. A null response or a missing result block returns what was
            // gathered, and each further page adds one level of recursion. RowCount and TotalRows
            // are unboxed as int.
            try
            {
                IDictionary<string, object> responce = getJsonResponse(refineSiteCollectionsQuery(startRow));
                if (responce == null)
                    return items;
                var resultSet = ExtJson.getJsonObj(responce, "d.query.PrimaryQueryResult.RelevantResults");
                if (resultSet == null)
                    return items;
                items.AddRange(ExtJson.getArray(resultSet, "Table.Rows.results"));
                var rowCount = (int)resultSet["RowCount"];
                startRow += rowCount;
                var totalRows = (int)resultSet["TotalRows"];
                if (rowCount > 0 && totalRows > startRow)
                    return getSiteCollectionsFromRestApi(items, startRow);
            }
            catch (WebException webExc)
            {
                Logger.Error(webExc, "getSiteCollectionsFromRestApi failed for site {0}, start row is {1}", getAccessUrl(), startRow);
                throw;
            }
            return items;
        }

        /// <summary>
        /// Reads the web collection through Webs.asmx. If the first call fails and
        /// CheckFormsTimeout reports an expired forms session, it retries once, and a second
        /// failure propagates. Any other web error is rethrown after logging.
        /// </summary>
        private List<SPSite> getSitesFromWebsAsmx()
        {
            var trimSecurity = isTrue("config.site.SecurityTrimming");
            XmlNode xmlNode = null;
            var connection = getConnection(true);
            try
            {
                xmlNode = connection.Webs.GetWebCollection();
            }
            catch (WebException e)
            {
                Logger.Error(e, "getSitesFromWebsAsmx failed for site {0}.", getAccessUrl());
                //If the form authentication has expired, it will still be in the cache and IIS will return a redirect causing errors.
                // so let's check if the error is really due to the forms timeout - if yes, clears the cached principal
                // and make another attempt at the function
                if (SPUtils.CheckFormsTimeout(e, connection))
                {
                    xmlNode = connection.Webs.GetWebCollection();
                }
                else
                {
                    throw;
                }
            }

            List<SPSite> sites = [];
            fillSitesFromWebCollection(sites, xmlNode);
            return sites;
        }

        /// <summary>
        /// Links a listed child to its parent and marks it as a known subsite, so getUserInfo
        /// delegates upward. If this URL has no cached site collection, it takes the parent's site
        /// collection URL and UUID, looked up for the parent's own URL.
        /// </summary>
        private void initFromParent(SPSite parent)
        {
            _parent = parent;
            _isKnownSubSite = true;
            if (_url2SiteCollectionUUID[getUrl()] != null)
                return;
            string[] parentUrl = parent.getSiteCollectionData(null);
            _url2SiteCollectionUrl[getUrl()] = parentUrl[0];
            _url2SiteCollectionUUID[getUrl()] = parentUrl[1];
        }

        public void accept(ContentNodeVisitor visitor)
        {
            visitor.visitContentSite(this);
        }

        /// <summary>
        /// Lists libraries through SPSiteLibProducer. The tag CalendarLibrariesOnly turns the first
        /// flag on. The second flag is on whenever args exist and the tag is not
        /// AllVisibleLibraries, and off for null args. On the root of an Office 365 personal site,
        /// one shared-with-me virtual library, created once under the instance lock, is appended.
        /// </summary>
        public ContentLibrary[] getLibraries(QueryArguments args)
        {
            var prod = new SPSiteLibProducer(this);
            var libs = prod.GetLibraries(args != null && args.getTag() == "CalendarLibrariesOnly",
                                         (args != null) && (args.getTag() != "AllVisibleLibraries"));

            if (this == _rootSite
                && (args != null)
                && com.daltedor.utils.Utils.IsTrue(args.getExtraArgs("site.IsCurrentUserPersonalSite"))
                && IsOffice365)
            {
                lock (this) // we cannot synchronize on accepting
                {
                    libs.Add(_sharedWithMeLibrary ?? (_sharedWithMeLibrary = new SharedWithMeLibrary(this)));
                }
            }

            return (ContentLibrary[])libs.ToArray(typeof(ContentLibrary));
        }

        /// <summary>
        /// Both accessors return the same SPConnectionInfo object.
        /// </summary>
        public ConnectionInfoEx getConnectionInfo()
        {
            return getSPConnectionInfo();
        }

        public ConnectionInfo getConnectionInfo2()
        {
            return getSPConnectionInfo();
        }

        /// <summary>
        /// Webs below their site collection root delegate to their parent, so every web in a
        /// collection shares the root web's connection info, created lazily there.
        /// </summary>
        private SPConnectionInfo getSPConnectionInfo()
        {
            // check if this is site of siteCollection to avoid recursion down the hierarchy
            // it is important in context of URLs initialization, as it may be not performed yet
            var s = getSiteCollectionUrl(getUrl());
            if (getParent() != null && !CultureUtils.EqualsIgnoreCase(getUrl(), s))
                return ((SPSite)getParent()).getSPConnectionInfo();
            if (_connInfo == null)
                _connInfo = new SPConnectionInfo(this);
            return _connInfo;
        }

        /// <summary>
        /// Checks whether subsite of library - subsite doesn't have required fields, 
        /// library doesn't have required fields, as well as all lookup fields
        /// </summary>
        internal bool hasRequiredFields(string libraryId)
        {
            // Returns true when any field in the library schema has its Required column set. The
            // answer is memoized per library id; the lock covers only the lookup, and the schema
            // is fetched outside it.
            lock (_libraryRequiredFields.SyncRoot)
            {
                if (_libraryRequiredFields.ContainsKey(libraryId))
                {
                    return (bool)_libraryRequiredFields[libraryId];
                }
            }

            var table = getListSchema(libraryId);

            var ret = false;

            foreach (DataRow row in table.Rows)
                if (!row.IsNull(table.RequiredColumn) && (bool)(row[table.RequiredColumn]))
                {
                    ret = true;
                    break;
                }

            _libraryRequiredFields[libraryId] = ret;
            return ret;
        }

        /// <summary>
        /// Like hasRequiredFields, but counts only fields that would block a commit. FileLeafRef is
        /// skipped, and so is a required field whose ExtraData has a non-empty Default. A field
        /// whose ExtraData fails to load, or has no ExtraData root, counts as required. Memoized
        /// per library id.
        /// </summary>
        internal bool hasCommitRequiredFields(string libraryId)
        {
            lock (_libraryCommitRequiredFields.SyncRoot)
            {
                if (_libraryCommitRequiredFields.ContainsKey(libraryId))
                {
                    return (bool)_libraryCommitRequiredFields[libraryId];
                }
            }

            var table = getListSchema(libraryId);

            var ret = false;

            foreach (DataRow row in table.Rows)
                if (!row.IsNull(table.RequiredColumn) && (bool)(row[table.RequiredColumn]))
                {
                    if (!row.IsNull(table.StaticNameColumn) && CultureUtils.EqualsIgnoreCase("FileLeafRef", (string)row[table.StaticNameColumn]))
                    {
                        continue; // skip "Name" - it's filled automatically
                    }

                    if (!row.IsNull(table.ExtraDataColumn))
                    {
                        var sExtData = (string)row[table.ExtraDataColumn];

                        var extData = new XmlDocument();
                        extData.XmlResolver = null;
                        try
                        {
                            extData.LoadXml(sExtData);

                            // Example: ExtraData "<ExtraData><Default>x</Default></ExtraData>"
                            // skips the field, while an empty Default element does not.
                            var defaultNode = extData["ExtraData"] ["Default"];
                            if (defaultNode != null && CultureUtils.NotEmpty(defaultNode.InnerText))
                            {
                                // can commit with default - skip this field
                                continue;
                            }
                        }
                        catch
                        {
                            // error encountered while trying to process ExtraData - commit w/o default
                        }
                    }

                    ret = true;
                    break;
                }

            _libraryCommitRequiredFields[libraryId] = ret;
            return ret;
        }

        /// <summary>
        /// Pulls the item id from a display-form link, ignoring case. "ID=" must follow the "?"
        /// directly: ".../DispForm.aspx?ID=42&amp;Source=x" gives "42", and other links give null.
        /// </summary>
        internal static string getListItemId(string link)
        {
            var match = Regex.Match(link, @".*(\/DispForm\.aspx)\?ID=(\d+).*", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[2].Value : null;
        }

        /// <summary>
        /// Returns {list id, list item id}. Both stay null if the call fails or the node has no
        /// attributes, and the item id falls back to parsing the URL when its attribute is absent.
        /// </summary>
        internal string[] getObjectIdsFromUrl(string url)
        {
            var ret = new string[2];
            try
            {
                var node = getConnection(true).Webs.GetObjectIdFromUrl(url);

                if (node.Attributes != null)
                {
                    var valAttr = node.Attributes["ListId"];
                    ret[0] = valAttr != null ? valAttr.Value : null;

                    valAttr = node.Attributes["ListItemId"];
                    ret[1] = valAttr != null ? valAttr.Value : getListItemId(url);  // Webs.GetObjectIdFromUrl on SP 2007 doesn't fill the list item ID
                }
            }
            catch (Exception e)
            {
                Logger.Debug(e, "Webs.GetObjectIdFromUrl failed for {0}", url);
            }
            return ret;
        }

        /// <summary>
        /// Check whether URL points to file: 
        /// </summary>
        public bool isFile(string link)
        {
            // Checks the link first. Only when it is not a file and SPUtils yields a
            // current-version URL is that URL checked instead.
            var isFile = IsFileUrl(link);
            var fixedlink = SPUtils.GetCurrentVersionFileUrl(link);
            if (isFile || null == fixedlink)
                return isFile;
            return IsFileUrl(fixedlink);
        }

        /// <summary>
        /// Any failure, a missing node or missing attributes all count as not a file.
        /// </summary>
        private bool IsFileUrl(string url)
        {
            try
            {
                var node = getConnection(true).Webs.GetObjectIdFromUrl(url);
                if (node == null || node.Attributes == null)
                    return false;
                return SPUtils.IsTrue(SPXmlUtils.GetAttributeValue(node, "File"));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// With open false, returns the lazily created connection as it is. With open true,
        /// attaches the service hooks and opens it: a subsite opens against the root's opened
        /// connection, so the root opens first, and a root opens on its own. SharePoint errors
        /// while opening become content library exceptions.
        /// </summary>
        public virtual SharePointConnection getConnection(bool open)
        {
            if (open && !this.SharePointConnection.IsOpened)
            {
                try
                {
                    AttachHandlersToConnection(this.SharePointConnection);
                    if (!ReferenceEquals(_rootSite, this))
                        this.SharePointConnection.Open(_rootSite.getConnection(true));
                    else
                        this.SharePointConnection.Open();
                }
                catch (SharePointException exc)
                {
                    throw SPUtils.createContentLibraryException(exc);
                }
            }
            return this.SharePointConnection;
        }

        /// <summary> performs the request to the path specified; returns response as JSON/>
        /// </summary>
        /// <param name="path"></param>
        public IDictionary<string, object> postJsonRequest(string path, IDictionary<string, object> payload)
        {
            return postJsonRequest(path, null, payload);
        }

        /// <summary> performs the request to the path specified; returns response as JSON/>
        /// </summary>
        /// <param name="path"></param>
        public IDictionary<string, object> postJsonRequest(string path, IDictionary<string, string> headers, IDictionary<string, object> payload)
        {
            // Serializes the payload dictionary to a JSON string before posting.
            return postJsonRequest(path, headers, ExtJson.toJsonString(payload));
        }

        private IDictionary<string, object> postJsonRequest(string path, IDictionary<string, string> headers, string payload)
        {
            // Requires the opened connection to be a RESTConnection. The path is appended to this
            // web's URL and the response text is parsed as JSON.
            var connection = (RESTConnection)getConnection(true);
            return ExtJson.readJson(connection.postRestRequest(getUrl() + path, headers, true, payload));
        }

        public IDictionary<string, object> getJsonResponse(string path)
        {
            // Default form: no extra headers, with OData enabled.
            return getJsonResponse(path, null, true);
        }

        /// <summary> performs the request to the path specified; returns response as JSON/>
        /// </summary>
        /// <param name="path"></param>
        public IDictionary<string, object> getJsonResponse(string path, IDictionary<string, string> headers, bool useOData)
        {
            var connection = (RESTConnection)getConnection(true);
            return ExtJson.readJson(connection.getRestResponse(getUrl() + path, headers, true, useOData));
        }

        /// <summary>
        /// Installs cookie, redirect-following and idle-connection hooks; getConnection calls this
        /// before each open attempt.
        /// </summary>
        public static void AttachHandlersToConnection(SharePointConnection conn)
        {
            conn.ServiceHooks = new SiteCookiesServiceHooks(conn);
            conn.ServiceHooks = new FollowRedirectServiceHooks(conn);
            conn.ServiceHooks = new IdleConnectionHooks(conn);
        }

        /// <summary>
        /// Rebuilds this site for new proxy settings. The connection and FrontPage helper are
        /// dropped so they are recreated with the new proxy, and ancestors are refreshed first, up
        /// the parent chain. The site's properties and caches are then reloaded, which opens a
        /// fresh connection.
        /// </summary>
        public void refresh(SiteWebProxyData proxySettings)
        {
            _proxy = SPSiteFactory.GetWebProxy(proxySettings);
            _sharePointConnection = null;
            _fpHelper = null;
            ((ContentSite)getParent())?.refresh(proxySettings);
            RefreshCurrentSite();
        }

        internal string SitePrefix => _sitePrefix;

        /// <summary>
        /// Returns the recent-documents virtual library only for its fixed id on the root site, and
        /// only when a recent-locations manager exists; it is created once under the instance lock.
        /// </summary>
        private ContentLibrary getVirtualLibrary(string id)
        {
            if (this == _rootSite
                && "site.RecentDocuemntsLibraryId" == id
                && getRecentLocationsManager() != null)
            {
                lock (this) // we cannot synchronize on accesing
                {
                    return _recentDocumentsLibrary ?? (_recentDocumentsLibrary = new RecentDocumentsLibrary(this));
                }
            }
            return null;
        }

        /// <summary>
        /// Lookup order: negative cache, instance cache, virtual library, then the server. A server
        /// miss is remembered in the negative cache, so the same id returns null without a request
        /// until RefreshCurrentSite clears it.
        /// </summary>
        public ContentLibrary getLibrary(string libraryId)
        {
            if (isLibraryInNegativeCache(libraryId))
            {
                return null;
            }

            var library = GetFromCache(libraryId) ?? getVirtualLibrary(libraryId); ;
            if (library == null)
            {
                library = getLibraryFromServer(libraryId);
                if (library == null)
                    addLibraryToNegativeCache(libraryId);
            }
            return library;
        }

        /// <summary>
        /// Builds a library object from the list schema attributes; a failure to read the schema is
        /// logged at Debug and gives null. The path is derived from DefaultViewUrl and WebFullUrl,
        /// and Flags is parsed as an unsigned 64-bit value that stays 0 when the attribute is
        /// absent.
        /// </summary>
        private ContentLibrary getLibraryFromServer(string libraryId)
        {
            SharePointListSchemaTable schema;
            try
            {
                schema = getListSchema(libraryId);
            }
            catch (Exception e)
            {
                Logger.Debug(e, "Cannot find schema for library {0}", libraryId);
                return null;
            }

            var attrs = schema.ListAttributes;
            var title = attrs["Title"];
            var description = attrs["Description"];
            var id = attrs["ID"];
            var template = attrs["ServerTemplate"];
            var baseType = attrs["BaseType"];
            var flag = attrs["Flags"];
            var listPath = SPSiteLibProducer.ExtractLibraryPath(attrs["DefaultViewUrl"], attrs["WebFullUrl"]);
            var lFlag = 0ul;
            if (flag != null)
                CultureUtils.InvTryParse(flag, out lFlag);
            return SPSiteLibProducer.CreateSpLibrary(id, this, _sitePrefix, title, description, listPath, template, baseType, lFlag);
        }

        /// <summary>
        /// Sets the schema cache duration on the lists service before each fetch, then reads the
        /// schema through an opened connection.
        /// </summary>
        public SharePointListSchemaTable getListSchema(string libraryId)
        {
            SharePointConnection.ListsService.SchemaCacheDuration = ContentSiteConnection.s_ContentCacheDuration;
            return getConnection(true).Lists.GetListSchemaTable(libraryId);
        }

        public void clearListSchema(string libraryId)
        {
            SharePointConnection.ListsService.SchemaCacheDuration = ContentSiteConnection.s_ContentCacheDuration;
            getConnection(true).Lists.ClearListSchemaTable(libraryId);
        }

        public string getUrl()
        {
            return _url;
        }

        /// <summary>
        /// Returns url-escaped site url for methods in the connection layer
        /// should be used only where nececcary
        /// !be careful with this!
        /// </summary>
        /// <returns></returns>
        public string getAccessUrl()
        {
            return SPUtils.EscapeUriString(getUrl());
        }

        /// <summary>
        /// Root when the path is null or empty: the public constructors pass null, and site
        /// collections from search get an empty path.
        /// </summary>
        private bool IsRoot => string.IsNullOrEmpty(_path);

        /// <summary>
        /// Derives the parent from the path and caches it. A path without '/' has the root as
        /// parent, while "a/b/c" asks the root for "a/b" and falls back to the root when that gives
        /// null.
        /// </summary>
        public ContentNode getParent()
        {
            if (IsRoot)
                return null;
            if (_parent == null)
            {
                var lastSlash = _path.LastIndexOf('/');
                if (lastSlash < 0)
                    _parent = _rootSite;
                else
                    _parent = (SPSite)_rootSite.getSite(_path.Substring(0, lastSlash)) ?? _rootSite;
            }
            return _parent;
        }

        /// <summary>
        /// Resolves a sub-site by a path relative to this site. The literal "sites" and paths
        /// already known to return 404 give null, and an empty path gives this site. Otherwise a
        /// new SPSite is probed by loading its name and the current user's info. A 404 is
        /// remembered in the negative cache, a 401 is rethrown as a content library exception, and
        /// any other failure gives null.
        /// </summary>
        public ContentSite getSite(string path)
        {
            if (path == "sites")
                return null;
            if (_subSitesNegativeCache[path] != null)
                return null;
            // The log block stays open until the method returns.
            using var c = new BlockBorderLog("ContentSite.getSite({0}) for {1}", path, getPath());
            path = path?.Trim('/');
            if (string.IsNullOrEmpty(path))
            {
                return this;
            }
            var subSitePath = VirtualPathUtility.AppendTrailingSlash(getUrl()) + path;
            var site = new SPSite(null, subSitePath, _creds, _clientCert, _rootSite, path, _proxy);
            try
            {
                site.getName();                            // check that site is OK
                site.getConnectionInfo().getUserInfo();    // check on permissions
                return site;
            }
            catch (Exception exec)
            {
                Logger.Info("Sub site '{0}' doesn't exist or isn't accessible.", subSitePath);
                if (NetExceptionUtils.getStatusCode(exec) == HttpStatusCode.NotFound)
                    _subSitesNegativeCache[path] = true;
                else if (NetExceptionUtils.getStatusCode(exec) == HttpStatusCode.Unauthorized)
                    throw SPUtils.createContentLibraryException(exec);
                return null;
            }
        }

        public string getVersion()
        {
            if (_version == null)
            {
                if (!ReferenceEquals(_rootSite, this))
                {
                    _version = _rootSite.getVersion();
                    _fullVersion = _rootSite._fullVersion;
                }
                else
                {
                    try
                    {
                        var conn = getConnection(true);
                        _version = conn.Version.ToString();
                        _fullVersion = conn.FullVersion;
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, "GetVersion failed!");
                        _version = "16.0.0.0";
                    }
                }

            }
            return _version;
        }

        /// <summary>
        /// An unparseable version gives 0, which fails each major-version comparison below except
        /// IsBeforeSharePoint2013.
        /// </summary>
        private int GetMajorVersion()
        {
            try { return new Version(getVersion()).Major; }
            catch { return 0; }
        }

        /// <summary>
        /// determines whether this site is either SP2010 or later
        /// </summary>
        public bool IsSharePoint2010OrLater => GetMajorVersion() >= 14;

        /// <summary>
        /// SP2010-related functions are available
        /// </summary>
        public bool SupportsCSOM => IsSharePoint2010OrLater;

        /// <summary>
        /// SP2013-related functions are available
        /// </summary>
        public bool SupportsREST => IsSharePoint2013OrLater;

        /// <summary>
        /// Determines whether the server supports items REST API
        /// </summary>
        public bool SupportsRESTViews => IsSharePoint2016OrLater ||
            (IsSharePoint2013 && (NavigationConfiguration.SupportsRESTForViews as BaseConfigurationElement).isTrue());

        public bool IsSharePoint2007 => GetMajorVersion() == 12;

        public bool IsSharePoint2010 => GetMajorVersion() == 14;

        public bool IsSharePoint2013 => GetMajorVersion() == 15;

        public bool IsSharePoint2013OrLater => GetMajorVersion() >= 15;
        public bool IsSharePoint2016OrLater => GetMajorVersion() >= 16;
		/// <summary>
		/// Office 365 counts as 2019 or later whatever the version; otherwise major version 16 also
		/// needs SharePointVersionsHelper to recognize the full version as 2019.
		/// </summary>
		public bool IsSharePoint2019OrLater => IsOffice365 || (GetMajorVersion() >= 16 && SharePointVersionsHelper.IsSp2019(_fullVersion));

        /// <summary>
        /// Differs from !SupportsREST as SP2010 site collections can support REST queries on lists
        /// </summary>
        public bool IsBeforeSharePoint2013 => GetMajorVersion() < 15;

        /// <summary>
        /// Subsites return the root's answer. The root counts as Office 365 when its URL is
        /// recognized as such, or when any registered cookie handler reports PropIsOffice365 for
        /// it.
        /// </summary>
        public bool IsOffice365
        {
            get
            {
                if (!IsRoot)
                    return _rootSite.IsOffice365; // no point in "subwebs" over O365 but let's be consistent

                // first check the URL (in case the cookies caused "site is readonly")
                if (Office365AuthHelpers.isOffice365Url(_url))
                    return true;

                // this does initialize cookies (in case the site is SAML-based O365 site)
                foreach (var authHandler in ContentSiteConnection.getCookieHandlers())
                {
                    if (authHandler.isTrue(_url, "PropIsOffice365"))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// In O365 and others after March 18, 2019 update, 
        /// Advanced library sharing is on and legacy sharing is off. 
        /// You can check this by looking at the Environment variable : 
        /// MyProvisionedSite.Context.Link.iwConfigurationValues.legacyFolderSharing (=OFF) 
        /// MyProvisionedSite.Context.Link.iwConfigurationValues.advancedLibrarySharing (=ON)
        /// </summary>
        public bool SupportsAdvancedSharing => IsSharePoint2019OrLater;

        public bool? UseFrontpageForRemovingItems { get => _useFrontpageForRemovingItems; set => _useFrontpageForRemovingItems = value; }

        /// <summary>
        /// Downloads the whole file into memory through an opened connection and returns its bytes.
        /// </summary>
        public byte[] downloadURL(string url)
        {
            var buffer = new MemoryStream();
            getConnection(true).DownloadToStream(url, buffer);
            return buffer.ToArray();
        }

        public string getPath()
        {
            return _path;
        }

        /// <summary>
        /// The id is the site URL, so every cache keyed by getId is keyed by URL.
        /// </summary>
        public virtual string getId()
        {
            return getUrl();
        }

        /// <returns> The site tenant URL
        /// </returns>
        public string getTenantSiteUrl()
        {
            // Maps the root site's scheme and host through MySiteHostMapping. When a mapping value
            // has the same scheme and host, the key's scheme and host are returned; otherwise the
            // result is the host with the Office 365 my-site mark removed.
            var site = WebHelpers.getHostPartAndSchema(_rootSite.getUrl());
            foreach (var key in (SocialConfiguration.MySiteHostMapping as BaseConfigurationElement).getValueNames())
            {
                var value = (SocialConfiguration.MySiteHostMapping as BaseConfigurationElement).getProperty(key);
                if (CultureUtils.EqualsIgnoreCase(site, WebHelpers.getHostPartAndSchema(value)))
                    return WebHelpers.getHostPartAndSchema(key);
            }
            return WebHelpers.removeOffice365MySiteMark(site);
        }

        /// <summary>
        /// Memoized. A true setting allows special characters only on Office 365. Otherwise the
        /// setting is a semicolon-separated list matched, case-insensitively and after trimming,
        /// against the tenant URL or its host. An empty setting leaves false.
        /// </summary>
        private bool allowSpecialCharactersInFileFolderNames()
        {
            if (_allowSpecialCharactersInFileFolderNames.HasValue)
                return _allowSpecialCharactersInFileFolderNames.Value;
            _allowSpecialCharactersInFileFolderNames = false;
            var url = getTenantSiteUrl();
            var host = WebHelpers.getHostPartOfUrl(url);
            var sitesConfig = (GlobalSitesConfiguration.AllowSpecialCharactersInFileFolderNames as BaseConfigurationElement).getValue();
            if (com.daltedor.utils.Utils.IsTrue(sitesConfig))
                _allowSpecialCharactersInFileFolderNames =IsOffice365;
            else if (CultureUtils.NotEmpty(sitesConfig))
            {
                var list = sitesConfig.Split(';');
                foreach (var u in list)
                {
                    var trimmedUrl = u.Trim();
                    if (CultureUtils.EqualsIgnoreCase(url, trimmedUrl) || CultureUtils.EqualsIgnoreCase(host, trimmedUrl))
                    {
                        _allowSpecialCharactersInFileFolderNames = true;
                        break;
                    }
                }
            }
            return _allowSpecialCharactersInFileFolderNames.Value;
        }
        /// <param name="propName"> property name on which to invoke.
        /// </param>
        /// <returns>A string object ( or null ) that represents the changed property.
        /// </returns>
        public virtual string getString(string propName)
        {
            // Answers capability and property queries by name; names not listed fall through to
            // the factory properties. Most answers are computed again from the version or the
            // Office 365 check on each call.
            switch (propName)
            {
                case "site.SupportsWebdav":
                    // WebDAV is reported only for Windows authentication.
                    return (getConnection(true).SharePointAuthenticationMode == SharePointAuthenticationMode.UseWindows).ToString();

                case "site.SupportsUNCEditing":
                case "site.SupportsMoveFoldersWithinSite":
                case "site.MayAbortLargeFileUploads":
                    return true.ToString();

                case "site.SupportsExtendedSocialServer":
                    return (!IsSharePoint2007).ToString();

                case "site.ServerTypeName":
                    return "SharePoint";

                case "site.ServerTypeDisplayName":
                    return Properties.DisplayStrings.FactoryDisplayName;
                case "site.IsHyperlinkPropertyLengthLimited":
                    return (!IsSharePoint2007).ToString();

                case "site.SupportsFollowingPeople":
                case "site.SupportsFollowedSites":
                case "site.SupportsMySiteSharing":
                case "site.SupportsDocumentPreview":
                case "site.SupportsSkyDrive":
                    return IsSharePoint2013OrLater.ToString();
                case "site.UseIdForDocumentPreview":
                    return IsSharePoint2016OrLater.ToString();
                case "site.SupportsTeamSiteSharing":
                    return ((SocialConfiguration.AllowShareInTeamSites as BaseConfigurationElement).isTrue() && IsSharePoint2016OrLater).ToString();

                case "site.RequestWebUUID":
                    // Loads site properties while the web id is still unknown.
                    if (string.IsNullOrEmpty(_webId))
                        InitSiteProperties(false);
                    return _webId;
                case "site.SupportsFolderSharing":
                case "site.SupportsOffice365Groups":
                case "site.SupportsComplianceLabels":
                case "site.PropIsOffice365":
                case "PropIsOffice365":
                    return IsOffice365.ToString();

                case "site.DefaultSearchLibraryId":
                    // A configured value wins; otherwise the Office 365 flag is returned.
                    return ((IPropertiesBase)_factoryProperties).getString(propName) ?? IsOffice365.ToString();

                case "site.IsPathBasedSiteCollection":
                    return (WebHelpers.IsPathBasedSiteCollectionUrl(getUrl(), GetPathCollectionWildCards())).ToString();

                case "site.RootSiteCollectionUrl":
                    return WebHelpers.GetRootSiteCollectionUrl(getUrl(), GetPathCollectionWildCards());
                case "site.ServerRelativeUrl":
                    // Gives "/sites/team" for prefix "sites/team", and the prefix itself when it
                    // is null or empty.
                    var serverRelativeUrl = CultureUtils.NotEmpty(SitePrefix) ? "/" + SitePrefix : SitePrefix;
                    return serverRelativeUrl;
                case "config.site.VerifyRecipientsAccess":
                    // Forced to False on Office 365.
                    return IsOffice365 ? false.ToString() : ((IPropertiesBase)_factoryProperties).getString(propName);
                case "site.AllowSpecialCharactersInFileFolderNames":
                    return allowSpecialCharactersInFileFolderNames().ToString();
                case "site.MySiteDefaultLibraryId":
                    if (!IsSharePoint2013OrLater)
                        return null;
                    // Memoizes the list id of this site's Documents library; a failed lookup
                    // leaves null, which is tried again on the next call.
                    if (_mySiteDocumentsId == null)
                        _mySiteDocumentsId = getObjectIdsFromUrl(getUrl() + "/Documents")[0];
                    return _mySiteDocumentsId;
                case "site.SupportsOfflineSync":
                    // On 2013 and later, sync is shown when the setting is empty or true; on 2010
                    // only when it is true; on older versions never.
                    var showSync = getString("config.site.ShowLibrarySync");
                    if (IsSharePoint2013OrLater)
                        return (string.IsNullOrEmpty(showSync) || SPUtils.IsTrue(showSync)).ToString();
                    if (IsSharePoint2010)
                        return SPUtils.IsTrue(showSync).ToString();
                    return bool.FalseString;
                case "site.IsDisconnected":
                    // Forces a property reload; a failure reports the site as disconnected.
                    return (!testConnection()).ToString();

                case "site.SupportsGettingSiteCollections":
                    return (IsSharePoint2013OrLater).ToString();
                case "site.FullVersion":
                    getVersion(); // initialize the version first
                    // The first getVersion call fills _fullVersion. When it stays null, as after a
                    // failed version read, the plain version string is returned.
                    return (_fullVersion == null) ? getVersion() : _fullVersion.ToString();
                case "site.Language":
                    return GetLang();
                default:
                    return ((IPropertiesBase)_factoryProperties).getString(propName);
            }
        }

        /// <summary>
        /// Checks whether the site available
        /// </summary>
        private bool testConnection()
        {
            // A success also refreshes the cached name, language, description and web id.
            try
            {
                InitSiteProperties(true); // if the call fails, the site properties simply cannot be inited - it means the site is unavailable
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only the root holds the groups manager. It is null unless group support is reported,
        /// which follows IsOffice365.
        /// </summary>
        private IOffice365GroupsManager getOffice365GroupsManager()
        {
            if (!IsRoot)
                return _rootSite.getOffice365GroupsManager();
            return isTrue("site.SupportsOffice365Groups") ? _office365GroupsManager ?? (_office365GroupsManager = new Office365GroupsManager(this)) : null;
        }

        /// <summary>
        /// Unlike the groups manager, each site keeps its own instance; it is null without Office
        /// 365 group support.
        /// </summary>
        public IRecentLocationsManager getRecentLocationsManager()
        {
            return isTrue("site.SupportsOffice365Groups") ? _recentLocationsManager ?? (_recentLocationsManager = new RecentLocationsManager(this)) : null;
        }

        private string[] GetPathCollectionWildCards()
        {
            InitPathCollectionWildCards();
            return _pathCollectionWildCards;
        }

        private Office365GroupsManager _office365GroupsManager;
        private RecentLocationsManager _recentLocationsManager;

        /// <summary>
        /// Falls back to the single wildcard "sites" when the setting is empty; read once per
        /// instance.
        /// </summary>
        private void InitPathCollectionWildCards()
        {
            if (_pathCollectionWildCards == null)
            {
                var setting = (SPSiteConfiguration.PathCollectionsWildcardInclusion as BaseConfigurationElement).getValue();
                _pathCollectionWildCards = CultureUtils.NotEmpty(setting) ? setting.Split(';') : new[] { "sites" };
            }
        }

        /// <summary>
        /// Goes through getString, so both the computed switch cases and the factory properties can
        /// answer.
        /// </summary>
        public bool isTrue(string propertyName)
        {
            return SPUtils.IsTrue(getString(propertyName));
        }

        /// <summary>
        /// Sends a HEAD request through the REST connection's retry wrapper and returns the status
        /// code and Location header. The connection must be a RESTConnection.
        /// </summary>
        public HeadResponse sendHeadRequest(string url)
        {
            var conn = getConnection(true);
            return ((RESTConnection)conn).RetryWebCall(() =>
            {
                // create a request
                var request = ((RESTConnection)conn).CreateWebRequest(url);

                // set the Method property of the request to HEAD.
                request.Method = WebRequestMethods.Http.Head;

                // get the response.
                var response = (HttpWebResponse)request.GetResponse();

                return new HeadResponse((int)response.StatusCode, response.GetResponseHeader("Location"));
            });
        }

        /// <summary>
        /// Only the root creates the query manager: SOAP before 2013, REST from 2013 on. If none is
        /// created or initOnline fails, search is disabled for this root and null is returned from
        /// then on; a created manager is reused.
        /// </summary>
        public QueryManager getQueryManager()
        {
            if (this != _rootSite && _rootSite != null)
                return _rootSite.getQueryManager();
            if (_searchIsDisabled)
                return null;

            if (_queryManager != null)
                return _queryManager;

            if (IsBeforeSharePoint2013)
                _queryManager = new SPQueryManagerSoap(this);
            else if (IsSharePoint2013OrLater)
                _queryManager = new SPQueryManagerRest(this);
            else
                Logger.Error($"Query manager could not be set on {getConnection(false)} - version : {GetMajorVersion()}");
            // prevent further use of search if search is disabled on server side
            // for every site, not only root - not all sites have search,
            // so we should wait for first site to enable search for all
            if (_queryManager == null || !(_queryManager as SPQueryManager).initOnline())
            {
                Logger.Error("Search is not online - disabling the search");
                _searchIsDisabled = true;
                return null;
            }
            return _queryManager;
        }

        public MetadataItem getMetadata()
        {
            // not implemented
            return null;
        }

        /// <summary>
        /// Reloads site properties, empties both library caches and reseeds the negative cache. It
        /// removes, for every user, the security-trimming entries whose key starts with this site's
        /// bare URL, which also covers sub-sites below it. Keys are gathered first because a
        /// Dictionary cannot be changed while it is enumerated.
        /// </summary>
        private void RefreshCurrentSite()
        {
            InitSiteProperties(true);
            _librariesCache.Clear();
            _librariesNegativeCache.Clear();
            _librariesNegativeCache["Docs"] = _librariesNegativeCache["AppPrincipals"] = true;
            lock (s_cacheSecVisibleSites)
            {
                var urlsToRemove = new ArrayList(20);
                var bareUrl = WebHelpers.normalizeUrl(getUrl(), false, true, false);
                foreach (var compositeKey in s_cacheSecVisibleSites.Keys)
                {
                    var url = compositeKey;
                    if (url != null && url.StartsWith(bareUrl))
                    {
                        urlsToRemove.Add(url);
                    }
                }
                foreach (var urlO in urlsToRemove)
                {
                    var url = (string)urlO;
                    s_cacheSecVisibleSites.Remove(url);
                }
            }
        }

        /// <summary>
        /// Sets the entry to null rather than removing it: GetFromCache then gives null and
        /// getLibrary reloads from the server. The negative cache is left as it is.
        /// </summary>
        public void RemoveFromCache(string libraryId)
        {
            //server config can be changed - so the library should be refreshed (H-205)
            _librariesCache[libraryId] = null;
        }

        public string getContentType()
        {
            return null;
        }

        public ContentLibrary getLibrary()
        {
            return null;
        }

        public ContentSite getRootSite()
        {
            return _rootSite;
        }

        public ContentSite getSite()
        {
            return this;
        }

        /// <summary>
        /// Asks only for calendar libraries; each returned element must be a CalendarLibrary, or
        /// the array conversion throws.
        /// </summary>
        public CalendarLibrary[] getCalendarLibraries()
        {
            var prod = new SPSiteLibProducer(this);
            ArrayList libs = prod.GetLibraries(true, false);
            return (CalendarLibrary[])libs.ToArray(typeof(CalendarLibrary));
        }

        /// <summary>
        /// The root creates the profile manager on first use, choosing the 2013-and-later
        /// implementation by version; subsites return the root's.
        /// </summary>
        public UserProfileManager getUserProfileManager()
        {
            if (ReferenceEquals(_rootSite, this))
            {
                return _profileManager ?? (_profileManager = IsSharePoint2013OrLater ? new SPUserProfileManagerOver2010(this) : new SPUserProfileManager(this));
            }
            return _rootSite.getUserProfileManager();
        }

        /// <summary>
        /// Cached per site; the cast requires the profile manager to be an SPUserProfileManager.
        /// </summary>
        public IMicroBloggerManager getMicroBloggerManager()
        {
            if (_microBloggerManager == null)
            {
                _microBloggerManager = new SPMicroBloggerManager((SPUserProfileManager)getUserProfileManager());
            }
            return _microBloggerManager;
        }

        /// <summary>
        /// Root only. It stays null while followed sites are unsupported, and support is checked
        /// again on each call until a manager exists.
        /// </summary>
        public IFollowManager getFollowManager()
        {
            if (!IsRoot)
                return getRootSite().getFollowManager();

            if (_followManager == null && isTrue("site.SupportsFollowedSites"))
                _followManager = new SPFollowManager(this);
            return _followManager;
        }

        /// <summary>
        /// Maps a manager name to its accessor; unknown names give null.
        /// </summary>
        public object getManager(string managerName)
        {
            switch (managerName)
            {
                case "IFileShareManager":
                    return getFileShareManager();
                case "IPrincipalManager":
                    return GetPrincipalManager();
                case "QueryManager":
                    return getQueryManager();
                case "IVerifyAccessManager":
                    return getVerifyAccessManager();
                case "IOffice365GroupsManager":
                    return getOffice365GroupsManager();
                case "IRecentLocationsManager":
                    return getRecentLocationsManager();
                case "EWSManafger":
                    return getEWSManeger();
                case "IContentTypeManager":
                    return getContentTypeManager();
            }
            return null;
        }

        /// <summary>
        /// The root holds a single EWSManager, which subsites return.
        /// </summary>
        private IEWSManager getEWSManeger()
        {
            if (IsRoot)
                return _ewsManager ?? (_ewsManager = new EWSManager());
            else
                return _rootSite.getEWSManeger();
        }
        /// <summary> Gets the Person manager for this site.
        /// </summary>
        public IPrincipalManager GetPrincipalManager()
        {
            // Subsites store the root's manager in their own field after the first call.
            return _principalManager ?? (_principalManager = (ReferenceEquals(this, _rootSite)
                ? new SPPrincipalManager(this)
                : _rootSite.GetPrincipalManager()));
        }

        /// <summary>
        /// The root reads config.site.VerifyRecipientsAccess once and keeps the result, null
        /// included. Office 365 reports that setting as false, so no verifier is built there.
        /// </summary>
        private IVerifyAccessManager getVerifyAccessManager()
        {
            if (IsRoot)
            {
                if (!_isVerifyAccessManagerInitialized)
                {
                    if (isTrue("config.site.VerifyRecipientsAccess"))
                        _verifyAccessManager = SPVerifyAccessManager.create(SharePointConnection);

                    _isVerifyAccessManagerInitialized = true;
                }
                return _verifyAccessManager;
            }
            return _rootSite.getVerifyAccessManager();

        }

        /// <summary>
        /// Per site. A manager is built only when my-site sharing is supported, REST-based from
        /// 2016 on, and support is checked again on each call while none exists.
        /// </summary>
        private IFileShareManager getFileShareManager()
        {
            if (_sharingManager != null)
            {
                return _sharingManager;
            }

            if (isTrue("site.SupportsMySiteSharing"))
                _sharingManager = IsSharePoint2016OrLater ? new SPSharingRestManager(this) : new SPSharingManager(this);
            return _sharingManager;
        }

        public ICommunityManager getCommunityManager()
        {
            return null;
        }

        public IMetricsManager getMetricsManager()
        {
            return null;
        }

        /// <summary>
        /// Per site, created on first use.
        /// </summary>
        private IContentTypeManager getContentTypeManager()
        {
            if (_contentTypeManager == null)
            {
                _contentTypeManager = new SPContentTypeManager(this);
            }
            return _contentTypeManager;
        }

        /// <summary>
        /// Known subsites use their parent's table. Otherwise users are cached by userIndex in this
        /// site's synchronized table, and a new SPUserInfo is stored on the first request for an
        /// index.
        /// </summary>
        internal UserInfo getUserInfo(UserInfoData info)
        {
            if (_isKnownSubSite)
                return _parent.getUserInfo(info);
            var userInfo = (UserInfo)_userInfos[info.userIndex];
            if (userInfo == null)
            {
                var newUserInfo = new SPUserInfo(this, info);
                userInfo = newUserInfo;
                _userInfos[info.userIndex] = newUserInfo;
            }
            return userInfo;
        }

        public override string ToString()
        {
            return getUrl();
        }

        /// <summary>
        /// Creates a new feed manager over an opened connection on each call.
        /// </summary>
        public IFeedManager getFeedManager()
        {
            return new FeedManager(null, getConnection(true));
        }

        public ILikesManager getLikesManager()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Keeps published SharePoint site links whose IsMember flag is false and builds config
        /// data from each link's URL and title.
        /// </summary>
        public ISiteConfigData[] getProvisinedSitesConfig()
        {
            var configList = new List<ISiteConfigData>();
            foreach (ServerLink serverLink in getConnection(true).PublishedLinks.GetLinks())
            {
                if (serverLink.LinkType != SPSiteConfigData.SharePointSite || serverLink.IsMember || !serverLink.IsPublished)
                    continue;
                var siteConfig = new SPSiteConfigData(serverLink.Url, serverLink.Title);
                configList.Add(siteConfig);
            }
            return configList.ToArray();
        }

        public IDictionary<string, object> sendJsonPost(UriQueryBuilder endpoint, IDictionary<string, string> headers, IDictionary<string, object> body)
        {
            return sendJsonPost(endpoint.ToString(), headers, body);
        }

        /// <summary>
        /// Both JSON senders go through handleJsonRequest for the same unwrapping and error
        /// mapping.
        /// </summary>
        public IDictionary<string, object> sendJsonPost(string endpoint, IDictionary<string, string> headers, IDictionary<string, object> body)
        {
            return handleJsonRequest(endpoint, () => this.postJsonRequest(endpoint, headers, body));
        }

        public IDictionary<string, object> sendJsonGet(UriQueryBuilder endpoint)
        {
            return sendJsonGet(endpoint, null, true);
        }

        public IDictionary<string, object> sendJsonGet(UriQueryBuilder endpoint, IDictionary<string, string> headers, bool useOData)
        {
            return sendJsonGet(endpoint.ToString(), headers, useOData);
        }

        public IDictionary<string, object> sendJsonGet(string endpoint, IDictionary<string, string> headers, bool useOData)
        {
            return handleJsonRequest(endpoint, () => this.getJsonResponse(endpoint, headers, useOData));
        }

        /// <summary>
        /// Unwraps the OData "d" envelope when present and turns an ErrorMessage field into a
        /// ContentLibraryException. A web error with status 400 becomes a ContentLibraryException
        /// with an empty message. For other web errors, a JSON body with error.message.value
        /// becomes a SharePointException whose code is the integer before the first comma of
        /// error.code: "-1, Some.Exception" gives -1, and an unparseable code gives 0. Without such
        /// a body, the original exception is rethrown.
        /// </summary>
        private IDictionary<string, object> handleJsonRequest(string endpoint, Functor<IDictionary<string, object>> doRequest)
        {
            IDictionary<string, object> result;
            try
            {
                result = doRequest();
                result = ExtJson.getJsonObj(result, "d") ?? result;
                var err = result != null ? ExtJson.getString(result, "ErrorMessage") : null;
                if (err != null)
                {
                    Logger.Error("Calling endpoint '{0}' failed with '{1}'. Details: {2}", endpoint, err, ExtJson.toJsonString(result));
                    throw new ContentLibraryException(err);
                }
            }
            catch (WebException exc)
            {
                var details = exc.Response is HttpWebResponse ? WebHelpers.GetResponseText(exc.Response as HttpWebResponse) : null;

                Logger.Error("Calling endpoint '{0}' failed with '{1}. Details: {2}'.", endpoint, exc.Message, details ?? "No details");
                if (NetExceptionUtils.getStatusCode(exc) == HttpStatusCode.BadRequest)
                    throw new ContentLibraryException(string.Empty);
                // Exec result may be altered by auth handler, so initial request returns 200, server JS generates POST-redirect with error details

                IDictionary<string, object> errorObj = CultureUtils.NotEmpty(details) ? ExtJson.readJson(details) : null;
                var err = ExtJson.getString(errorObj, "error.message.value");
                if (err != null)
                {
                    // SPException is a good way to recognize and handle SharePoint errors
                    var code = ExtJson.getString(errorObj, "error.code");
                    var errCodeI = 0;
                    CultureUtils.InvTryParse((code ?? "").Split(',')[0], out errCodeI);
                    throw new SharePointException(err, exc, errCodeI);
                }
                throw;
            }

            return result;
        }
        /// <summary>
        /// Cached statically per site URL after the first success, and an empty result is cached as
        /// an empty array. Failures are logged and return null without caching, so the next call
        /// queries again.
        /// </summary>
        public ILabel[] GetComplianceLabels()
        {
            if (_complianceTagCache.ContainsKey(getId()))
                return _complianceTagCache[getId()] as ILabel[];

            try
            {
                var query = new UriQueryBuilder("/_api/SP.CompliancePolicy.SPPolicyStoreProxy.GetAvailableTagsForSite(siteUrl=@a)")
                                                .addQueryParam("@a", getUrl(), true);
                var data = ExtJson.getArray(sendJsonGet(query), "GetAvailableTagsForSite.results") as object[] ?? new object[0];
                var retVal = Array.ConvertAll<object, RetentionLabel>(data, tag => new RetentionLabel((IDictionary<string, object>)tag));
                _complianceTagCache[getId()] = retVal;
                return retVal;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Get retention labels failed.");
            }
            return null;
        }

        /// <summary>
        /// Read-only snapshot of a web's language, title, id and description from Webs.GetWeb. It
        /// registers itself as soon as it is built in a static per-URL cache whose URL keys are
        /// compared case-insensitively.
        /// </summary>
        private class SiteWebData
        {
            public readonly string Lang;
            public readonly string Name;
            public readonly string WebId;
            public readonly string Description;

            private static readonly IDictionary<string, SiteWebData> _cache = new Dictionary<string, SiteWebData>(StringComparer.OrdinalIgnoreCase);
            private static readonly object _lock = new object();

            public SiteWebData(string webUrl, XmlNode webNode)
            {
                var language = webNode.Attributes["Language"].Value;
                Name = webNode.Attributes["Title"].Value ?? string.Empty;
                Description = webNode.Attributes["Description"].Value;
                try
                {
                    // Language is a numeric LCID converted to a culture name; a value that does
                    // not convert leaves the language empty.
                    Lang = System.Globalization.CultureInfo.GetCultureInfo(Convert.ToInt32(language)).Name;
                }
                catch (Exception)
                {
                    Lang = string.Empty;
                    Logger.Error("Failed to get language for site {0}", webUrl);
                }
                var idAttr = webNode.Attributes["Id"];
                // A missing Id attribute gives "-1", while a present attribute with a null value
                // gives an empty string.
                WebId = idAttr != null ? idAttr.Value ?? string.Empty : "-1";
                lock (_lock)
                {
                    _cache[webUrl] = this;
                }
            }

            /// <summary>
            /// Returns null on a miss; InitSiteProperties then fetches the web, and the constructor
            /// fills the cache.
            /// </summary>
            public static SiteWebData getData(string webUrl)
            {
                lock (_lock)
                {
                    return _cache.TryGetValue(webUrl, out var data) ? data : null;
                }
            }
        }
    }

}
