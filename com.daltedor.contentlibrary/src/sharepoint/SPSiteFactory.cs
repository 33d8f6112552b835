/*
 * Creates SharePoint content sites and resolves a document or library URL to the deepest object it
 * can reach: a site, then a library, then an item. createContentNode calls createContentSite,
 * which gets the URL parts from a static URL cache or from the server. It then calls
 * createContentLibrary, which gets the library from a static library cache or by listing the
 * site's libraries, and finally looks up the item by an ID query parameter or by path. Both caches
 * are shared by all factory instances, guarded by locking the dictionary itself, and expire
 * entries after 12 hours; Refresh clears both. Credentials and web proxies are also built here
 * from site settings.
 */
using System;
using System.Collections.Generic;
using System.Net;
using com.daltedor.configurations;
using com.daltedor.sharepoint.services;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal class SPSiteFactory : ContentSiteFactory
    {
        /// <summary>
        /// The capability flags are stored as the string form of true, and the connection's shared
        /// properties are then added as a further property source.
        /// </summary>
        public SPSiteFactory()
        {
            setProperty("config.site.OpenInWebSupported", bool.TrueString);
            setProperty("config.site.CalendarLibrariesSupported", bool.TrueString);
            setProperty("config.site.SupportsDynamicMetadataFields", bool.TrueString);
            setProperty("config.site.SupportsMySite", bool.TrueString);
            setProperty("config.site.SupportsSyncMyLinks", bool.TrueString);
            setProperty("config.site.LinksSharingSupported", bool.TrueString);
            addPropertySource(ContentSiteConnection.getProperties());
        }

        /// <summary>
        /// Pairs parsed URL parts with the local time they were cached. IsExpired turns true once
        /// more than 12 hours have passed, so an entry cached at hour 0 is expired from just after
        /// hour 12.
        /// </summary>
        public class SPUrlCacheItem
        {
            public SPUrlParts parts;

            private DateTime dtCached;

            public SPUrlCacheItem(SPUrlParts partsP)
            {
                parts = partsP;
                dtCached = DateTime.Now;
            }

            public bool IsExpired
            {
                get
                {
                    return (dtCached.AddHours(12) < DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Same 12-hour expiry as SPUrlCacheItem, but it holds a resolved library. It is keyed by
        /// the library URL in s_LibCache.
        /// </summary>
        public class SPDocLibCacheItem
        {
            public ContentLibrary lib;

            private DateTime dtCached;

            public SPDocLibCacheItem(ContentLibrary libP)
            {
                lib = libP;
                dtCached = DateTime.Now;
            }

            public bool IsExpired
            {
                get
                {
                    return (dtCached.AddHours(12) < DateTime.Now);
                }
            }
        }

        private const int _cacheDuration = 12; // hours

        /// <summary>
        /// Keyed by the escaped document or library URL exactly as passed in, so two spellings of
        /// the same address are cached separately. 50 is only the initial capacity, not a limit.
        /// </summary>
        private static Dictionary<string, SPUrlCacheItem> s_UrlCache = new Dictionary<string, SPUrlCacheItem>(50);
        /// <summary>
        /// Keyed by each library's getUrl(). Lookups scan the values by site and path or id, and
        /// removals use the same getUrl() key.
        /// </summary>
        private static Dictionary<string, SPDocLibCacheItem> s_LibCache = new Dictionary<string, SPDocLibCacheItem>(100);

        /// <summary>
        /// The item is built outside the lock, so its timestamp is taken before the lock is
        /// entered.
        /// </summary>
        private static void InsertUrlCache(string escapedDocOrLibUrl, SPUrlParts parts)
        {
            SPUrlCacheItem variant = new SPUrlCacheItem(parts);

            lock (s_UrlCache)
            {
                // An existing entry is never overwritten, even when its parts differ; the first
                // insert wins and keeps its original timestamp. Stale entries leave the cache only
                // through GetUrlFromCache or Refresh.
                if (!s_UrlCache.ContainsKey(escapedDocOrLibUrl))
                {
                    s_UrlCache.Add(escapedDocOrLibUrl, variant);
                }
            }
        }

        /// <summary>
        /// Returns null on a miss, on a forced refresh, or when the entry has expired. In the last
        /// two cases the entry is removed, which lets the next InsertUrlCache store fresh parts.
        /// </summary>
        private static SPUrlParts GetUrlFromCache(string escapedDocOrLibUrl, bool bForceRefresh)
        {
            SPUrlParts res = null;
            SPUrlCacheItem variant;
            lock (s_UrlCache)
            {
                if (s_UrlCache.TryGetValue(escapedDocOrLibUrl, out variant))
                {
                    if (bForceRefresh || variant.IsExpired)
                    {
                        s_UrlCache.Remove(escapedDocOrLibUrl);
                    }
                    else
                    {
                        res = variant.parts;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Does a linear scan under the lock and takes the first entry whose site access URL
        /// matches and whose path or id equals documentLibrary. A stale or force-refreshed match is
        /// removed and null is returned.
        /// </summary>
        private static ContentLibrary GetLibraryFromCache(ContentSite ctSite, string documentLibrary, bool bForceRefresh)
        {
            ContentLibrary lib = null;
            SPDocLibCacheItem variant = null;
            lock (s_LibCache)
            {
                foreach (SPDocLibCacheItem entryVar in s_LibCache.Values)
                {
                    if (entryVar.lib.getSite().getAccessUrl() == ctSite.getAccessUrl() &&
                        (entryVar.lib.getPath() == documentLibrary ||
                         entryVar.lib.getId() == documentLibrary))
                    {
                        variant = entryVar;
                        break;
                    }
                }
                if (variant != null)
                {
                    if (bForceRefresh || variant.IsExpired)
                    {
                        s_LibCache.Remove(variant.lib.getUrl());
                    }
                    else
                    {
                        lib = variant.lib;
                    }
                }
            }
            return lib;
        }

        public override string getDisplayName()
        {
            // Which display string is used depends only on the Teams support setting in the Office
            // 365 configuration.
            return (Office365Configuration.SupportMicrosoftTeams.isTrue()) ? Properties.DisplayStrings.FactoryDisplayName : Properties.DisplayStrings.FactoryEntDisplayName;
        }

        public override string getServerType()
        {
            return "SharePoint";
        }

        public override void Refresh()
        {
            lock (s_LibCache)
            {
                s_LibCache.Clear();
            }
            lock (s_UrlCache)
            {
                s_UrlCache.Clear();
            }
        }

        public override object createSocialSite(string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, IProperties siteProperties)
        {
            return createSite(siteUrl, creds, proxy, siteProperties);
        }

        public override ContentSite createSite(string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, IProperties siteProperties)
        {
            return createSite(null, siteUrl, creds, proxy, siteProperties);
        }

        /// <summary>
        /// conn is null when this is reached through the public overloads; SPSite is then given
        /// only the URL, credentials, client certificate and proxy.
        /// </summary>
        internal ContentSite createSite(SharePointConnection conn, string siteUrl, SiteCredentials creds, SiteWebProxyData proxy, IProperties siteProperties)
        {
            SPSite site = new SPSite(conn, siteUrl, GetCredentials(creds), SiteCredentialsHelper.getClientCertificate(creds, siteUrl),
                    GetWebProxy(proxy), siteProperties);
            // trigger connection validation
            site.getConnectionInfo().getUserInfo();
            return site;
        }

        /// <summary>
        /// retMsg must hold at least one element, because GetSiteFromUrl writes its message into
        /// retMsg[0]. The URL is first resolved to its site URL, and a separate connection to that
        /// site is then opened only to check the server version.
        /// </summary>
        public override ContentSite createSiteFromUrl(string url, SiteCredentials creds, SiteWebProxyData proxy, string[] retMsg, IProperties siteProperties)
        {
            try
            {
                url = SharePointConnection.GetSiteFromUrl(
                            url, GetCredentials(creds), SiteCredentialsHelper.getClientCertificate(creds, url), GetWebProxy(proxy),
                            new OnCreateConnection(SPSite.AttachHandlersToConnection), out retMsg[0], true);
            }
            catch (SharePointException spe)
            {
                // Errors from site resolution are converted into ContentLibraryException by
                // SPUtils.
                throw SPUtils.createContentLibraryException(spe);
            }
            SharePointConnection conn = new SharePointConnection(url,
                                                                 GetCredentials(creds), SiteCredentialsHelper.getClientCertificate(creds, url), GetWebProxy(proxy),
                                                                 new OnCreateConnection(SPSite.AttachHandlersToConnection));
            // A missing version skips the check. Major 6 or lower is rejected: 6.0 fails, while
            // 12.0 passes.
            if (conn.Version != null && conn.Version.Major <= 6)
            {
                // Falls back to "ContentClient" when the context has no product name.
                string productName = ContentSiteConnection.getContext().getProductName() ?? "ContentClient";
                throw ContentLibraryError.VersionNotSupported.create(
                    string.Format(com.daltedor.contentlibrary.Properties.ErrorMessages.VersionNotSupported,
                                 productName));
            }

            // The site is built from the resolved URL through the public createSite, which opens
            // its own connection instead of reusing conn.
            return createSite(url, creds, proxy, siteProperties);
        }


        /// <summary>
        /// Gets URL parts from the cache or the server, then obtains a site for parts.site,
        /// preferring a subsite of options.relatedSite. The parts are cached only when a site is
        /// obtained. On any failure, ContentLibraryException passes through unchanged and every
        /// other exception is wrapped.
        /// </summary>
        internal ContentSite createContentSite(string escapedDocOrLibUrl, SiteCredentials creds, SiteWebProxyData webProxy, CreateUrlOptions options, IProperties siteProperties, out SPUrlParts parts)
        {
            ContentSite contentSite = null;
            try
            {
                parts = null;
                // The URL cache is bypassed only when refreshOptions is UrlParts.
                parts = GetUrlFromCache(escapedDocOrLibUrl, (options.refreshOptions == eRefreshCacheOptions.UrlParts));
                if (parts == null)
                {
                    string errorDescription;
                    try
                    {
                        // A related SPSite lends its own connection; otherwise a temporary
                        // connection is built from the given credentials and proxy.
                        if (options.relatedSite is SPSite)
                            parts = ((SPSite)options.relatedSite).getConnection(true).GetSPUrlParts2(escapedDocOrLibUrl, true);
                        else
                            parts = SharePointConnection.GetSPUrlParts2(escapedDocOrLibUrl, GetCredentials(creds),
                                SiteCredentialsHelper.getClientCertificate(creds, escapedDocOrLibUrl), GetWebProxy(webProxy),
                                new OnCreateConnection(SPSite.AttachHandlersToConnection), true);
                    }
                    catch (SharePointException spe)
                    {
                        // Only error code 5 falls back to the older GetSPUrlParts call. Any other
                        // SharePointException is rethrown and then wrapped by the outer handler.
                        if (spe.ErrorCode == 5)
                        {
                            parts = SharePointConnection.GetSPUrlParts(escapedDocOrLibUrl,
                                GetCredentials(creds), SiteCredentialsHelper.getClientCertificate(creds, escapedDocOrLibUrl),
                                GetWebProxy(webProxy), new OnCreateConnection(SPSite.AttachHandlersToConnection),
                                out errorDescription, true);
                        }
                        else
                            throw;
                    }
                }

                if (parts != null && parts.site != null)
                {
                    // When parts.site lies under the related site, the relative tail is passed to
                    // getSite. For example, a related URL "X/" and a site "X/b" give TrimEnd
                    // length of "X", so the tail is "/b".
                    if (options.relatedSite != null && WebHelpers.urlStartsWith(parts.site, options.relatedSite.getUrl()))
                        contentSite = options.relatedSite.getSite(parts.site.Substring(options.relatedSite.getUrl().TrimEnd('/').Length));

                    // When there is no related site, the site is outside it, or getSite returns
                    // null, a new site is created through the full createSite path.
                    if (contentSite == null)
                        contentSite = createSite(parts.site, creds, webProxy, siteProperties);
                    if (contentSite != null)
                    {
                        InsertUrlCache(escapedDocOrLibUrl, parts);
                    }
                }
            }
            catch (ContentLibraryException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
            return contentSite;
        }

        /// <summary>
        /// Returns the cached library when possible. Otherwise it lists all visible libraries and
        /// caches each one in turn until one matches, so libraries after the match are not cached
        /// on this call. It returns null when none match.
        /// </summary>
        private ContentLibrary createContentLibrary(string spUrl, ContentSite ctSite, SPUrlParts parts, eRefreshCacheOptions refreshOptions)
        {
            try
            {
                // The library cache is bypassed only when refreshOptions is Library.
                ContentLibrary lib = GetLibraryFromCache(ctSite, parts.documentLibrary, (refreshOptions == eRefreshCacheOptions.Library));
                if (lib != null)
                    return lib;

                ContentLibrary[] libs = ctSite.getLibraries(new QueryArguments(null, null, "AllVisibleLibraries"));
                foreach (ContentLibrary library in libs)
                {
                    lock (s_LibCache)
                    {
                        // Existing entries are kept rather than refreshed, matching
                        // InsertUrlCache's first-insert-wins rule.
                        if (!s_LibCache.ContainsKey(library.getUrl()))
                            s_LibCache[library.getUrl()] = new SPDocLibCacheItem(library);
                    }
                    // A library matches either by URL prefix (escaped or not) or by an id equal to the parsed
                    // documentLibrary part.
                    if (WebHelpers.urlStartsWith(spUrl, library.getUrl(), true) || (library.getId() == parts.documentLibrary))
                        return library;
                }

                return null;
            }
            catch (ContentLibraryException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
        }

        /// <summary>
        /// Goes from site to library to item, keeping the deepest object found.
        /// bRetryWithParentFolder accepts the parent folder or library when the item is missing,
        /// and bFallback steps back to the library or site. It throws ItemNotFound if nothing is
        /// left.
        /// </summary>
        public override OutputNodeInfo createContentNode(string escapedDocUrl, SiteCredentials creds, SiteWebProxyData webProxy, CreateUrlOptions options, IProperties siteProperties)
        {
            SPUrlParts parts = null;
            OutputNodeInfo output = new OutputNodeInfo();
            ContentSite contentSite = createContentSite(escapedDocUrl, creds, webProxy, options, siteProperties, out parts);

            output.node = contentSite;

            if (output.node != null)
            {
                // A null documentLibrary means the URL names the site itself, so the site is
                // returned.
                if (parts.documentLibrary != null)
                {
                    ContentLibrary lib = createContentLibrary(escapedDocUrl, (ContentSite)output.node, parts, options.refreshOptions);
                    output.node = lib;
                    if (lib != null)
                    {
                        if (CultureUtils.NotEmpty(parts.pathAfterDocLib))
                        {
                            ContentNode node = null;
                            long id = -1;
                            
                            // An ID query parameter in the trailing path selects the item by id;
                            // it is accepted only when exactly one node comes back.
                            if ((id = getItemId(parts.pathAfterDocLib)) != -1)
                            {
                                System.Collections.ArrayList arr = new System.Collections.ArrayList();
                                SPUtils.getContentNodesByIds((SPLibrary)lib, new long[] {id}, arr);
                                if (arr.Count == 1)
                                    node = arr[0] as ContentNode;
                            }
                            else
                            {
                                string path = SPUtils.GetPathWithSubsite(escapedDocUrl);
                                node = SPUtils.getContentNode((SPLibrary)lib, path);
                                if ((node == null) && options.bRetryWithParentFolder)
                                {
                                    if (CultureUtils.NotEmpty(path))
                                    {
                                        /* If not found, only retry if path is a subdirectory */
                                        int i = parts.pathAfterDocLib.LastIndexOf("/");
                                        // A trailing path with no slash, such as "doc.docx", is at
                                        // the library root, so the library is used. For
                                        // "folder/doc.docx", the path is cut at its last slash and
                                        // that parent folder is looked up.
                                        if (i == -1)
                                        {
                                            // not a subdirectory - use root folder
                                            node = lib;
                                        }
                                        else
                                        {
                                            int j = path.LastIndexOf("/");
                                            if (j != -1)
                                            {
                                                string parentPath = path.Substring(0, j);
                                                // output.node still holds lib at this point, so this
                                                // cast is the same library.
                                                node = SPUtils.getContentNode((SPLibrary)output.node, parentPath);
                                            }
                                        }
                                    }
                                }
                            }

                            // A missing node yields null only when parent retry is off; with retry
                            // on, the library stands in.
                            if (node == null && !options.bRetryWithParentFolder)
                            {
                                output.node = null;
                            }
                            else
                            {
                                output.node = (node != null ? node : lib);
                            }
                        }
                        
                        if (output.node == null && options.bFallback)
                        {
                            // could not resolve to an item - fallback to library
                            output.node = lib;
                        }
                    }
                }
            }

            // This also runs when no site was resolved, in which case contentSite is null and the
            // error below is thrown.
            if (output.node == null && options.bFallback)
            {
                // could not resolve to a library - fallback to site
                output.node = contentSite;
            }

            if (output.node == null)
            {
                Logger.Error("createContentNode( {0} ) failed", escapedDocUrl);
                throw ContentLibraryError.ItemNotFound.create(escapedDocUrl);
            }

            return output;
        }
        
        /// <summary>
        /// Returns the numeric ID query parameter, or -1 when it is absent or not a valid long. For
        /// example, "?ID=42" gives 42 and "?ID=x" gives -1.
        /// </summary>
        private long getItemId(string url)
        {
            long id = -1;
            string idStr = UriQueryBuilder.getParamValue(url, "ID");
            if (idStr != null && long.TryParse(idStr, out id))
                return id;
            else
                return -1;
        }

        /// <summary>
        /// Any http or https address may be a SharePoint site.
        /// </summary>
        public override bool matchSiteUrl(string siteUrl, SiteWebProxyData proxy, IProperties siteProperties)
        {
            // Relative strings and other schemes, such as ftp or file, are rejected; no server is
            // contacted.
            Uri uri;
            return Uri.TryCreate(siteUrl, UriKind.Absolute, out uri) &&
                   (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// No cloud address is derived from a user name for SharePoint servers.
        /// </summary>
        public override string getCloudUrl(string userName, SiteWebProxyData proxy, IProperties siteProperties)
        {
            return null;
        }

        public override SiteNetworkCredential createNetworkCredential(string srcUsername, string password, string authType)
        {
            if (CultureUtils.EqualsIgnoreCase(authType, "ntlm") || CultureUtils.EqualsIgnoreCase(authType, "negotiate"))
            {
                string username;
                string domain;
                int pos = srcUsername.IndexOf('\\');
                if (pos > -1)
                {
                    domain = srcUsername.Substring(0, pos);
                    username = srcUsername.Substring(pos + 1);
                }
                else
                {
                    username = srcUsername;
                    domain = null;
                }
                return new SiteNetworkCredential(username, password, domain);
            }
            else
            {
                return new SiteNetworkCredential(srcUsername, password, null);
            }
        }

        /// <summary>
        /// Null data means no proxy. An address that Uri cannot parse is logged, and null is
        /// returned instead of throwing.
        /// </summary>
        public static IWebProxy GetWebProxy(SiteWebProxyData data)
        {
            if (data == null) return null;
            try
            {
                return new WebProxy { Credentials = GetCredentials(data.getCredentials()), Address = new Uri(data.getAddress()) };
            }
            catch (Exception e)
            {
                Logger.Error("proxy is not valid: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Null settings fall back to the process's default credentials; otherwise the site
        /// credentials are wrapped in NetSiteCredentials.
        /// </summary>
        public static ICredentials GetCredentials(SiteCredentials creds)
        {
            if (creds == null)
                return CredentialCache.DefaultCredentials;
            return new NetSiteCredentials(creds);
        }
    }
}
