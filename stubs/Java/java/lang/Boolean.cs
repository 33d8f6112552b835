// Stand-in for java.lang.Boolean (the Java class library, served by IKVM in the product).
using System;

namespace java.lang
{
    [Serializable]
    public sealed class Boolean : Object, Comparable
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        public static readonly Class TYPE = Class.forType(typeof(bool));

        private readonly bool _value;

        public Boolean(bool value) { _value = value; }
        public Boolean(string s) { _value = parseBoolean(s); }

        public static Boolean valueOf(bool b) => b ? TRUE : FALSE;
        public static Boolean valueOf(string s) => parseBoolean(s) ? TRUE : FALSE;
        public static bool parseBoolean(string s) => s != null && s.Equals("true", StringComparison.OrdinalIgnoreCase);
        public static bool getBoolean(string name) => parseBoolean(System.getProperty(name));
        public static string toString(bool b) => b ? "true" : "false";
        public static int compare(bool x, bool y) => x == y ? 0 : x ? 1 : -1;

        public bool booleanValue() => _value;

        public override bool equals(object obj) => obj is Boolean other && other._value == _value;
        public override int hashCode() => _value ? 1231 : 1237;
        public override string toString() => toString(_value);
        public int compareTo(object o) => compare(_value, ((Boolean)o)._value);
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
