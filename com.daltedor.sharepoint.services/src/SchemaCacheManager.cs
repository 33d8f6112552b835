/*
 * Keeps a process-wide cache of parsed list schemas, keyed by the lists service URL and the list
 * name, where each entry expires a configured number of minutes after it was stored. Get returns
 * the cached schema when the entry is present and not expired. Otherwise it fetches the list and
 * its default view through the lists service, parses them into a new schema and stores that. Set
 * stores a schema built from list XML alone, and Clear drops an entry so the next Get fetches
 * again. All three build their key through GetKey, so they reject a null service or an empty list
 * name in the same way.
 */
using System;
using System.Collections;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System.Xml;

namespace com.daltedor.sharepoint.services {
    static internal class SchemaCacheManager {
        /// <summary>
        /// The synchronized wrapper makes each single read and write thread-safe. The
        /// lookup-then-store steps in Get and Set are separate calls, though, so two concurrent
        /// misses can both fetch, and the later store replaces the earlier one.
        /// </summary>
        static private readonly Hashtable _cache = Hashtable.Synchronized(new Hashtable());

        public static void Set(Service.Lists lists, string listName, XmlNode listSchemaXml, bool overwrite) {
            Logger.Debug("Set schema cache for {0}, overwrite {1}", listName, overwrite);
            
            SchemaCacheKey key = GetKey(lists, listName);

            // Without overwrite, an existing entry is kept even when it has expired, and only a
            // missing key is filled. The stored schema has no default view, since the view node is
            // passed as null.
            if (overwrite || _cache[key] == null)
				_cache[key] = new SchemaCacheItem(SharePointConnection.ListsService.SchemaCacheDuration, new SharePointListSchema(listSchemaXml, null));
        }

        public static void Clear(Service.Lists lists, string listName) {
            SchemaCacheKey key = GetKey(lists, listName);

            SchemaCacheItem item = (SchemaCacheItem)_cache[key];
            // Removing a missing key from a Hashtable does nothing, so this check only limits the
            // debug message to real removals.
            if (item != null) {
                Logger.Debug("Clearing schema cache for site {0} - {1}", lists.Url, listName);
                _cache.Remove(key);
            }
        }

        public static SharePointListSchema Get(Service.Lists lists, string listName) {
            SchemaCacheKey key = GetKey(lists, listName);

            SchemaCacheItem item = (SchemaCacheItem)_cache[key];
            // An expired entry is not removed first: the key stays present and the fresh item
            // overwrites it below.
            if (item == null || item.IsExpired) {
                Logger.Debug("Not found in schema cache for site {0} - {1}", lists.Url, listName);
                
                // The List and View child elements of the response feed the schema constructor,
                // which parses a view only when a View element is present.
                XmlNode xmlSchema = lists.GetListAndView(listName, string.Empty);
				item = new SchemaCacheItem(SharePointConnection.ListsService.SchemaCacheDuration, new SharePointListSchema(xmlSchema["List"], xmlSchema["View"]));
               
				_cache[key] = item;
            }

            return item.SchemaObject;
        }

        /// <summary>
        /// Every cache operation validates its arguments here, before the cache is touched: a null
        /// service throws ArgumentNullException, and a null or empty name throws the
        /// list-not-specified error.
        /// </summary>
        private static SchemaCacheKey GetKey(Service.Lists lists, string listName) {
            if (lists == null)
                throw new ArgumentNullException("lists");
            if (string.IsNullOrEmpty(listName))
                throw SharePointException.getListNotSpecifiedException();
            return new SchemaCacheKey(lists.Url, listName);
        }

        /// <summary>
        /// Lower-cases both the URL and the list name, so names that differ only in case share one
        /// entry. The lower-cased list name is further passed through ExtJson.toJsonGuid before it
        /// is stored.
        /// </summary>
        private sealed class SchemaCacheKey {
            private readonly string _connectionString;
            private readonly string _listName;

            public SchemaCacheKey(string connectionString, string listName) {
                _connectionString = connectionString.ToLowerInvariant();
                _listName = ExtJson.toJsonGuid(listName.ToLowerInvariant());
            }

            public override bool Equals(object obj) {
                SchemaCacheKey objKey = obj as SchemaCacheKey;
                if (objKey == null)
                    return false;
                return _connectionString.Equals(objKey._connectionString) && _listName.Equals(objKey._listName);
            }

            /// <summary>
            /// XOR of the two string hashes stays consistent with Equals, which compares the same
            /// two normalized strings with ordinal string equality.
            /// </summary>
            public override int GetHashCode() {
                return _connectionString.GetHashCode() ^ _listName.GetHashCode();
            }
        }

        private sealed class SchemaCacheItem
        {
            private readonly DateTime _expirationDateTime;
            private readonly SharePointListSchema _schemaObject;
            public SchemaCacheItem(int schemaCacheDuration, SharePointListSchema schemaObject) {
                // Expiry uses local DateTime.Now plus the duration in minutes. For example, a
                // duration of 30 stored at 10:00 expires once Now passes 10:30, and a duration of
                // 0 expires as soon as the clock moves past the creation time.
                _expirationDateTime = DateTime.Now.AddMinutes(schemaCacheDuration);
                _schemaObject = schemaObject;
            }

            public bool IsExpired
            {
                get { return DateTime.Now > _expirationDateTime; }
            }

            public SharePointListSchema SchemaObject
            {
                get { return _schemaObject; }
            }
        }
    }
}
