// Stand-in for java.text.DateFormat (the Java class library, served by IKVM in the product): the locale's date and
// time styles come from its culture's patterns, turned into SimpleDateFormat patterns.
namespace java.text
{
    public abstract class DateFormat : java.lang.Object
    {
        public const int FULL = 0, LONG = 1, MEDIUM = 2, SHORT = 3, DEFAULT = MEDIUM;

        public abstract string format(object obj);

        public abstract java.util.Date parse(string source);

        public abstract java.util.Calendar getCalendar();

        public static DateFormat getDateInstance(int style, java.util.Locale aLocale) =>
            new SimpleDateFormat(datePattern(style, aLocale), aLocale);

        public static DateFormat getTimeInstance(int style, java.util.Locale aLocale) =>
            new SimpleDateFormat(timePattern(style, aLocale), aLocale);

        public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle, java.util.Locale aLocale) =>
            new SimpleDateFormat(datePattern(dateStyle, aLocale) + " " + timePattern(timeStyle, aLocale), aLocale);

        public static DateFormat getDateTimeInstance() => getDateTimeInstance(DEFAULT, DEFAULT, java.util.Locale.getDefault());

        private static string datePattern(int style, java.util.Locale locale)
        {
            var info = locale.toCulture().DateTimeFormat;
            switch (style)
            {
                case SHORT: return toJava(info.ShortDatePattern);
                case MEDIUM: return toJava(info.ShortDatePattern.Replace("MM", "M").Replace("M", "MMM"));
                default: return toJava(info.LongDatePattern);
            }
        }

        private static string timePattern(int style, java.util.Locale locale)
        {
            var info = locale.toCulture().DateTimeFormat;
            return toJava(style == SHORT ? info.ShortTimePattern : info.LongTimePattern);
        }

        // A .NET custom date pattern in SimpleDateFormat letters (ddd -> EEE, tt -> a, f -> S, \x -> 'x').
        internal static string toJava(string net)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < net.Length; i++)
            {
                char c = net[i];
                int run = 1;
                while (i + run < net.Length && net[i + run] == c && char.IsLetter(c)) run++;
                switch (c)
                {
                    case 'd': sb.Append(run <= 2 ? new string('d', run) : run == 3 ? "EEE" : "EEEE"); break;
                    case 't': sb.Append('a'); break;
                    case 'f': case 'F': sb.Append('S', run); break;
                    case 'g': sb.Append('G'); break;
                    case 'K': case 'z': sb.Append('Z'); break;
                    case '\'': case '"':
                        int end = net.IndexOf(c, i + 1);
                        if (end < 0) end = net.Length;
                        sb.Append('\'').Append(net, i + 1, end - i - 1).Append('\'');
                        run = end - i + 1;
                        break;
                    case '\\':
                        if (i + 1 < net.Length) sb.Append('\'').Append(net[i + 1]).Append('\'');
                        run = 2;
                        break;
                    default:
                        if (char.IsLetter(c) && "yMHhms".IndexOf(c) < 0) sb.Append('\'').Append(c, run).Append('\'');
                        else sb.Append(c, run);
                        break;
                }
                i += run - 1;
            }
            return sb.ToString();
        }
    }
}
