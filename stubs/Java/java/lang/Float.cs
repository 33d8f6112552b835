// Stand-in for java.lang.Float (the Java class library, served by IKVM in the product).
using System;
using System.Globalization;

namespace java.lang
{
    [Serializable]
    public sealed class Float : Number, Comparable
    {
        public const float MAX_VALUE = float.MaxValue;
        public static readonly Class TYPE = Class.forType(typeof(float));

        private readonly float _value;

        public Float(float value) { _value = value; }

        public static Float valueOf(float f) => new Float(f);
        public static Float valueOf(string s) => new Float(parseFloat(s));
        public static float parseFloat(string s) => (float)Double.parseDouble(s);
        public static string toString(float f) => Double.format(f, f.ToString("R", CultureInfo.InvariantCulture));
        public static int compare(float a, float b) => a.CompareTo(b);
        public static bool isNaN(float f) => float.IsNaN(f);

        public override int intValue() => (int)_value;
        public override long longValue() => (long)_value;
        public override float floatValue() => _value;
        public override double doubleValue() => _value;

        public override bool equals(object obj) => obj is Float other && other._value.Equals(_value);
        public override int hashCode() => BitConverter.ToInt32(BitConverter.GetBytes(_value), 0);
        public override string toString() => toString(_value);
        public int compareTo(object o) => compare(_value, ((Float)o)._value);
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
