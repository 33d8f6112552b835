// Stand-in for java.util.UUID (the Java class library, served by IKVM in the product), over System.Guid.
using System;

namespace java.util
{
    [Serializable]
    public sealed class UUID : java.lang.Object, java.lang.Comparable
    {
        private readonly Guid _guid;

        private UUID(Guid guid) { _guid = guid; }

        public static UUID randomUUID() => new UUID(Guid.NewGuid());

        /// <summary>Five dash-separated hex groups, as Java accepts them.</summary>
        public static UUID fromString(string name)
        {
            var parts = name.Split('-');
            if (parts.Length != 5) throw new java.lang.IllegalArgumentException("Invalid UUID string: " + name);
            try
            {
                long a = Convert.ToInt64(parts[0], 16), b = Convert.ToInt64(parts[1], 16), c = Convert.ToInt64(parts[2], 16),
                     d = Convert.ToInt64(parts[3], 16), e = Convert.ToInt64(parts[4], 16);
                string canonical = string.Format("{0:x8}-{1:x4}-{2:x4}-{3:x4}-{4:x12}", a & 0xffffffffL, b & 0xffff, c & 0xffff, d & 0xffff, e & 0xffffffffffffL);
                return new UUID(Guid.Parse(canonical));
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException)
            {
                throw new java.lang.IllegalArgumentException("Invalid UUID string: " + name);
            }
        }

        public override string toString() => _guid.ToString("D");
        public override bool equals(object obj) => obj is UUID u && u._guid == _guid;
        public override int hashCode() => _guid.GetHashCode();
        public int compareTo(object o) => string.CompareOrdinal(toString(), ((UUID)o).toString());
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
