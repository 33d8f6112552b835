// Stand-in for java.lang.String (the Java class library, served by IKVM in the product): IKVM maps Java strings
// onto global::System.String and routes the Java methods through these static helpers.
using System;
using System.Globalization;
using System.Text;

namespace java.lang
{
    public sealed class String
    {
        private String() { }

        public static readonly java.util.Comparator CASE_INSENSITIVE_ORDER = new CaseInsensitiveComparator();

        private sealed class CaseInsensitiveComparator : java.util.Comparators.Base
        {
            public override int compare(object a, object b) => instancehelper_compareToIgnoreCase((string)a, (string)b);
        }

        // ---- constructors ----
        public static string newhelper() => "";
        public static string newhelper(string s) => s;
        public static string newhelper(char[] value) => new string(value);
        public static string newhelper(char[] value, int offset, int count) => new string(value, offset, count);
        public static string newhelper(byte[] bytes) => Encoding.Default.GetString(bytes);
        public static string newhelper(byte[] bytes, int offset, int length) => Encoding.Default.GetString(bytes, offset, length);
        public static string newhelper(byte[] bytes, string charsetName) => Charsets.forName(charsetName).GetString(bytes);
        public static string newhelper(byte[] bytes, int offset, int length, string charsetName) => Charsets.forName(charsetName).GetString(bytes, offset, length);
        public static string newhelper(StringBuilder sb) => sb.toString();
        public static string newhelper(StringBuffer sb) => sb.toString();

        // ---- static methods ----
        public static string valueOf(object obj)
        {
            switch (obj)
            {
                case null: return "null";
                case string s: return s;
                case bool b: return valueOf(b);
                case double d: return Double.toString(d);
                case float f: return Float.toString(f);
                case char c: return c.ToString();
                case IFormattable fmt: return fmt.ToString(null, CultureInfo.InvariantCulture);
                case global::System.Exception e: return Throwable.instancehelper_toString(e);
                default: return obj.ToString();
            }
        }
        public static string valueOf(bool b) => b ? "true" : "false";
        public static string valueOf(char c) => c.ToString();
        public static string valueOf(int i) => i.ToString(CultureInfo.InvariantCulture);
        public static string valueOf(long l) => l.ToString(CultureInfo.InvariantCulture);
        public static string valueOf(float f) => Float.toString(f);
        public static string valueOf(double d) => Double.toString(d);
        public static string valueOf(char[] data) => new string(data);
        public static string valueOf(char[] data, int offset, int count) => new string(data, offset, count);

        public static string format(string format, params object[] args) => Formats.format(null, format, args);
        public static string format(java.util.Locale l, string format, params object[] args) => Formats.format(l, format, args);

        public static string join(CharSequence delimiter, params CharSequence[] elements)
        {
            var parts = new string[elements.Length];
            for (int i = 0; i < parts.Length; i++) parts[i] = elements[i].ToString();
            return string.Join(delimiter.ToString(), parts);
        }

        public static string join(CharSequence delimiter, Iterable elements)
        {
            var sb = new global::System.Text.StringBuilder();
            var sep = delimiter.ToString();
            bool first = true;
            for (var it = elements.iterator(); it.hasNext();)
            {
                if (!first) sb.Append(sep);
                sb.Append(valueOf(it.next()));
                first = false;
            }
            return sb.ToString();
        }

        // ---- instance helpers ----
        public static bool instancehelper_equals(string s, object other) => s.Equals(other);
        public static bool instancehelper_equalsIgnoreCase(string s, string other) =>
            other != null && string.Equals(s, other, StringComparison.OrdinalIgnoreCase);
        public static int instancehelper_length(string s) => s.Length;
        public static bool instancehelper_isEmpty(string s) => s.Length == 0;
        public static char instancehelper_charAt(string s, int index)
        {
            if (index < 0 || index >= s.Length) throw new StringIndexOutOfBoundsException(index);
            return s[index];
        }

        public static string instancehelper_substring(string s, int begin)
        {
            if (begin < 0 || begin > s.Length) throw new StringIndexOutOfBoundsException(begin);
            return s.Substring(begin);
        }
        public static string instancehelper_substring(string s, int begin, int end)
        {
            if (begin < 0 || end > s.Length || begin > end) throw new StringIndexOutOfBoundsException(end - begin);
            return s.Substring(begin, end - begin);
        }

        public static int instancehelper_indexOf(string s, string str) => s.IndexOf(str, StringComparison.Ordinal);
        public static int instancehelper_indexOf(string s, string str, int from)
        {
            if (from < 0) from = 0;
            return from > s.Length ? (str.Length == 0 ? s.Length : -1) : s.IndexOf(str, from, StringComparison.Ordinal);
        }
        public static int instancehelper_indexOf(string s, int ch) => s.IndexOf((char)ch);
        public static int instancehelper_indexOf(string s, int ch, int from)
        {
            if (from < 0) from = 0;
            return from >= s.Length ? -1 : s.IndexOf((char)ch, from);
        }
        public static int instancehelper_lastIndexOf(string s, string str) =>
            str.Length == 0 ? s.Length : s.LastIndexOf(str, StringComparison.Ordinal);
        public static int instancehelper_lastIndexOf(string s, string str, int from)
        {
            if (from < 0) return -1;
            int start = global::System.Math.Min(from, s.Length - str.Length);
            for (int i = start; i >= 0; i--)
                if (string.CompareOrdinal(s, i, str, 0, str.Length) == 0) return i;
            return -1;
        }
        public static int instancehelper_lastIndexOf(string s, int ch) => s.LastIndexOf((char)ch);
        public static int instancehelper_lastIndexOf(string s, int ch, int from)
        {
            if (from < 0) return -1;
            return s.Length == 0 ? -1 : s.LastIndexOf((char)ch, global::System.Math.Min(from, s.Length - 1));
        }

