/*
 * An in-memory, process-wide cache of SharePoint metadata: user info, content types, lookup fields
 * and extra user fields. Each public get, set or remove call builds a three-part case-insensitive
 * key from a site or library plus a tag string, then goes through the private Get, Set and Remove
 * over one synchronized Hashtable. Each entry stores an expiry time fixed when it is written, and
 * Get treats missing, removed and expired entries alike as null. The compound read-then-write
 * calls lock the table's SyncRoot so no other writer can slip in between the check and the write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using com.daltedor.contentlibrary.sharepoint.providers;

namespace com.daltedor.contentlibrary.sharepoint
{
    internal static class SPCache
    {
        /// <summary>
        /// Writes to a synchronized Hashtable lock its SyncRoot, so SetUserInfo and AddUserFields
        /// lock that same object to make their check and write one step.
        /// </summary>
        private static readonly Hashtable _cache =
            Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Key parts are lowercased with the invariant culture and null becomes empty, so ("Ab",
        /// null, "x") equals ("ab", "", "X").
        /// </summary>
        private sealed class CacheKey
        {
            private readonly string _s1;
            private readonly string _s2;
            private readonly string _s3;

            public CacheKey(string s1, string s2, string s3)
            {
                _s1 = (s1 ?? string.Empty).ToLowerInvariant();
                _s2 = (s2 ?? string.Empty).ToLowerInvariant();
                _s3 = (s3 ?? string.Empty).ToLowerInvariant();
            }
            public override bool Equals(object obj)
            {
                var key = obj as CacheKey;
                if (null == key) return false;
                return _s1.Equals(key._s1) && _s2.Equals(key._s2) && _s3.Equals(key._s3);
            }

            public override int GetHashCode()
            {
                // XOR ignores order, so keys holding the same strings in another order share a
                // hash, and Equals still tells them apart.
                return _s1.GetHashCode() ^ _s2.GetHashCode() ^ _s3.GetHashCode();
            }
        }

        /// <summary>
        /// The expiry is computed once from local DateTime.Now when the item is built, and no
        /// member in the file changes it afterwards.
        /// </summary>
        private sealed class CacheItem
        {
            private DateTime _expirationDateTime;
            private readonly object _object;
            private readonly double _schemaCacheDuration;

            public CacheItem(double schemaCacheDuration, object obj)
            {
                _schemaCacheDuration = schemaCacheDuration;
                _object = obj;
                UpdateCacheExpiration();
            }

            private void UpdateCacheExpiration()
            {
                _expirationDateTime = DateTime.Now.AddMinutes(_schemaCacheDuration);
            }

            public bool IsExpired
            {
                // The comparison is strict, so an item read exactly at its expiry instant still
                // counts as live.
                get { return DateTime.Now > _expirationDateTime; }
            }

            public object CachedObject
            {
                get { return _object; }
            }
        }

        private const double ShortCacheDurationInMinutes = 10;
        /// <summary>
        /// 1,000,000 minutes is about 694 days (1,000,000 / 1440), so entries written with this
        /// duration effectively stay until overwritten or removed.
        /// </summary>
        private const double IndefiniteCacheDurationInMinutes = 1000000;


        /// <summary>
        /// Returns null for a missing key, for a key cleared by Remove, and for an expired item.
        /// Expired items are not evicted and stay in the table until that key is written again.
        /// </summary>
        private static object Get(CacheKey key)
        {
            CacheItem item = (CacheItem)_cache[key];
            return (null != item && !item.IsExpired) ? item.CachedObject : null;
        }

        private static void Set(CacheKey key, object obj, double minutes)
        {
            // Overwrites any earlier entry for an equal key and restarts its expiry clock.
            _cache[key] = new CacheItem(minutes, obj);
        }

        private static void Remove(CacheKey key)
        {
            // The key is kept with a null value rather than deleted; Get casts that null to a null
            // item and reports a miss.
            _cache[key] = null;
        }

        private static string GetStringKey(ContentSite site)
        {
            return (site).getUrl().ToLowerInvariant();
        }

        #region ListContentType
        /// <summary>
        /// The "ContentType" tag keeps these keys apart from the other kinds of entries even when
        /// the id and URL strings match.
        /// </summary>
        private static CacheKey GetListContentTypeKey(ContentLibrary library, string contentTypeId)
        {
            return new CacheKey(contentTypeId, library.getUrl(), "ContentType");
        }

        #endregion


        #region User info

        public static UserInfoData GetUserInfo(ContentSite site, string userKey)
        {
            CacheKey key = GetUserInfoKey(site, userKey);
            return (UserInfoData)Get(key);
        }

        public static void SetUserInfo(ContentSite site, string userKey, UserInfoData ui)
        {
            // Overwrites unconditionally, unlike the overload called with always false.
            SetUserInfo(site, userKey, ui, true);
        }

        /// <summary>
        /// With always false, a live entry is left untouched and only a missing or expired entry is
        /// replaced.
        /// </summary>
        public static void SetUserInfo(ContentSite site, string userKey, UserInfoData ui,bool always)
        {
            CacheKey key = GetUserInfoKey(site, userKey);
            lock (_cache.SyncRoot)
            {
                if (always || Get(key) == null)
                    Set(key, ui, IndefiniteCacheDurationInMinutes);
            }
        }

        /// <summary>
        /// Scopes user info to a site collection. An SPSite resolves the collection URL directly;
        /// any other site uses the first element of its site collection data. userKey must not be
        /// null because it is lowercased before the key is built.
        /// </summary>
        private static CacheKey GetUserInfoKey(ContentSite site, string userKey)
        {            
            string siteCollectionUrl;
            if (site is SPSite)
                siteCollectionUrl = (site as SPSite).getSiteCollectionUrl(site.getUrl());
            else
            {
                var siteCollectionData = site.getSiteCollectionData(site.getUrl());
                siteCollectionUrl = siteCollectionData != null ? siteCollectionData[0] : null;
            }
            
            // When no collection URL is found, the root site's URL is used, so users share one
            // entry per root site.
            string siteCollectionId = siteCollectionUrl ?? GetStringKey(site.getRootSite());            
            return new CacheKey(userKey.ToLowerInvariant(),siteCollectionId, UsersList);
        }
        #endregion

        #region ContentType

        public static XmlNode GetListContentType(ContentLibrary library, string contentTypeId)
        {
            return (XmlNode)Get(GetListContentTypeKey(library, contentTypeId));
        }

        public static void SetListContentType(ContentLibrary library, string contentTypeId, XmlNode contentTypeNode)
        {
            Set(GetListContentTypeKey(library, contentTypeId), contentTypeNode, IndefiniteCacheDurationInMinutes);
        }

        public static void RemoveListContentType(ContentLibrary library, string contentTypeId)
        {
            Remove(GetListContentTypeKey(library, contentTypeId));
        }
        #endregion

        #region Related Library ContentTypes

        public static ContentTypeInfo[] GetContentTypes(ContentLibrary library)
        {
            return (ContentTypeInfo[])Get(GetContentTypesKey(library));
        }

        /// <summary>
        /// Returns the same array it stored so a caller can cache and use the value in one
        /// expression.
        /// </summary>
        public static ContentTypeInfo[] SetContentTypes(ContentLibrary library, ContentTypeInfo[] contentTypeInfos)
        {
            Set(GetContentTypesKey(library), contentTypeInfos, IndefiniteCacheDurationInMinutes);
            return contentTypeInfos;
        }

        public static void RemoveContentTypes(ContentLibrary library)
        {
            Remove(GetContentTypesKey(library));
        }

        private static CacheKey GetContentTypesKey(ContentLibrary library)
        {
            // Keyed by library id and site URL, whereas the single list content type key uses the
            // library URL.
            return new CacheKey(library.getId(), "ContentTypes", GetStringKey(library.getSite()));
        }

        #endregion

        #region LookupFields

        public static Dictionary<string, SPLibrarySegment> GetLookupFields(ContentSite site, string libraryName)
        {
            return (Dictionary<string, SPLibrarySegment>)Get(GetLookupFieldsKey(site, libraryName));
        }

        public static void SetLookupFields(ContentSite site, string libraryName, Dictionary<string, SPLibrarySegment> contentTypesNode)
        {
            Set(GetLookupFieldsKey(site, libraryName), contentTypesNode, IndefiniteCacheDurationInMinutes);
        }

        public static void RemoveLookupFields(ContentSite site, string libraryName)
        {
            Remove(GetLookupFieldsKey(site, libraryName));
        }

        private static CacheKey GetLookupFieldsKey(ContentSite site, string libraryName)
        {
            // One entry per library name within a site, because the name is combined with the site
            // URL.
            return new CacheKey(libraryName, "LookupFields", GetStringKey(site));
        }

        #endregion

        #region extended properties

        /// <summary>
        /// Merges into the caller's dictionary: a key already in fields keeps the new value, and a
        /// key only in the cache is copied in. The caller's dictionary itself then becomes the
        /// cached object. Example: cached {a:1, b:2} plus fields {b:3} stores {b:3, a:1}.
        /// </summary>
        public static void AddUserFields(ContentSite site, string id, IDictionary<string, object> fields)
        {            
            lock (_cache.SyncRoot)
            {
                var existingFields = GetUserFields(site, id);
                if (null != existingFields)
                    foreach (string key in existingFields.Keys)
                        if (!fields.ContainsKey(key))
                            fields.Add(key, existingFields[key]);


                Set(GetUserFielsKey(site, id), fields, IndefiniteCacheDurationInMinutes);
            }
        }

        public static IDictionary<string, object> GetUserFields(ContentSite site, string id)
        {
            return (IDictionary<string, object>)Get(GetUserFielsKey(site, id));
        }

        private static CacheKey GetUserFielsKey(ContentSite site, string id)
        {
            // Uses the root site URL, so every site under the same root shares one set of fields
            // per id.
            return new CacheKey(id, site.getRootSite().getUrl().ToLowerInvariant(), "UserInfo:UserFields");
        }

        #endregion

        /// <summary>
        /// Tag for user info keys; it must differ from the other tags so user entries never equal
        /// keys of another kind.
        /// </summary>
        public const string UsersList = "UserInfo";        
    }
}
