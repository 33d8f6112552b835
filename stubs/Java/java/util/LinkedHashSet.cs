// Stand-in for java.util.LinkedHashSet (the Java class library, served by IKVM in the product); HashSet here
// already keeps insertion order.
using System;

namespace java.util
{
    [Serializable]
    public class LinkedHashSet : HashSet
    {
        public LinkedHashSet() { }
        public LinkedHashSet(int initialCapacity) : base(initialCapacity) { }
        public LinkedHashSet(Collection c) : base(c) { }
    }
}
