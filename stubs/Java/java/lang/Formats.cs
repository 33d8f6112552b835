// Part of the stand-in for java.lang.String (the Java class library, served by IKVM in the product): the printf-style
// formatting of String.format (%[index$][flags][width][.precision]conversion for s S d x X o f e g c b h n %).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace java.lang
{
    internal static class Formats
    {
        private static readonly Regex Spec = new Regex(@"%(\d+\$|<)?([-#+ 0,(]*)(\d+)?(\.\d+)?([a-zA-Z%])");

        internal static string format(java.util.Locale locale, string format, object[] args)
        {
            CultureInfo culture = locale == null ? CultureInfo.CurrentCulture : locale.toCulture();
            var sb = new global::System.Text.StringBuilder();
            int pos = 0, ordinary = 0, last = -1;
            foreach (Match m in Spec.Matches(format))
            {
                sb.Append(format, pos, m.Index - pos);
                pos = m.Index + m.Length;
                char conv = m.Groups[5].Value[0];
                if (conv == 'n') { sb.Append(global::System.Environment.NewLine); continue; }
                if (conv == '%') { sb.Append(pad("%", m.Groups[2].Value, m.Groups[3].Value)); continue; }
                int index = m.Groups[1].Value == "<" ? last : m.Groups[1].Success ? int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1 : ordinary++;
                if (args == null || index < 0 || index >= args.Length) throw new java.util.MissingFormatArgumentException("Format specifier '" + m.Value + "'");
                last = index;
                sb.Append(pad(convert(conv, m.Groups[2].Value, m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1)) : -1, args[index], culture),
                    m.Groups[2].Value, m.Groups[3].Value));
            }
            sb.Append(format, pos, format.Length - pos);
            return sb.ToString();
        }

        private static string convert(char conv, string flags, int precision, object arg, CultureInfo culture)
        {
            switch (char.ToLowerInvariant(conv))
            {
                case 's':
                    string s = String.valueOf(arg);
                    if (precision >= 0 && s.Length > precision) s = s.Substring(0, precision);
                    return conv == 'S' ? s.ToUpper(culture) : s;
                case 'b': return arg == null ? "false" : arg is bool b ? String.valueOf(b) : arg is Boolean jb ? jb.toString() : "true";
                case 'c': return arg is Character ch ? ch.toString() : arg is int code ? ((char)code).ToString() : String.valueOf(arg);
                case 'h': return arg == null ? "null" : Integer.toHexString(Object.instancehelper_hashCode(arg));
                case 'd':
                    long l = integral(arg);
                    string d = flags.Contains(",") ? global::System.Math.Abs((decimal)l).ToString("N0", culture) : global::System.Math.Abs((decimal)l).ToString(CultureInfo.InvariantCulture);
                    return sign(l < 0, d, flags);
                case 'x':
                case 'o':
                    long v = integral(arg);
                    ulong bits = arg is int || arg is Integer ? (uint)v : arg is short || arg is Short ? (ushort)v : arg is byte || arg is Byte ? (byte)v : (ulong)v;
                    string r = conv == 'o' ? Number.toUnsignedString(bits, 3) : Number.toUnsignedString(bits, 4);
                    if (flags.Contains("#")) r = (conv == 'o' ? "0" : "0x") + r;
                    return conv == 'X' ? r.ToUpperInvariant() : r;
                case 'f':
                case 'e':
                case 'g':
                    double f = floating(arg);
                    int p = precision < 0 ? 6 : precision;
                    string fmt = char.ToLowerInvariant(conv) == 'f' ? (flags.Contains(",") ? "N" : "F") + p : char.ToLowerInvariant(conv) == 'e' ? "0." + new string('0', p) + "e+00" : "G" + global::System.Math.Max(1, p);
                    string fs = global::System.Math.Abs(f).ToString(fmt, culture);
                    return sign(f < 0, conv == 'E' || conv == 'G' ? fs.ToUpperInvariant() : fs, flags);
                default:
                    throw new java.util.UnknownFormatConversionException(conv.ToString());
            }
        }

        private static string sign(bool negative, string digits, string flags) =>
            negative ? (flags.Contains("(") ? "(" + digits + ")" : "-" + digits) : flags.Contains("+") ? "+" + digits : flags.Contains(" ") ? " " + digits : digits;

        private static long integral(object arg)
        {
            switch (arg)
            {
                case Number n: return n.longValue();
                case int i: return i;
                case long l: return l;
                case short s: return s;
                case byte b: return (sbyte)b;
                default: throw new java.util.IllegalFormatConversionException("d != " + Object.instancehelper_getClass(arg).getName());
            }
        }

        private static double floating(object arg)
        {
            switch (arg)
            {
                case Number n: return n.doubleValue();
                case double d: return d;
                case float f: return f;
                default: throw new java.util.IllegalFormatConversionException("f != " + Object.instancehelper_getClass(arg).getName());
            }
        }

        private static string pad(string s, string flags, string width)
        {
            if (width.Length == 0) return s;
            int w = int.Parse(width);
            if (s.Length >= w) return s;
            if (flags.Contains("-")) return s.PadRight(w);
            if (flags.Contains("0"))
            {
                int signLen = s.Length > 0 && (s[0] == '-' || s[0] == '+' || s[0] == ' ' || s[0] == '(') ? 1 : 0;
                if (s.StartsWith("0x")) signLen = 2;
                return s.Substring(0, signLen) + new string('0', w - s.Length) + s.Substring(signLen);
            }
            return s.PadLeft(w);
        }
    }
}
