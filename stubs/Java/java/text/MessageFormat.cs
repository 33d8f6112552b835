// Stand-in for java.text.MessageFormat (the Java class library, served by IKVM in the product): Java's pattern
// syntax ('' is a quote, '...' quotes text, {n[,type[,style]]} formats argument n) in the default locale.
using System.Text;

namespace java.text
{
    public class MessageFormat : java.lang.Object
    {
        public static string format(string pattern, params object[] arguments)
        {
            var locale = java.util.Locale.getDefault();
            var sb = new StringBuilder(pattern.Length + 16);
            bool quoted = false;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'') { sb.Append('\''); i++; }
                    else quoted = !quoted;
                }
                else if (c == '{' && !quoted)
                {
                    int end = closing(pattern, i);
                    if (end < 0) throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
                    string[] parts = pattern.Substring(i + 1, end - i - 1).Split(new[] { ',' }, 3);
                    if (!int.TryParse(parts[0].Trim(), out int index) || index < 0)
                        throw new java.lang.IllegalArgumentException("can't parse argument number: " + parts[0]);
                    if (arguments == null || index >= arguments.Length) sb.Append('{').Append(index).Append('}');
                    else sb.Append(formatArgument(arguments[index], parts.Length > 1 ? parts[1].Trim() : null, parts.Length > 2 ? parts[2].Trim() : null, locale));
                    i = end;
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        private static int closing(string pattern, int open)
        {
            int depth = 0;
            for (int i = open; i < pattern.Length; i++)
            {
                if (pattern[i] == '{') depth++;
                else if (pattern[i] == '}' && --depth == 0) return i;
            }
            return -1;
        }

        private static string formatArgument(object arg, string type, string style, java.util.Locale locale)
        {
            if (arg == null) return "null";
            switch (type)
            {
                case null:
                    if (arg is java.lang.Number n) return NumberFormat.getNumberInstance(locale).format(n.doubleValue());
                    if (arg is java.util.Date) return DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT, locale).format(arg);
                    return arg as string ?? java.lang.String.valueOf(arg);
                case "number":
                    double d = arg is java.lang.Number num ? num.doubleValue() : System.Convert.ToDouble(arg, System.Globalization.CultureInfo.InvariantCulture);
                    switch (style)
                    {
                        case null: return NumberFormat.getNumberInstance(locale).format(d);
                        case "integer": return NumberFormat.getIntegerInstance(locale).format(d);
                        case "percent": return NumberFormat.getPercentInstance(locale).format(d);
                        case "currency": return NumberFormat.getCurrencyInstance(locale).format(d);
                        default: return d.ToString(style, locale.toCulture());
                    }
                case "date":
                case "time":
                    int s = style == "short" ? DateFormat.SHORT : style == "long" ? DateFormat.LONG : style == "full" ? DateFormat.FULL : DateFormat.MEDIUM;
                    if (style != null && style != "short" && style != "medium" && style != "long" && style != "full")
                        return new SimpleDateFormat(style, locale).format(arg);
                    return (type == "date" ? DateFormat.getDateInstance(s, locale) : DateFormat.getTimeInstance(s, locale)).format(arg);
                default:
                    throw new java.lang.IllegalArgumentException("unknown format type: " + type);
            }
        }
    }
}
