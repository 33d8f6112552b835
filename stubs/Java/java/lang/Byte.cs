// Stand-in for java.lang.Byte (the Java class library, served by IKVM in the product). Java bytes are signed; IKVM
// gives them to .NET code as global::System.Byte, as here.
using System;

namespace java.lang
{
    [Serializable]
    public sealed class Byte : Number, Comparable
    {
        public const sbyte MAX_VALUE = sbyte.MaxValue;
        public const sbyte MIN_VALUE = sbyte.MinValue;
        public static readonly Class TYPE = Class.forType(typeof(byte));

        private readonly byte _value;

        public Byte(byte value) { _value = value; }

        public static Byte valueOf(byte b) => new Byte(b);
        public static string toString(byte b) => Number.toString((sbyte)b, 10);

        public override int intValue() => (sbyte)_value;
        public override long longValue() => (sbyte)_value;
        public override float floatValue() => (sbyte)_value;
        public override double doubleValue() => (sbyte)_value;
        public override byte byteValue() => _value;

        public override bool equals(object obj) => obj is Byte other && other._value == _value;
        public override int hashCode() => (sbyte)_value;
        public override string toString() => toString(_value);
        public int compareTo(object o) => (sbyte)_value - (sbyte)((Byte)o)._value;
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
