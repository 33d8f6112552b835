/*
 * Keeps a process-wide static registry that maps a server-type name to the factory that builds
 * sites, credentials and content nodes for that type. Each create call looks up the factory by
 * name, combines the caller's site properties with the factory's own properties, and delegates to
 * it. Every factory lookup first raises the get-factory event to the registered listeners. A
 * listener that registers a factory in response is therefore seen by that same lookup. The factory
 * dictionary and the two handler lists are guarded by locking on themselves, while the filters,
 * cache duration and context are plain static fields read and written without locks.
 */
using System;
using System.Collections.Generic;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using DisplayStrings = com.daltedor.contentlibrary.Properties.DisplayStrings;

namespace com.daltedor.contentlibrary
{
    public static class ContentSiteConnection
    {
        public const string SharePoint = "SharePoint";
        public const string SharePointOffline = "SharePointOffline";
        public const string FileSystemBase = "FileSystem";
        public const string Quickr = "Quickr";
        public const string LotusConnections = "LotusConnections";
        public const string GetFactoryEvent = "get-factory";
        public const string GetCookieHndlerEvent = "get-cookie-handler";
        private const int MINUTES_IN_100_DAYS = 60 * 24 * 100;   // 100 days
        /// <summary>
        /// Starts at 144000 minutes; setContentCacheDuration and direct writes both replace it as
        /// given.
        /// </summary>
        public static int s_ContentCacheDuration = MINUTES_IN_100_DAYS;

        /// <summary>
        /// Keyed by server-type name; registering a name again replaces the earlier factory.
        /// </summary>
        private static readonly Dictionary<string, ContentSiteFactory> _factories = new Dictionary<string, ContentSiteFactory>();
        private static readonly ContentSiteConnectionContext _context;

        private static readonly List<ContentSiteCookieHandler> _cookieHandlers = new List<ContentSiteCookieHandler>();
        private static readonly List<ContentSiteConnectionEvent> _events = new List<ContentSiteConnectionEvent>();
        /// <summary>
        /// Both metadata filters are swapped through the internal setters, and later readers see
        /// the new filter.
        /// </summary>
        private static IMetadataFilter _metadataFilter = new MetadataFilterWorkflows();
        private static IMetadataFilter _metadataFilterForContentType = new MetadataFilterWorkflowsForContent();

        /// <summary>
        /// Shared root source for every bag returned by CreateSiteConfigurationProperties, and
        /// returned as is by getProperties.
        /// </summary>
        private static PropertyBag _configurationProperties = new PropertyBag();
        private static PropertyFilter _filter;

        /// <summary>
        /// Runs once before first use. It builds the context, registers only the two SharePoint
        /// factories under their fixed names, and installs the default property filter. Names such
        /// as FileSystem have no factory until registerFactory adds one.
        /// </summary>
        static ContentSiteConnection()
        {
            _context = new ContentSiteConnectionContext();
            _factories[SharePoint] = new contentlibrary.sharepoint.SPSiteFactory();
            _factories[SharePointOffline] = new contentlibrary.sharepoint.offline.SPOfflineSiteFactory();
            setInitialPropertyFilter();
        }

        /// <summary>
        /// Each call returns a new bag layered over the shared configuration properties, so sources
        /// added to it go to the new bag rather than the shared one.
        /// </summary>
        public static PropertyBag CreateSiteConfigurationProperties()
        {
            PropertyBag bag = new PropertyBag();
            bag.addPropertySource(_configurationProperties);
            return bag;
        }

        public static void registerFactory(string name, ContentSiteFactory factory)
        {
            lock (_factories)
            {
                _factories[name] = factory;
            }
        }

        public static void removeFactory(string name)
        {
            lock (_factories)
            {
                _factories.Remove(name);
            }
        }

        private static void setInitialPropertyFilter()
        {
            // The hidden-field filter wraps a running-workflow filter whose own inner filter is
            // null.
            setPropertyFilter(new HiddenFieldPropertyFilter(new RunningWorkflowPropertyFilter(null)));
        }

