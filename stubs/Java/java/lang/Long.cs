// Stand-in for java.lang.Long (the Java class library, served by IKVM in the product).
using System;

namespace java.lang
{
    [Serializable]
    public sealed class Long : Number, Comparable
    {
        public const long MAX_VALUE = long.MaxValue;
        public const long MIN_VALUE = long.MinValue;
        public static readonly Class TYPE = Class.forType(typeof(long));

        private readonly long _value;

        public Long(long value) { _value = value; }
        public Long(string s) { _value = parseLong(s); }

        public static Long valueOf(long l) => new Long(l);
        public static Long valueOf(string s) => new Long(parseLong(s));
        public static Long valueOf(string s, int radix) => new Long(parseLong(s, radix));
        public static long parseLong(string s) => parseLong(s, 10);
        public static long parseLong(string s, int radix) => parse(s, radix, MIN_VALUE, MAX_VALUE);
        public static Long decode(string s)
        {
            if (s == null || s.Length == 0) throw new NumberFormatException("Zero length string");
            int i = 0;
            string sign = "";
            if (s[0] == '-' || s[0] == '+') { sign = s[0] == '-' ? "-" : ""; i = 1; }
            int radix = 10;
            if (string.CompareOrdinal(s, i, "0x", 0, 2) == 0 || string.CompareOrdinal(s, i, "0X", 0, 2) == 0) { radix = 16; i += 2; }
            else if (string.CompareOrdinal(s, i, "#", 0, 1) == 0) { radix = 16; i += 1; }
            else if (s.Length > i + 1 && s[i] == '0') { radix = 8; i += 1; }
            return new Long(parseLong(sign + s.Substring(i), radix));
        }
        public static string toString(long l) => toString(l, 10);
        public static string toString(long l, int radix) => Number.toString(l, radix);
        public static string toHexString(long l) => toUnsignedString((ulong)l, 4);
        public static string toBinaryString(long l) => toUnsignedString((ulong)l, 1);
        public static int compare(long x, long y) => x < y ? -1 : x == y ? 0 : 1;
        public static int signum(long l) => global::System.Math.Sign(l);

        public override int intValue() => (int)_value;
        public override long longValue() => _value;
        public override float floatValue() => _value;
        public override double doubleValue() => _value;

        public override bool equals(object obj) => obj is Long other && other._value == _value;
        public override int hashCode() => (int)(_value ^ (long)((ulong)_value >> 32));
        public override string toString() => toString(_value);
        public int compareTo(object o) => compare(_value, ((Long)o)._value);
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
