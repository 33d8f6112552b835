// Stand-in for java.util.Collections (the Java class library, served by IKVM in the product).
using System.Linq;

namespace java.util
{
    public class Collections : java.lang.Object
    {
        private Collections() { }

        public static readonly List EMPTY_LIST = new Unmodifiable.ListView(new ArrayList());

        public static List emptyList() => EMPTY_LIST;
        public static Enumeration emptyEnumeration() => enumeration(EMPTY_LIST);

        public static void sort(List list) => sort(list, null);

        /// <summary>Stable sort, as Java's.</summary>
        public static void sort(List list, Comparator c)
        {
            object[] sorted = list.toArray().OrderBy(x => x, new Comparators.Dotnet(c)).ToArray();
            var it = list.listIterator();
            foreach (var e in sorted) { it.next(); it.set(e); }
        }

        public static void reverse(List list)
        {
            for (int i = 0, j = list.size() - 1; i < j; i++, j--) swap(list, i, j);
        }

        public static void swap(List list, int i, int j) => list.set(i, list.set(j, list.get(i)));

        public static Comparator reverseOrder() => new Comparators.Reversed(Comparators.Natural.Instance);
        public static Comparator reverseOrder(Comparator c) => c == null ? reverseOrder() : new Comparators.Reversed(c);

        public static bool addAll(Collection c, params object[] elements)
        {
            bool changed = false;
            foreach (var e in elements) changed |= c.add(e);
            return changed;
        }

        public static object max(Collection coll) => coll.toArray().OrderBy(x => x, new Comparators.Dotnet(null)).Last();
        public static object min(Collection coll) => coll.toArray().OrderBy(x => x, new Comparators.Dotnet(null)).First();

        public static Enumeration enumeration(Collection c) => new IteratorEnumeration(c.iterator());

        public static ArrayList list(Enumeration e)
        {
            var l = new ArrayList();
            while (e.hasMoreElements()) l.add(e.nextElement());
            return l;
        }

        public static Collection unmodifiableCollection(Collection c) => new Unmodifiable.CollectionView(c);
        public static List unmodifiableList(List l) => new Unmodifiable.ListView(l);
        public static Map unmodifiableMap(Map m) => new Unmodifiable.MapView(m);

        public static Collection synchronizedCollection(Collection c) => new Synchronized.CollectionView(c, null);
        internal static Collection synchronizedCollection(Collection c, object mutex) => new Synchronized.CollectionView(c, mutex);
        public static Set synchronizedSet(Set s) => new Synchronized.SetView(s, null);
        internal static Set synchronizedSet(Set s, object mutex) => new Synchronized.SetView(s, mutex);
        public static List synchronizedList(List l) => new Synchronized.ListView(l);
        public static Map synchronizedMap(Map m) => new Synchronized.MapView(m);

        private sealed class IteratorEnumeration : java.lang.Object, Enumeration
        {
            private readonly Iterator _it;
            internal IteratorEnumeration(Iterator it) { _it = it; }
            public bool hasMoreElements() => _it.hasNext();
            public object nextElement() => _it.next();
        }
    }
}
