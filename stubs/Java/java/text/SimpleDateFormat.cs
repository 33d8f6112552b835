// Stand-in for java.text.SimpleDateFormat (the Java class library, served by IKVM in the product): Java's pattern
// letters (G y M d E a H k K h m s S z Z and '...' quoting), formatting and lenient parsing in the default time zone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace java.text
{
    public class SimpleDateFormat : DateFormat
    {
        private readonly string _pattern;
        private readonly java.util.Locale _locale;
        private readonly DateTimeFormatInfo _info;
        private java.util.TimeZone _zone = java.util.TimeZone.getDefault();
        // Pattern letters with their counts; literal text has letter '\0'.
        private readonly List<KeyValuePair<char, string>> _tokens = new List<KeyValuePair<char, string>>();

        public SimpleDateFormat(string pattern) : this(pattern, java.util.Locale.getDefault()) { }

        public SimpleDateFormat(string pattern, java.util.Locale locale)
        {
            if (pattern == null || locale == null) throw new java.lang.NullPointerException();
            _pattern = pattern;
            _locale = locale;
            _info = locale.toCulture().DateTimeFormat;
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    int end = i + 1;
                    var lit = new StringBuilder();
                    while (true)
                    {
                        if (end >= pattern.Length) throw new java.lang.IllegalArgumentException("Unterminated quote");
                        if (pattern[end] == '\'')
                        {
                            if (end + 1 < pattern.Length && pattern[end + 1] == '\'') { lit.Append('\''); end += 2; continue; }
                            break;
                        }
                        lit.Append(pattern[end++]);
                    }
                    literal(end == i + 1 ? "'" : lit.ToString());
                    i = end;
                }
                else if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
                {
                    if ("GyMdEaHkKhmsSzZ".IndexOf(c) < 0) throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
                    int run = 1;
                    while (i + run < pattern.Length && pattern[i + run] == c) run++;
                    _tokens.Add(new KeyValuePair<char, string>(c, new string(c, run)));
                    i += run - 1;
                }
                else literal(c.ToString());
            }
        }

        private void literal(string s)
        {
            int last = _tokens.Count - 1;
            if (last >= 0 && _tokens[last].Key == '\0') _tokens[last] = new KeyValuePair<char, string>('\0', _tokens[last].Value + s);
            else _tokens.Add(new KeyValuePair<char, string>('\0', s));
        }

        public virtual string toPattern() => _pattern;

        public virtual void setTimeZone(java.util.TimeZone zone) => _zone = zone;

        public override java.util.Calendar getCalendar() => java.util.Calendar.getInstance(_locale);

        public override string format(object obj)
        {
            // A number is taken as milliseconds since 1970, as Java's DateFormat does.
            if (!(obj is java.util.Date) && !(obj is java.lang.Number)) throw new java.lang.IllegalArgumentException("Cannot format given Object as a Date");
            long ms = obj is java.lang.Number number ? number.longValue() : ((java.util.Date)obj).getTime();
            int offset = _zone.getOffset(ms);
            DateTime t = new DateTime(1970, 1, 1).AddMilliseconds(ms + offset);
            var sb = new StringBuilder();
            foreach (var token in _tokens)
            {
                int n = token.Value.Length;
                switch (token.Key)
                {
                    case '\0': sb.Append(token.Value); break;
                    case 'G': sb.Append(t.Year > 0 ? "AD" : "BC"); break;
                    case 'y': sb.Append(n == 2 ? (t.Year % 100).ToString("00") : t.Year.ToString(new string('0', n))); break;
                    case 'M': sb.Append(n >= 4 ? _info.MonthNames[t.Month - 1] : n == 3 ? _info.AbbreviatedMonthNames[t.Month - 1] : pad(t.Month, n)); break;
                    case 'd': sb.Append(pad(t.Day, n)); break;
                    case 'E': sb.Append(n >= 4 ? _info.DayNames[(int)t.DayOfWeek] : _info.AbbreviatedDayNames[(int)t.DayOfWeek]); break;
                    case 'a': sb.Append(new DateFormatSymbols(_locale).getAmPmStrings()[t.Hour < 12 ? 0 : 1]); break;
                    case 'H': sb.Append(pad(t.Hour, n)); break;
                    case 'k': sb.Append(pad(t.Hour == 0 ? 24 : t.Hour, n)); break;
                    case 'K': sb.Append(pad(t.Hour % 12, n)); break;
                    case 'h': sb.Append(pad(t.Hour % 12 == 0 ? 12 : t.Hour % 12, n)); break;
                    case 'm': sb.Append(pad(t.Minute, n)); break;
                    case 's': sb.Append(pad(t.Second, n)); break;
                    case 'S': sb.Append(pad(t.Millisecond, n)); break;
                    case 'z': sb.Append(_zone.getID()); break;
                    case 'Z':
                        TimeSpan off = TimeSpan.FromMilliseconds(offset);
                        sb.Append(off < TimeSpan.Zero ? '-' : '+').Append(Math.Abs(off.Hours).ToString("00")).Append(Math.Abs(off.Minutes).ToString("00"));
                        break;
                }
            }
            return sb.ToString();
        }

        private static string pad(int value, int width) => value.ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');

        // Lenient, as Java's default: out-of-range fields roll over. Text after the pattern is ignored.
        public override java.util.Date parse(string source)
        {
            int pos = 0, year = 1970, month = 1, day = 1, hour = 0, minute = 0, second = 0, milli = 0, ampm = -1;
            bool hour12 = false;
            for (int k = 0; k < _tokens.Count; k++)
            {
                var token = _tokens[k];
                int n = token.Value.Length;
                if (token.Key == '\0')
                {
                    if (string.CompareOrdinal(source, pos, token.Value, 0, token.Value.Length) != 0) throw new ParseException("Unparseable date: \"" + source + "\"", pos);
                    pos += token.Value.Length;
                    continue;
                }
                if (token.Key == 'M' && n >= 3) { month = 1 + name(source, ref pos, _info.MonthNames, _info.AbbreviatedMonthNames); continue; }
                if (token.Key == 'E') { name(source, ref pos, _info.DayNames, _info.AbbreviatedDayNames); continue; }
                if (token.Key == 'a') { ampm = name(source, ref pos, new DateFormatSymbols(_locale).getAmPmStrings(), new string[0]); continue; }
                if (token.Key == 'G') { name(source, ref pos, new[] { "AD", "BC" }, new string[0]); continue; }
                if (token.Key == 'z' || token.Key == 'Z') throw new ParseException("Unparseable date: \"" + source + "\"", pos);
                // A field followed directly by another number takes exactly its width.
                bool abutting = k + 1 < _tokens.Count && _tokens[k + 1].Key != '\0' && "yMdHkKhmsS".IndexOf(_tokens[k + 1].Key) >= 0;
                int start = pos;
                while (pos < source.Length && char.IsDigit(source[pos]) && (!abutting || pos - start < n)) pos++;
                if (pos == start) throw new ParseException("Unparseable date: \"" + source + "\"", pos);
                int v = int.Parse(source.Substring(start, pos - start), CultureInfo.InvariantCulture);
                switch (token.Key)
                {
                    case 'y':
                        year = v;
                        if (n <= 2 && pos - start == 2)
                        {
                            int now = DateTime.Now.Year, century = (now - 80) / 100 * 100;
                            year = century + v < now - 80 ? century + 100 + v : century + v;
                        }
                        break;
                    case 'M': month = v; break;
                    case 'd': day = v; break;
                    case 'H': hour = v; break;
                    case 'k': hour = v == 24 ? 0 : v; break;
                    case 'K': hour = v; hour12 = true; break;
                    case 'h': hour = v == 12 ? 0 : v; hour12 = true; break;
                    case 'm': minute = v; break;
                    case 's': second = v; break;
                    case 'S': milli = v; break;
                }
            }
            if (hour12 && ampm == 1) hour += 12;
            try
            {
                DateTime local = new DateTime(Math.Max(1, year), 1, 1).AddMonths(month - 1).AddDays(day - 1)
                    .AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(milli);
                long localMs = (long)(local - new DateTime(1970, 1, 1)).TotalMilliseconds;
                return new java.util.Date(localMs - _zone.getOffset(localMs - _zone.getRawOffset()));
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new ParseException("Unparseable date: \"" + source + "\"", 0);
            }
        }

        // The index of the longest name (full or abbreviated) found at pos, case-insensitively.
        private static int name(string source, ref int pos, string[] full, string[] abbreviated)
        {
            int best = -1, bestLength = 0;
            foreach (string[] names in new[] { full, abbreviated })
                for (int i = 0; i < names.Length; i++)
                    if (names[i].Length > bestLength && string.Compare(source, pos, names[i], 0, names[i].Length, StringComparison.OrdinalIgnoreCase) == 0)
                    { best = i; bestLength = names[i].Length; }
            if (best < 0) throw new ParseException("Unparseable date: \"" + source + "\"", pos);
            pos += bestLength;
            return best;
        }
    }
}
