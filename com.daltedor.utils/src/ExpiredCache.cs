/*
 * Time-limited object cache keyed by three-part string keys. Set stamps each entry with an expiry
 * given in minutes or as a Short or Long duration. Get removes an entry it finds expired and
 * returns null. Expired entries otherwise stay until they are read, removed by key, or swept by
 * RemoveByBase, which also evicts every key whose first part matches. Reads and sweeps hold the
 * table's SyncRoot, so the expiry check and the removal happen as one step.
 */
using System;
using System.Collections;

using com.daltedor;
using com.daltedor.utils;


namespace com.daltedor.utils {
    public class ExpiredCache {
        private const double ShortCacheDurationInMinutes = 10;
        private const double LongCacheDurationInMinutes = 240; // 4 hours
        private const double DefaultCacheDurationInMinutes = 240; // 4 hours

        /// <summary>
        /// The synchronized wrapper locks its own SyncRoot on each write, so Remove called inside
        /// the locks in Get and RemoveByBase re-enters the same monitor instead of deadlocking.
        /// </summary>
        private readonly Hashtable _cache = Hashtable.Synchronized(new Hashtable());

        public object Get(CacheKey key) {
            lock( _cache.SyncRoot ) {
                CacheItem item = (CacheItem) _cache[key];
                if( item == null ) return null;

                if( item.IsExpired ) {
                    Remove(key);
                    return null;
                }

                return item.CachedObject;
            }
        }

        /// <summary>
        /// A null obj is stored, but it reads back as null, the same as a miss.
        /// </summary>
        public void Set(CacheKey key, object obj, double minutes) {
            _cache[key] = new CacheItem(minutes, obj);
        }

        public void Set(CacheKey key, object obj, CacheDuration cacheDuration) {
            _cache[key] = new CacheItem(GetCacheDurationInMinutes(cacheDuration), obj);
        }

        /// <summary>
        /// Any value other than Short or Long, e.g. (CacheDuration)5, gets the default of 240
        /// minutes, equal to Long.
        /// </summary>
        private static double GetCacheDurationInMinutes(CacheDuration cacheDuration) {
            switch( cacheDuration ) {
                case CacheDuration.Short:
                    return ShortCacheDurationInMinutes;
                case CacheDuration.Long:
                    return LongCacheDurationInMinutes;
                default:
                    return DefaultCacheDurationInMinutes;
            }
        }

        public void Remove(CacheKey key) {
            _cache.Remove(key);
        }

        /// <summary>
        /// Keys are collected first because removing from a Hashtable while enumerating it
        /// invalidates the enumerator. Expired entries of any base are purged in the same pass.
        /// </summary>
        public void RemoveByBase(string baseKey) {
            ArrayList keysToRemove = new ArrayList();

            lock( _cache.SyncRoot ) {
                foreach( DictionaryEntry record in _cache ) {
                    if( ((CacheKey) record.Key).IsFromBase(baseKey) || ((CacheItem) record.Value).IsExpired )
                        keysToRemove.Add(record.Key);
                }

                foreach( object key in keysToRemove )
                    Remove((CacheKey) key);
            }
        }

        public sealed class CacheKey {
            private readonly string _s1;
            private readonly string _s2;
            private readonly string _s3;

            /// <summary>
            /// Null parts become empty strings, so new CacheKey(null, "a", null) equals new
            /// CacheKey("", "a", "") and hashes the same.
            /// </summary>
            public CacheKey(string s1, string s2, string s3) {
                _s1 = s1 ?? string.Empty;
                _s2 = s2 ?? string.Empty;
                _s3 = s3 ?? string.Empty;
            }

            public override bool Equals(object obj) {
                CacheKey key = obj as CacheKey;
                if( key == null ) return false;
                return _s1 == key._s1 && _s2 == key._s2 && _s3 == key._s3;
            }

            /// <summary>
            /// Stays consistent with Equals because both use the same three normalized parts.
            /// </summary>
            public override int GetHashCode() {
                return Utils.hashCodes(_s1.GetHashCode(), _s2.GetHashCode(), _s3.GetHashCode());
            }

            /// <summary>
            /// Matches on the first part only, with ordinal string equality.
            /// </summary>
            public bool IsFromBase(string s1) {
                return s1 == _s1;
            }
        }

        private sealed class CacheItem {
            private readonly DateTime _expirationDateTime;
            private readonly object _object;

            public CacheItem(double cacheDurationInMinutes, object obj) {
                _object = obj;
                // Expiry uses local time, e.g. an item set at 12:00 for 10 minutes counts as
                // expired only once Now passes 12:10.
                _expirationDateTime = DateTime.Now.AddMinutes(cacheDurationInMinutes);
            }

            public bool IsExpired {
                get { return DateTime.Now > _expirationDateTime; }
            }

            public object CachedObject {
                get { return _object; }
            }
        }

        public enum CacheDuration {
            Short,
            Long
        }
    }
}
