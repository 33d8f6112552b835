// Stand-in for java.util.Arrays (the Java class library, served by IKVM in the product).
using System.Linq;

namespace java.util
{
    public class Arrays : java.lang.Object
    {
        private Arrays() { }

        /// <summary>A fixed-size list that writes through to the array.</summary>
        public static List asList(params object[] a) => new ArrayView(a);

        public static void sort(object[] a) => sort(a, null);

        /// <summary>Stable sort, as Java's.</summary>
        public static void sort(object[] a, Comparator c)
        {
            object[] sorted = a.OrderBy(x => x, new Comparators.Dotnet(c)).ToArray();
            System.Array.Copy(sorted, a, a.Length);
        }

        /// <summary>Stable sort of a[fromIndex..toIndex).</summary>
        public static void sort(object[] a, int fromIndex, int toIndex, Comparator c)
        {
            if (fromIndex > toIndex) throw new java.lang.IllegalArgumentException("fromIndex(" + fromIndex + ") > toIndex(" + toIndex + ")");
            if (fromIndex < 0 || toIndex > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException();
            object[] sorted = a.Skip(fromIndex).Take(toIndex - fromIndex).OrderBy(x => x, new Comparators.Dotnet(c)).ToArray();
            System.Array.Copy(sorted, 0, a, fromIndex, sorted.Length);
        }

        public static void sort(int[] a) => System.Array.Sort(a);
        public static void sort(long[] a) => System.Array.Sort(a);
        public static void sort(char[] a) => System.Array.Sort(a);
        public static void sort(double[] a) => System.Array.Sort(a);

        public static int binarySearch(object[] a, object key) => norm(System.Array.BinarySearch(a, key, new Comparators.Dotnet(null)));
        public static int binarySearch(object[] a, object key, Comparator c) => norm(System.Array.BinarySearch(a, key, new Comparators.Dotnet(c)));
        public static int binarySearch(int[] a, int key) => norm(System.Array.BinarySearch(a, key));
        public static int binarySearch(char[] a, char key) => norm(System.Array.BinarySearch(a, key));
        private static int norm(int i) => i >= 0 ? i : -(~i) - 1;

        public static bool equals(object[] a, object[] b) => eq(a, b, AbstractCollection.eq);
        public static bool equals(byte[] a, byte[] b) => eq(a, b, (x, y) => x == y);
        public static bool equals(char[] a, char[] b) => eq(a, b, (x, y) => x == y);
        public static bool equals(int[] a, int[] b) => eq(a, b, (x, y) => x == y);
        public static bool equals(long[] a, long[] b) => eq(a, b, (x, y) => x == y);

        private static bool eq<T>(T[] a, T[] b, System.Func<T, T, bool> same)
        {
            if (a == b) return true;
            if (a == null || b == null || a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (!same(a[i], b[i])) return false;
            return true;
        }

        public static int hashCode(object[] a) => a == null ? 0 : a.Aggregate(1, (h, e) => unchecked(31 * h + (e == null ? 0 : java.lang.Object.instancehelper_hashCode(e))));
        public static int hashCode(byte[] a) => a == null ? 0 : a.Aggregate(1, (h, e) => unchecked(31 * h + (sbyte)e));
        public static int hashCode(int[] a) => a == null ? 0 : a.Aggregate(1, (h, e) => unchecked(31 * h + e));

        public static object[] copyOf(object[] a, int newLength) => resize(a, 0, newLength);
        public static byte[] copyOf(byte[] a, int newLength) => resize(a, 0, newLength);
        public static char[] copyOf(char[] a, int newLength) => resize(a, 0, newLength);
        public static int[] copyOf(int[] a, int newLength) => resize(a, 0, newLength);
        public static object[] copyOfRange(object[] a, int from, int to) => resize(a, from, to - from);
        public static byte[] copyOfRange(byte[] a, int from, int to) => resize(a, from, to - from);
        public static char[] copyOfRange(char[] a, int from, int to) => resize(a, from, to - from);

        private static T[] resize<T>(T[] a, int from, int length)
        {
            if (length < 0) throw new java.lang.IllegalArgumentException(from + " > " + (from + length));
            if (from < 0 || from > a.Length) throw new java.lang.ArrayIndexOutOfBoundsException(from);
            var r = (T[])System.Array.CreateInstance(a.GetType().GetElementType(), length);
            System.Array.Copy(a, from, r, 0, System.Math.Min(length, a.Length - from));
            return r;
        }

        public static void fill(object[] a, object val) { for (int i = 0; i < a.Length; i++) a[i] = val; }
        public static void fill(int[] a, int val) { for (int i = 0; i < a.Length; i++) a[i] = val; }
        public static void fill(byte[] a, byte val) { for (int i = 0; i < a.Length; i++) a[i] = val; }
        public static void fill(char[] a, char val) { for (int i = 0; i < a.Length; i++) a[i] = val; }

        public static string toString(object[] a) => a == null ? "null" : "[" + string.Join(", ", a.Select(java.lang.String.valueOf)) + "]";
        public static string toString(int[] a) => a == null ? "null" : "[" + string.Join(", ", a) + "]";

        private sealed class ArrayView : AbstractList, RandomAccess
        {
            private readonly object[] _a;
            internal ArrayView(object[] a) { _a = a ?? throw new java.lang.NullPointerException(); }
            public override int size() => _a.Length;
            public override object get(int index) { checkIndex(index, _a.Length); return _a[index]; }
            public override object set(int index, object element)
            {
                checkIndex(index, _a.Length);
                object old = _a[index];
                _a[index] = element;
                return old;
            }
            public override object[] toArray() => (object[])_a.Clone();
        }
    }
}
