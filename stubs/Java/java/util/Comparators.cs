// Part of the stand-in for java.util.Comparator (the Java class library, served by IKVM in the product): the
// comparators the default and static methods return.
namespace java.util
{
    internal static class Comparators
    {
        internal abstract class Base : java.lang.Object, Comparator
        {
            public abstract int compare(object o1, object o2);
            public Comparator reversed() => Comparator.__n0fc25931f46fc65a052dbe47(this);
            public Comparator thenComparing(Comparator other) => Comparator.__n992a14a2cb15bee3f22bad92(this, other);
            public Comparator thenComparing(function.Function k, Comparator c) => Comparator.__n992a14a2cb15bee3f22bad92(this, k, c);
            public Comparator thenComparing(function.Function k) => Comparator.__n992a14a2cb15bee3f22bad92(this, k);
            public Comparator thenComparingInt(function.ToIntFunction k) => Comparator.__nb04b953c84fde04b7646fdaf(this, k);
            public Comparator thenComparingLong(function.ToLongFunction k) => Comparator.__na9863834c1fecd6e3862a9ac(this, k);
            public Comparator thenComparingDouble(function.ToDoubleFunction k) => Comparator.__nf585929e0bbd59de4c59f838(this, k);
        }

        internal sealed class Natural : Base
        {
            internal static readonly Natural Instance = new Natural();
            public override int compare(object a, object b) => java.lang.Comparable.__Helper.compareTo(a, b);
        }

        internal sealed class Reversed : Base
        {
            private readonly Comparator _c;
            internal Reversed(Comparator c) { _c = c; }
            public override int compare(object a, object b) => _c.compare(b, a);
        }

        internal sealed class Then : Base
        {
            private readonly Comparator _first, _second;
            internal Then(Comparator first, Comparator second) { _first = first; _second = second; }
            public override int compare(object a, object b)
            {
                int r = _first.compare(a, b);
                return r != 0 ? r : _second.compare(a, b);
            }
        }

        internal sealed class ByKey : Base
        {
            private readonly System.Func<object, object, int> _f;
            internal ByKey(System.Func<object, object, int> f) { _f = f; }
            public override int compare(object a, object b) => _f(a, b);
        }

        /// <summary>A .NET comparer over a Java comparator (natural order when it is null).</summary>
        internal sealed class Dotnet : System.Collections.Generic.IComparer<object>
        {
            private readonly Comparator _c;
            internal Dotnet(Comparator c) { _c = c; }
            public int Compare(object a, object b) => _c == null ? java.lang.Comparable.__Helper.compareTo(a, b) : _c.compare(a, b);
        }
    }
}
