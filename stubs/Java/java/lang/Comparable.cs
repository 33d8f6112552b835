// Stand-in for java.lang.Comparable (the Java class library, served by IKVM in the product). IKVM joins it with
// global::System.IComparable, so implementers also answer IComparable.CompareTo.
using System;

namespace java.lang
{
    public interface Comparable : IComparable
    {
        int compareTo(object o);

        /// <summary>compareTo for any comparable object: Java classes, strings and .NET comparables.</summary>
        public static class __Helper
        {
            public static int compareTo(object self, object other)
            {
                switch (self)
                {
                    case Comparable c: return c.compareTo(other);
                    case string s: return String.instancehelper_compareTo(s, (string)other);
                    case bool b: return b == (bool)other ? 0 : b ? 1 : -1;
                    case IComparable ic: return ic.CompareTo(other);
                    default: throw new ClassCastException(Class.forType(self.GetType()).getName() + " is not Comparable");
                }
            }
        }
    }
}
