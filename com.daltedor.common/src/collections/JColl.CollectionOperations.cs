using java.lang;
using java.util;
using com.daltedor.common.collections.multimap;

namespace com.daltedor.common.collections
{
    public partial class JColl
    {
        /// <summary>
        /// Groups the items by the key getKey gives each. An item with a null key (or a null item) throws when
        /// assertNulls is true and is left out otherwise.
        /// </summary>
        public static MultiMap split(Iterable items, bool assertNulls, Transformer getKey)
        {
            MultiMap result = new MultiHashMap();
            if (items == null) return result;
            for (Iterator it = items.iterator(); it.hasNext();)
            {
                object item = it.next();
                object key = item == null ? null : getKey.transform(item);
                if (key == null)
                {
                    assertArgument(assertNulls, "An item has no key");
                    continue;
                }
                result.put(key, item);
            }
            return result;
        }

        /// <summary>
        /// Adds to output, transformed, each item the predicate accepts (every item when it is null);
        /// a null input leaves output unchanged.
        /// </summary>
        public static Collection collect(Iterable input, Transformer transofrm, Collection output, Predicate predicate)
        {
            if (input == null) return output;
            for (Iterator it = input.iterator(); it.hasNext();)
            {
                object item = it.next();
                if (predicate == null || predicate.evaluate(item)) output.add(transofrm.transform(item));
            }
            return output;
        }

        /// <summary>Adds to cnt each item, transformed (as addAll(cnt, items) and the sidebar's list of sites call it).</summary>
        public static Collection addAll(Collection cnt, Iterable items, Transformer transformer)
        {
            return collect(items, transformer, cnt, null);
        }

        /// <summary>Whether the predicate holds for every item; true for null or empty input.</summary>
        public static bool areAll(Iterable items, Predicate predicate)
        {
            if (items == null || predicate == null) return true;
            for (Iterator it = items.iterator(); it.hasNext();)
            {
                if (!predicate.evaluate(it.next())) return false;
            }
            return true;
        }

        /// <summary>A new list with the items in the opposite order; the input stays unchanged.</summary>
        public static List reverse(List list)
        {
            ArrayList result = new ArrayList();
            if (list == null) return result;
            for (int i = list.size() - 1; i >= 0; i--)
                result.add(list.get(i));
            return result;
        }

        /// <summary>The first item in iteration order, or defaultObj when the collection is null or empty.</summary>
        public static object firstOrDefault(Collection objects, object defaultObj)
        {
            if (isNullOrEmpty(objects)) return defaultObj;
            return objects.iterator().next();
        }
    }
}