        public static void setContentCacheDuration(int minutes)
        {
            s_ContentCacheDuration = minutes;
        }

        internal static IMetadataFilter getMetadataFilterForLibraryFields()
        {
            return _metadataFilter;
        }

        internal static void setMetadataFilterForLibraryFields(IMetadataFilter filter)
        {
            _metadataFilter = filter;
        }

        internal static IMetadataFilter getMetadataFilterForContentFields()
        {
            return _metadataFilterForContentType;
        }

        internal static void setMetadataFilterForContentFields(IMetadataFilter filter)
        {
            _metadataFilterForContentType = filter;
        }

        /// <summary>
        /// Raises the event before taking the lock, then copies the values into a new array, so
        /// callers iterate a snapshot while others register or remove factories.
        /// </summary>
        public static ContentSiteFactory[] getFactories()
        {
            onConnectionEvent(GetFactoryEvent);
            lock (_factories)
            {
                ContentSiteFactory[] factories = new ContentSiteFactory[_factories.Count];
                _factories.Values.CopyTo(factories, 0);
                return factories;
            }
        }

        public static string[] getFactoryNames()
        {
            onConnectionEvent(GetFactoryEvent);
            lock (_factories)
            {
                string[] facetories = new string[_factories.Count];
                _factories.Keys.CopyTo(facetories, 0);
                return facetories;
            }
        }

        /// <summary>
        /// Works on a snapshot, so a factory removed during the loop is still refreshed.
        /// </summary>
        public static void Refresh()
        {
            foreach (ContentSiteFactory factory in getFactories())
            {
                factory.Refresh();
            }
        }

        public static object createSocialSite(String connectionType, String siteUrl, SiteCredentials creds, SiteWebProxyData proxy,
            IProperties siteProperties)
        {
            var factory = getFactory(connectionType);
            return factory.createSocialSite(siteUrl, creds, proxy, getCombinedProperties(siteProperties, factory));
        }

        public static ContentSite createSiteFromUrl(string serverType, String url, SiteCredentials creds, SiteWebProxyData proxy,
            string[] retMsg, IProperties siteProperties)
        {
            ContentSiteFactory factory = getFactory(serverType);
            return factory.createSiteFromUrl(url, creds, proxy, retMsg, getCombinedProperties(siteProperties, factory));
        }

        public static ContentSite createSite(string serverType, String siteUrl, SiteCredentials creds, SiteWebProxyData proxy,
            IProperties siteProperties)
        {
            ContentSiteFactory factory = getFactory(serverType);
            return factory.createSite(siteUrl, creds, proxy, getCombinedProperties(siteProperties, factory));
        }

        public static SiteNetworkCredential createNetworkCredential(string serverType, string srcUsername, string password, String authType)
        {
            ContentSiteFactory factory = getFactory(serverType);
            return factory.createNetworkCredential(srcUsername, password, authType);
        }

        public static string getCloudUrl(string serverType, string userName, SiteWebProxyData proxy, IProperties siteProperties)
        {
            ContentSiteFactory factory = getFactory(serverType);
            return factory.getCloudUrl(userName, proxy, getCombinedProperties(siteProperties, factory));
        }

        public static string getServerTypeFromUrl(string url, SiteWebProxyData proxy)
        {
            return getServerTypeFromUrl(url, proxy, null);
        }

        /// <summary>
        /// With exactly one factory, its type is returned without asking it. Otherwise each factory
        /// is asked matchSiteUrl with its combined properties, and the first match wins. If nothing
        /// matches, or no factory is registered at all, the result is SharePoint whether or not
        /// that factory exists.
        /// </summary>
        public static string getServerTypeFromUrl(string url, SiteWebProxyData proxy, IProperties siteProperties)
        {
            ContentSiteFactory[] facts = getFactories();
            if (facts.Length == 1) return facts[0].getServerType();
            foreach (ContentSiteFactory fact in facts)
            {
                try
                {
                    IProperties props = getCombinedProperties(siteProperties, fact);
                    // Exceptions other than ContentLibraryException from this check are swallowed,
                    // and the loop moves to the next factory.
                    if (fact.matchSiteUrl(url,proxy,props)) return fact.getServerType();
                }
                catch (ContentLibraryException e)
                {
                    // A wrapped inner exception stops the search and is rethrown bare; a
                    // ContentLibraryException without one falls through to the next factory.
                    if (e.InnerException != null) throw e.InnerException;
                    // FS error! try another factory
                }
                catch
                {
                }
            }
            return SharePoint;
        }

