/*
 * Keeps one user-profile cache entry per server configuration and connects to a server when an
 * entry is needed. Each getCacheForServer overload ends in the one that takes a Shell, which picks
 * its behaviour by refresh level. CachedSameHost looks for an exact or closest cached key.
 * OnlyCached only reads the cache. Other levels drop failed entries, notify cookie handlers,
 * register authentication and connect through SiteConnectionLookup, which stores either a
 * connected site or the exception. Once a social server cache has a site, initPeopleSearchSite may
 * connect to a configured people search server and hand its query manager to the social site's
 * query manager, under lock(this).
 */
namespace com.daltedor.sharepoint.sidebar.social.cache
{
	using com.daltedor.common;
	using com.daltedor.configurations;
	using com.daltedor.contentlibrary;
	using com.daltedor.contentlibrary.search;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.utils;
	using ikvm.@internal;
	using java.lang;
	using java.util.logging;
	using org.eclipse.core.net.proxy;
	using org.eclipse.swt.widgets;
	
	
	public class UserProfilesCacheManager : java.lang.Object
	{
		
		private static Logger Log;
		
		/// <summary>
		/// Maps UserProfileCacheKey to UserProfilesCache. An entry whose site is null holds the
		/// exception from a failed connection rather than marking a missing server.
		/// </summary>
		private LookupDictionary _serverCaches;
		
		/// <summary>
		/// Query manager of the people search override server, or null if none has been resolved.
		/// It is read and written together with _peopleSearchSocialConfig under lock(this).
		/// </summary>
		private QueryManagerEx _peopleSearchManagerOverride;
		
		/// <summary>
		/// Social server configuration for which the override was last resolved.
		/// initPeopleSearchSite uses it to skip resolving again.
		/// </summary>
		private ISiteConfiguration _peopleSearchSocialConfig;
		
		public UserProfilesCacheManager()
		{
			this._serverCaches = new LookupDictionary();
			IProxyService proxyService = com.daltedor.common.Activator.getProxyService();
			// Without a proxy service no listener is added, so cached connections are not cleared
			// when proxy settings change.
			if (proxyService != null)
			{
				proxyService.addProxyChangeListener(new ProxyChangeHandler(this));
			}
		}
		
		public virtual bool isSocialServerConnected()
		{
			return this.isServerConnected(UserProfileHelper.getSocialServerConfiguration());
		}
		
		public virtual void clearCache()
		{
			this._serverCaches.clear();
			this.resetPeopleSearchOverride();
		}
		
		private void resetPeopleSearchOverride()
		{
			lock (this)
			{
				this._peopleSearchManagerOverride = null;
				this._peopleSearchSocialConfig = null;
			}
		}
		
		public virtual bool isSocialServerCached()
		{
			return this.isServerCached(UserProfileHelper.getSocialServerConfiguration());
		}
		
		/// <summary>
		/// A null config returns null. With throwOnError, a cached or new failed connection is
		/// rethrown here, so initPeopleSearchSite runs only when no connection exception was
		/// thrown.
		/// </summary>
		public virtual UserProfilesCache getCacheForServer(ISiteConfiguration config, bool silent, UserProfileHelper.CacheRefreshLevel cacheRefresh, bool throwOnError)
		{
			if (config == null)
			{
				return null;
			}
			UserProfilesCache cache = this.getCacheForServer(config, silent, null, cacheRefresh);
			if (throwOnError && cache != null && cache.getConnectionException() != null)
			{
				Utils.rethrow(cache.getConnectionException());
			}
			this.initPeopleSearchSite(config, cacheRefresh, cache);
			return cache;
		}
		
		public virtual void setServerCache(ISiteConfiguration serverConfig, ContentSite site)
		{
			this._serverCaches.setValue(new UserProfileCacheKey(serverConfig), new UserProfilesCache(site));
		}
		
		/// <summary>
		/// Not silent and never rethrows, so callers must check getSite or getConnectionException
		/// themselves.
		/// </summary>
		public virtual UserProfilesCache getCacheForServer(ISiteConfiguration serverConfig, UserProfileHelper.CacheRefreshLevel refreshLevel)
		{
			return this.getCacheForServer(serverConfig, false, refreshLevel, false);
		}
		
		public virtual bool isServerCached(ISiteConfiguration serverConfig)
		{
			if (serverConfig == null)
			{
				return false;
			}
			if (this._serverCaches.getValue(new UserProfileCacheKey(serverConfig)) != null)
			{
				return true;
			}
			return false;
		}
		
		public virtual bool isServerConnected(ISiteConfiguration serverConfig)
		{
			if (serverConfig == null)
			{
				return false;
			}
			// Counts as connected only if the cached entry has a site; a failed-connection entry
			// is cached but not connected.
			UserProfilesCache cache = (UserProfilesCache) this._serverCaches.getValue(new UserProfileCacheKey(serverConfig));
			if (cache != null && cache.getSite() != null)
			{
				return true;
			}
			return false;
		}
		
