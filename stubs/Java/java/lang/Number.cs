// Stand-in for java.lang.Number (the Java class library, served by IKVM in the product).
using System;

namespace java.lang
{
    [Serializable]
    public abstract class Number : Object
    {
        public abstract int intValue();
        public abstract long longValue();
        public abstract float floatValue();
        public abstract double doubleValue();
        public virtual short shortValue() => (short)intValue();
        public virtual byte byteValue() => (byte)intValue();

        /// <summary>Java's integer parsing: optional sign, digits of the radix, no blanks, range checked.</summary>
        internal static long parse(string s, int radix, long min, long max)
        {
            if (s == null) throw new NumberFormatException("null");
            int i = 0;
            bool negative = false;
            if (s.Length > 0 && (s[0] == '-' || s[0] == '+')) { negative = s[0] == '-'; i = 1; }
            if (i >= s.Length) throw new NumberFormatException("For input string: \"" + s + "\"");
            decimal value = 0;
            for (; i < s.Length; i++)
            {
                int d = Character.digit(s[i], radix);
                if (d < 0) throw new NumberFormatException("For input string: \"" + s + "\"");
                value = value * radix + d;
                if (value > (decimal)max + 1) throw new NumberFormatException("For input string: \"" + s + "\"");
            }
            if (negative) value = -value;
            if (value < min || value > max) throw new NumberFormatException("For input string: \"" + s + "\"");
            return (long)value;
        }

        internal static string toString(long value, int radix)
        {
            if (radix == 10) return value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            if (value == 0) return "0";
            bool negative = value < 0;
            var chars = new global::System.Text.StringBuilder();
            decimal v = global::System.Math.Abs((decimal)value);
            while (v > 0)
            {
                chars.Insert(0, Character.forDigit((int)(v % radix), radix));
                v = decimal.Truncate(v / radix);
            }
            if (negative) chars.Insert(0, '-');
            return chars.ToString();
        }

        internal static string toUnsignedString(ulong value, int shift)
        {
            if (value == 0) return "0";
            var chars = new global::System.Text.StringBuilder();
            ulong mask = (1UL << shift) - 1;
            while (value != 0)
            {
                chars.Insert(0, Character.forDigit((int)(value & mask), 1 << shift));
                value >>= shift;
            }
            return chars.ToString();
        }
    }
}
