// Stand-in for org.osgi.framework.Version (OSGi framework API): major.minor.micro.qualifier, ordered field by field.
namespace org.osgi.framework
{
    public class Version : java.lang.Object, java.lang.Comparable
    {
        public static readonly Version emptyVersion = new Version(0, 0, 0);

        private readonly int _major, _minor, _micro;
        private readonly string _qualifier;

        public Version(int major, int minor, int micro) : this(major, minor, micro, null) { }

        public Version(int major, int minor, int micro, string qualifier)
        {
            _major = major;
            _minor = minor;
            _micro = micro;
            _qualifier = qualifier ?? "";
            if (major < 0 || minor < 0 || micro < 0) throw new java.lang.IllegalArgumentException("negative number");
        }

        public Version(string version)
        {
            string[] parts = version.Trim().Split(new[] { '.' }, 4);
            try
            {
                _major = int.Parse(parts[0]);
                _minor = parts.Length > 1 ? int.Parse(parts[1]) : 0;
                _micro = parts.Length > 2 ? int.Parse(parts[2]) : 0;
            }
            catch (global::System.FormatException)
            {
                throw new java.lang.IllegalArgumentException("invalid format: " + version);
            }
            _qualifier = parts.Length > 3 ? parts[3] : "";
            if (_major < 0 || _minor < 0 || _micro < 0) throw new java.lang.IllegalArgumentException("negative number");
        }

        public static Version parseVersion(string version) =>
            version == null || version.Trim().Length == 0 ? emptyVersion : new Version(version);

        public int getMajor() => _major;
        public int getMinor() => _minor;
        public string getQualifier() => _qualifier;

        public int compareTo(object other)
        {
            var v = (Version)other;
            if (_major != v._major) return _major - v._major;
            if (_minor != v._minor) return _minor - v._minor;
            if (_micro != v._micro) return _micro - v._micro;
            return string.CompareOrdinal(_qualifier, v._qualifier);
        }

        int global::System.IComparable.CompareTo(object other) => compareTo(other);

        public override bool equals(object obj) => obj is Version v && compareTo(v) == 0;
        public override int hashCode() => (_major << 24) + (_minor << 16) + (_micro << 8) + _qualifier.GetHashCode();
        public override string toString() => _major + "." + _minor + "." + _micro + (_qualifier.Length == 0 ? "" : "." + _qualifier);
    }
}