		public virtual UserProfilesCache getCacheForServer(ISiteConfiguration config, bool silent, Shell parent, UserProfileHelper.CacheRefreshLevel cacheRefresh)
		{
			UserProfileCacheKey cacheKey = new UserProfileCacheKey(config);
			// CachedSameHost never connects. It returns an exact or closest cached entry, or
			// null.
			if (cacheRefresh == UserProfileHelper.CacheRefreshLevel.CachedSameHost)
			{
				return this.findBestMatch(cacheKey);
			}
			UserProfilesCache cache = (UserProfilesCache) this._serverCaches.getValue(cacheKey);
			// OnlyCached only reads the cache and never connects.
			if (cacheRefresh != UserProfileHelper.CacheRefreshLevel.OnlyCached)
			{
				// An entry with no site holds a failed connection. It is dropped so that a new
				// attempt is made, except under None, which keeps the failure.
				// compareRemoveValue removes it only if the key still maps to this same entry.
				if (cache != null && cache.getSite() == null && cacheRefresh != UserProfileHelper.CacheRefreshLevel.None)
				{
					this._serverCaches.compareRemoveValue(cacheKey, cache);
					cache = null;
				}
				// Cookie handlers are told about the user refresh before a reconnect. Under
				// UserRefresh they are told even when an entry is cached.
				if (cache == null || cacheRefresh == UserProfileHelper.CacheRefreshLevel.UserRefresh)
				{
					ContentSiteCookieHandler[] handlers = ContentSiteConnection.getCookieHandlers();
					int count = handlers.Length;
					for (int i = 0; i < count; i++)
					{
						ContentSiteCookieHandler handler = handlers[i];
						handler.onUserRefresh(config.getSiteUrl());
					}
				}
				if (cache == null)
				{
					// Authentication for the site is registered before the connection attempt that
					// uses it.
					SiteHelper.registerAuthentication(parent, config.getSiteUrl(), config.getUniqueIdentifier(), (IAuthentication) config, config.getAuthenticationType(), config.getServerType(), false, false, true);
					cache = this.connectAndCache(cacheKey, config, silent, parent);
				}
			}
			// Properties are copied from the site on every successful return, including cache
			// hits, so the config tracks the site it maps to.
			if (cache != null && cache.getSite() != null)
			{
				config.initPropertiesFromSite(cache.getSite(), false);
			}
			return cache;
		}
		
		private void initPeopleSearchSite(ISiteConfiguration serverConfig, UserProfileHelper.CacheRefreshLevel cacheRefresh, UserProfilesCache resCache)
		{
			// An empty configured URL means no people search override, so nothing is done.
			string url = ((BaseConfigurationElement) com.daltedor.configurations.SocialConfiguration.PeopleSearchServerOverride).getValue();
			if (JTextUtil.IsNullOrEmpty(url) || resCache == null || resCache.getSite() == null)
			{
				return;
			}
			// The trailing slash is removed before the case-insensitive comparison with the social
			// server URL.
			url = JFileUtil.removeTrailingSlash(url);
			ISiteConfiguration socialServerConfig = UserProfileHelper.getSocialServerConfiguration();
			// Continues only when serverConfig equals the social server config, the override URL
			// differs from the social URL, and the social config has credentials.
			if (socialServerConfig == null || !java.lang.Object.instancehelper_equals(socialServerConfig, serverConfig) || java.lang.String.instancehelper_equalsIgnoreCase(socialServerConfig.getSiteUrl(), url) || SiteHelper.credentialsMissed(socialServerConfig))
			{
				return;
			}
			// The override can only be attached through QueryManagerEx, so other query managers
			// are left unchanged.
			if (!(resCache.getSite().getQueryManager() is QueryManagerEx))
			{
				return;
			}
			QueryManagerEx queryManagerEx = (QueryManagerEx) resCache.getSite().getQueryManager();
			lock (this)
			{
				// The search server is not resolved again for the same social config once an
				// override exists. Without one, it is retried only on RefreshOnError or UserRefresh
				// refreshes.
				if (java.lang.Object.instancehelper_equals(socialServerConfig, this._peopleSearchSocialConfig) && (this._peopleSearchManagerOverride != null || (cacheRefresh != UserProfileHelper.CacheRefreshLevel.RefreshOnError && cacheRefresh != UserProfileHelper.CacheRefreshLevel.UserRefresh)))
				{
					return;
				}
			}
			// The override config is derived from the social config, with the override URL as its
			// site URL.
			ISiteConfiguration config = SiteConfiguration.createSiteConfiguration(socialServerConfig, url, "");
			try
			{
				// throwOnError is true, so a failed override connection goes to the catch block
				// before the lock. The recorded override state is then left unchanged, and a later
				// call tries again.
				UserProfilesCache cacheForServer = this.getCacheForServer(config, true, cacheRefresh, true);
				lock (this)
				{
					if (cacheForServer != null && cacheForServer.getSite() != null && cacheForServer.getSite().getQueryManager() is QueryManagerEx)
					{
						this._peopleSearchManagerOverride = (QueryManagerEx) cacheForServer.getSite().getQueryManager();
					}
					this._peopleSearchSocialConfig = socialServerConfig;
					// The field is passed rather than the new result. If the new server gave no
					// QueryManagerEx, the earlier field value, possibly null, is set.
					queryManagerEx.setPeopleQueryManager(this._peopleSearchManagerOverride);
				}
			}
			catch (global::System.Exception ex)
			{
				Logger log = UserProfilesCacheManager.Log;
				Level level = Level.SEVERE;
				string text = "";
				log.log(level, text, ex);
			}
		}
		