        public static IProperties getProperties()
        {
            return _configurationProperties;
        }

        public static OutputNodeInfo createContentNode(string connectionType, string escapedDocUrl, SiteCredentials creds, SiteWebProxyData webProxy,
            CreateUrlOptions options, IProperties siteProperties)
        {
            ContentSiteFactory factory = getFactory(connectionType);
            return factory.createContentNode(escapedDocUrl, creds, webProxy, options, getCombinedProperties(siteProperties, factory));
        }

        /// <summary>
        /// Returns null for an unknown type instead of throwing; the create methods above call this
        /// overload and use the result directly.
        /// </summary>
        public static ContentSiteFactory getFactory(String connectionType)
        {
            return getFactory(connectionType, false);
        }

        /// <summary>
        /// The event fires before the lock, so a handler that registers this name makes the lookup
        /// find it. A null connectionType makes ContainsKey throw ArgumentNullException. An unknown
        /// name gives null, or an ArgumentException naming connectionType when throwOnError is
        /// true.
        /// </summary>
        public static ContentSiteFactory getFactory(String connectionType, bool throwOnError)
        {
            onConnectionEvent(GetFactoryEvent);
            lock (_factories)
            {
                if (_factories.ContainsKey(connectionType)) return _factories[connectionType];
            }
            if (throwOnError) throw new ArgumentException(DisplayStrings.ContentSiteConnection_getFactory_Unknown_server_type, "connectionType");
            return null;
        }

        public static PropertyFilter getPropertyFilter()
        {
            return _filter;
        }

        /// <summary>
        /// Not locked; the new filter applies to every later getPropertyFilter call.
        /// </summary>
        public static void setPropertyFilter(PropertyFilter filter)
        {
            _filter = filter;
        }

        public static ContentSiteConnectionContext getContext()
        {
            return _context;
        }

        public static void addHandler(ContentSiteCookieHandler handler)
        {
            lock (_cookieHandlers)
            {
                _cookieHandlers.Add(handler);
            }
        }

        /// <summary>
        /// Raises the get-cookie-handler event first, then returns a copy in insertion order,
        /// duplicates included.
        /// </summary>
        public static ContentSiteCookieHandler[] getCookieHandlers()
        {
            onConnectionEvent(GetCookieHndlerEvent);
            lock (_cookieHandlers)
            {
                return _cookieHandlers.ToArray();
            }
        }

        public static void addHandler(ContentSiteConnectionEvent handler)
        {
            lock (_events)
            {
                _events.Add(handler);
            }
        }

        /// <summary>
        /// With no site properties the factory alone is the source; otherwise a new bag receives
        /// the site properties first and the factory second.
        /// </summary>
        private static IProperties getCombinedProperties(IProperties siteProperties, ContentSiteFactory factory)
        {
            if (siteProperties == null) return factory;
            PropertyBag bag = new PropertyBag();
            bag.addPropertySource(siteProperties);
            bag.addPropertySource(factory);
            return bag;
        }

        /// <summary>
        /// Copies the listeners under the lock and calls them outside it, so a listener can add
        /// handlers without altering the array being looped. A failing listener is logged and the
        /// remaining ones still run.
        /// </summary>
        private static void onConnectionEvent(String eventName)
        {
            ContentSiteConnectionEvent[] evts;
            lock (_events)
            {
                evts = _events.ToArray();
            }
            foreach (ContentSiteConnectionEvent evt in evts)
            {
                try
                {
                    evt.onEvent(eventName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "SiteConnection event handler for event {0} failed.", eventName);
                }
            }
        }
    }
}
