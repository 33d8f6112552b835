using System.Collections.Generic;
using System.Linq;

namespace Daltedor.Utils
{
    /// <summary>
    /// Collection helpers beyond System.Linq; a dictionary of bool stands for a set of keys.
    /// </summary>
    public static class Enumerable2
    {
        /// <summary>
        /// Null counts as empty.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static bool ContainsAll<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
        {
            return keys.All(dictionary.ContainsKey);
        }

        public static void AddAll<TKey>(this IDictionary<TKey, bool> set, IEnumerable<TKey> keys)
        {
            foreach (TKey key in keys)
                set[key] = true;
        }

        public static IDictionary<TKey, bool> ToDictionarySet<TKey>(this IEnumerable<TKey> keys, IEqualityComparer<TKey> comparer)
        {
            var set = new Dictionary<TKey, bool>(comparer);
            set.AddAll(keys);
            return set;
        }
    }
}
