// Stand-in for java.lang.Short (the Java class library, served by IKVM in the product).
using System;

namespace java.lang
{
    [Serializable]
    public sealed class Short : Number, Comparable
    {
        public const short MAX_VALUE = short.MaxValue;
        public const short MIN_VALUE = short.MinValue;
        public static readonly Class TYPE = Class.forType(typeof(short));

        private readonly short _value;

        public Short(short value) { _value = value; }

        public static Short valueOf(short s) => new Short(s);
        public static Short valueOf(string s) => new Short(parseShort(s));
        public static short parseShort(string s) => parseShort(s, 10);
        public static short parseShort(string s, int radix) => (short)parse(s, radix, MIN_VALUE, MAX_VALUE);
        public static string toString(short s) => Number.toString(s, 10);

        public override int intValue() => _value;
        public override long longValue() => _value;
        public override float floatValue() => _value;
        public override double doubleValue() => _value;
        public override short shortValue() => _value;

        public override bool equals(object obj) => obj is Short other && other._value == _value;
        public override int hashCode() => _value;
        public override string toString() => toString(_value);
        public int compareTo(object o) => _value - ((Short)o)._value;
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
