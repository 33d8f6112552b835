// Stand-in for java.lang.Integer (the Java class library, served by IKVM in the product).
using System;

namespace java.lang
{
    [Serializable]
    public sealed class Integer : Number, Comparable
    {
        public const int MAX_VALUE = int.MaxValue;
        public const int MIN_VALUE = int.MinValue;
        public static readonly Class TYPE = Class.forType(typeof(int));

        private readonly int _value;

        public Integer(int value) { _value = value; }
        public Integer(string s) { _value = parseInt(s); }

        public static Integer valueOf(int i) => new Integer(i);
        public static Integer valueOf(string s) => new Integer(parseInt(s));
        public static Integer valueOf(string s, int radix) => new Integer(parseInt(s, radix));
        public static int parseInt(string s) => parseInt(s, 10);
        public static int parseInt(string s, int radix) => (int)parse(s, radix, MIN_VALUE, MAX_VALUE);
        public static Integer decode(string s) => new Integer((int)Long.decode(s).longValue());
        public static string toString(int i) => toString(i, 10);
        public static string toString(int i, int radix) => toString((long)i, radix);
        public static string toHexString(int i) => toUnsignedString((uint)i, 4);
        public static string toBinaryString(int i) => toUnsignedString((uint)i, 1);
        public static int compare(int x, int y) => x < y ? -1 : x == y ? 0 : 1;
        public static int signum(int i) => global::System.Math.Sign(i);
        public static int sum(int a, int b) => a + b;
        public static int max(int a, int b) => global::System.Math.Max(a, b);
        public static int min(int a, int b) => global::System.Math.Min(a, b);

        public override int intValue() => _value;
        public override long longValue() => _value;
        public override float floatValue() => _value;
        public override double doubleValue() => _value;

        public override bool equals(object obj) => obj is Integer other && other._value == _value;
        public override int hashCode() => _value;
        public override string toString() => toString(_value);
        public int compareTo(object o) => compare(_value, ((Integer)o)._value);
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