        public static bool instancehelper_startsWith(string s, string prefix) => s.StartsWith(prefix, StringComparison.Ordinal);
        public static bool instancehelper_startsWith(string s, string prefix, int offset) =>
            offset >= 0 && offset <= s.Length - prefix.Length && string.CompareOrdinal(s, offset, prefix, 0, prefix.Length) == 0;
        public static bool instancehelper_endsWith(string s, string suffix) => s.EndsWith(suffix, StringComparison.Ordinal);
        public static bool instancehelper_contains(string s, CharSequence cs) => s.IndexOf(cs.ToString(), StringComparison.Ordinal) >= 0;

        public static string instancehelper_trim(string s)
        {
            int b = 0, e = s.Length;
            while (b < e && s[b] <= ' ') b++;
            while (e > b && s[e - 1] <= ' ') e--;
            return b == 0 && e == s.Length ? s : s.Substring(b, e - b);
        }
        public static string instancehelper_toLowerCase(string s) => s.ToLower(CultureInfo.CurrentCulture);
        public static string instancehelper_toLowerCase(string s, java.util.Locale locale) => s.ToLower(locale.toCulture());
        public static string instancehelper_toUpperCase(string s) => s.ToUpper(CultureInfo.CurrentCulture);
        public static string instancehelper_toUpperCase(string s, java.util.Locale locale) => s.ToUpper(locale.toCulture());
        public static string instancehelper_toString(string s) => s;
        public static string instancehelper_concat(string s, string other) => s + other;
        public static char[] instancehelper_toCharArray(string s) => s.ToCharArray();
        public static void instancehelper_getChars(string s, int srcBegin, int srcEnd, char[] dst, int dstBegin) =>
            s.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
        public static byte[] instancehelper_getBytes(string s) => Encoding.Default.GetBytes(s);
        public static byte[] instancehelper_getBytes(string s, string charsetName) => Charsets.forName(charsetName).GetBytes(s);

        public static string instancehelper_replace(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar);
        public static string instancehelper_replace(string s, CharSequence target, CharSequence replacement)
        {
            string t = target.ToString(), r = replacement.ToString();
            if (t.Length == 0)
            {
                var sb = new global::System.Text.StringBuilder(r);
                foreach (char c in s) sb.Append(c).Append(r);
                return sb.ToString();
            }
            return s.Replace(t, r);
        }
        public static string instancehelper_replaceAll(string s, string regex, string replacement) =>
            java.util.regex.Pattern.compile(regex).matcher(s).replaceAll(replacement);
        public static string instancehelper_replaceFirst(string s, string regex, string replacement) =>
            java.util.regex.Pattern.compile(regex).matcher(s).replaceFirst(replacement);
        public static bool instancehelper_matches(string s, string regex) => java.util.regex.Pattern.matches(regex, s);
        public static string[] instancehelper_split(string s, string regex) => java.util.regex.Pattern.compile(regex).split(s);
        public static string[] instancehelper_split(string s, string regex, int limit) => java.util.regex.Pattern.compile(regex).split(s, limit);

        public static int instancehelper_compareTo(string s, string other) => JavaCompare(s, other, false);
        public static int instancehelper_compareTo(string s, object other) => instancehelper_compareTo(s, (string)other);
        public static int instancehelper_compareToIgnoreCase(string s, string other) => JavaCompare(s, other, true);

        private static int JavaCompare(string a, string b, bool ignoreCase)
        {
            int n = global::System.Math.Min(a.Length, b.Length);
            for (int i = 0; i < n; i++)
            {
                char x = a[i], y = b[i];
                if (x != y && ignoreCase)
                {
                    x = char.ToLowerInvariant(char.ToUpperInvariant(x));
                    y = char.ToLowerInvariant(char.ToUpperInvariant(y));
                }
                if (x != y) return x - y;
            }
            return a.Length - b.Length;
        }

        public static int instancehelper_hashCode(string s)
        {
            int h = 0;
            foreach (char c in s) h = unchecked(31 * h + c);
            return h;
        }
    }

    /// <summary>Charset names as Java writes them, resolved to .NET encodings.</summary>
    internal static class Charsets
    {
        internal static Encoding forName(string name)
        {
            switch (name.ToUpperInvariant().Replace("_", "-"))
            {
                case "UTF-8": case "UTF8": return new UTF8Encoding(false);
                case "UTF-16LE": case "UNICODELITTLEUNMARKED": return new UnicodeEncoding(false, false);
                case "UTF-16BE": return new UnicodeEncoding(true, false);
                case "UTF-16": return new UnicodeEncoding(true, true);
                case "ISO-8859-1": case "ISO8859-1": case "LATIN1": return Encoding.GetEncoding(28591);
                case "US-ASCII": case "ASCII": return Encoding.ASCII;
                case "CP1252": case "WINDOWS-1252": return Encoding.GetEncoding(1252);
            }
            try { return Encoding.GetEncoding(name); }
            catch (ArgumentException) { throw new java.io.UnsupportedEncodingException(name); }
        }
    }
}