		/// <summary>
		/// Works on a snapshot from toArray. An equal key returns at once. Otherwise the highest
		/// relaxedMatch score above zero wins, and ties keep the first entry. For example, scores
		/// 2, 5 and 5 return the first entry scoring 5, and all-zero scores return null.
		/// </summary>
		internal virtual UserProfilesCache findBestMatch(UserProfileCacheKey key)
		{
			int bestScore = 0;
			LookupDictionary.KeyValue bestMatch = null;
			LookupDictionary.KeyValue[] entries = this._serverCaches.toArray();
			int count = entries.Length;
			for (int i = 0; i < count; i++)
			{
				LookupDictionary.KeyValue entry = entries[i];
				if (((UserProfileCacheKey) entry.key).equals(key))
				{
					return (UserProfilesCache) entry.value;
				}
				int score = ((UserProfileCacheKey) entry.key).relaxedMatch(key);
				if (score > bestScore)
				{
					bestScore = score;
					bestMatch = entry;
				}
			}
			if (bestMatch != null)
			{
				return (UserProfilesCache) bestMatch.value;
			}
			return null;
		}
		
		private UserProfilesCache connectAndCache(UserProfileCacheKey cacheKey, ISiteConfiguration config, bool silent, Shell parent)
		{
			// SiteConnectionLookup builds the value stored under the key. A failed connection is
			// stored as an entry that holds the exception.
			return (UserProfilesCache) this._serverCaches.getValueUsingJob(cacheKey, new SiteConnectionLookup(config, silent, parent));
		}
		
		static UserProfilesCacheManager()
		{
			UserProfilesCacheManager.Log = Logger.getLogger(ClassLiteral<UserProfilesCacheManager>.Value.getName());
		}

		/// <summary>
		/// Treats any proxy change as making all connections stale, so it clears the same state as
		/// clearCache.
		/// </summary>
		internal class ProxyChangeHandler : java.lang.Object, IProxyChangeListener
		{
			internal UserProfilesCacheManager _owner;
			
			internal ProxyChangeHandler(UserProfilesCacheManager owner)
			{
				this._owner = owner;
			}
			
			public virtual void proxyInfoChanged(IProxyChangeEvent changeEvent)
			{
				this._owner._serverCaches.clear();
				this._owner.resetPeopleSearchOverride();
			}
		}

		internal class SiteConnectionLookup : java.lang.Object, ValueLookup
		{
			private ISiteConfiguration _config;

			private bool _silent;

			private Shell _parent;

			internal SiteConnectionLookup(ISiteConfiguration config, bool silent, Shell parent)
			{
				this._config = config;
				this._silent = silent;
				this._parent = parent;
			}

			public virtual UserProfilesCache getValue(UserProfileCacheKey key)
			{
				try
				{
					// _config is cast to IAuthentication, so the configuration must implement that
					// interface.
					ContentSite site = SiteHelper.connectToSite(this._config.getServerType(), this._config.getSiteUrl(), null, this._silent, this._parent, (IAuthentication) this._config);
					this._config.initPropertiesFromSite(site, false);
					UserProfilesCache result = new UserProfilesCache(site);
					return result;
				}
				catch (global::System.Exception ex)
				{
					UserProfilesCacheManager.Log.log(Level.SEVERE, JTextUtil.format("Connecting to site '{0}' failed.", new object[]
					{
						this._config.getSiteUrl()
					}), ex);
					// The failure is returned as a value rather than thrown, so it is cached.
					// Later calls then see it through getConnectionException or a null site.
					return new UserProfilesCache(ex);
				}
			}

			/// <summary>
			/// Untyped entry point used by the dictionary. It casts the key and delegates to the
			/// typed overload.
			/// </summary>
			public virtual object getValue(object obj)
			{
				return this.getValue((UserProfileCacheKey) obj);
			}
		}
	}
}
