// Stand-in for java.util.EnumSet (the Java class library, served by IKVM in the product): a set of constants of one
// enum class, iterated in ordinal order.
using System;

namespace java.util
{
    [Serializable]
    public class EnumSet : TreeSet
    {
        private EnumSet() : base(Comparators.Natural.Instance) { }

        public static EnumSet allOf(java.lang.Class elementType)
        {
            var set = new EnumSet();
            foreach (var e in java.lang.Enum.constants(elementType.type())) set.add(e);
            return set;
        }
    }
}
