// Stand-in for java.lang.Double (the Java class library, served by IKVM in the product).
using System;
using System.Globalization;

namespace java.lang
{
    [Serializable]
    public sealed class Double : Number, Comparable
    {
        public const double MAX_VALUE = double.MaxValue;
        public const double MIN_VALUE = double.Epsilon;
        public const double NaN = double.NaN;
        public const double POSITIVE_INFINITY = double.PositiveInfinity;
        public const double NEGATIVE_INFINITY = double.NegativeInfinity;
        public static readonly Class TYPE = Class.forType(typeof(double));

        private readonly double _value;

        public Double(double value) { _value = value; }
        public Double(string s) { _value = parseDouble(s); }

        public static Double valueOf(double d) => new Double(d);
        public static Double valueOf(string s) => new Double(parseDouble(s));

        public static double parseDouble(string s)
        {
            if (s == null) throw new NullPointerException();
            string t = String.instancehelper_trim(s);
            if (t.Length > 0 && "dDfF".IndexOf(t[t.Length - 1]) >= 0) t = t.Substring(0, t.Length - 1);
            switch (t)
            {
                case "NaN": return double.NaN;
                case "Infinity": case "+Infinity": return double.PositiveInfinity;
                case "-Infinity": return double.NegativeInfinity;
            }
            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            throw new NumberFormatException("For input string: \"" + s + "\"");
        }

        /// <summary>Java's decimal form: plain digits with at least one fraction digit between 10^-3 and 10^7,
        /// otherwise d.dddE±n.</summary>
        public static string toString(double d) => format(d, d.ToString("R", CultureInfo.InvariantCulture));

        internal static string format(double d, string roundTrip)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            if (d == 0) return 1 / d < 0 ? "-0.0" : "0.0";
            double abs = global::System.Math.Abs(d);
            if (abs >= 1e-3 && abs < 1e7)
            {
                string s = decimal.Parse(roundTrip, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                return s.IndexOf('.') < 0 ? s + ".0" : s;
            }
            int e = roundTrip.IndexOfAny(new[] { 'E', 'e' });
            string mantissa = e < 0 ? roundTrip : roundTrip.Substring(0, e);
            int exponent = e < 0 ? 0 : int.Parse(roundTrip.Substring(e + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
            // Normalise to one digit before the point.
            bool neg = mantissa.StartsWith("-");
            string digits = (neg ? mantissa.Substring(1) : mantissa);
            int point = digits.IndexOf('.');
            string all = digits.Replace(".", "");
            int intLen = point < 0 ? digits.Length : point;
            int lead = 0;
            while (lead < all.Length - 1 && all[lead] == '0') lead++;
            exponent += intLen - 1 - lead;
            all = all.Substring(lead).TrimEnd('0');
            if (all.Length == 0) all = "0";
            string frac = all.Length > 1 ? all.Substring(1) : "0";
            return (neg ? "-" : "") + all[0] + "." + frac + "E" + exponent;
        }

        public static bool isNaN(double d) => double.IsNaN(d);
        public static int compare(double a, double b) => a.CompareTo(b);
        public static long doubleToLongBits(double d) => double.IsNaN(d) ? 0x7ff8000000000000L : BitConverter.DoubleToInt64Bits(d);

        public bool isNaN() => double.IsNaN(_value);
        public override int intValue() => (int)_value;
        public override long longValue() => (long)_value;
        public override float floatValue() => (float)_value;
        public override double doubleValue() => _value;

        public override bool equals(object obj) => obj is Double other && doubleToLongBits(other._value) == doubleToLongBits(_value);
        public override int hashCode() { long b = doubleToLongBits(_value); return (int)(b ^ (long)((ulong)b >> 32)); }
        public override string toString() => toString(_value);
        public int compareTo(object o) => compare(_value, ((Double)o)._value);
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
