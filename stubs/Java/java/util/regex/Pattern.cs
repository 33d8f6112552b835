// Stand-in for java.util.regex.Pattern (the Java class library, served by IKVM in the product), over
// System.Text.RegularExpressions with the Java-only syntax (\Q...\E quoting, POSIX classes, possessive
// quantifiers) translated.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace java.util.regex
{
    [Serializable]
    public sealed class Pattern : java.lang.Object
    {
        public const int UNIX_LINES = 0x01, CASE_INSENSITIVE = 0x02, COMMENTS = 0x04, MULTILINE = 0x08, LITERAL = 0x10,
            DOTALL = 0x20, UNICODE_CASE = 0x40, CANON_EQ = 0x80, UNICODE_CHARACTER_CLASS = 0x100;

        private readonly string _pattern;
        private readonly int _flags;
        internal readonly Regex _regex;
        private Regex _whole;

        private Pattern(string pattern, int flags)
        {
            _pattern = pattern ?? throw new java.lang.NullPointerException();
            _flags = flags;
            string net = (flags & LITERAL) != 0 ? Regex.Escape(pattern) : translate(pattern);
            var options = RegexOptions.CultureInvariant;
            if ((flags & CASE_INSENSITIVE) != 0) options |= RegexOptions.IgnoreCase;
            if ((flags & MULTILINE) != 0) options |= RegexOptions.Multiline;
            if ((flags & DOTALL) != 0) options |= RegexOptions.Singleline;
            if ((flags & COMMENTS) != 0) options |= RegexOptions.IgnorePatternWhitespace;
            try { _regex = new Regex(net, options); }
            catch (ArgumentException e) { throw new PatternSyntaxException(e.Message, pattern, -1); }
        }

        public static Pattern compile(string regex) => new Pattern(regex, 0);
        public static Pattern compile(string regex, int flags) => new Pattern(regex, flags);
        public static bool matches(string regex, java.lang.CharSequence input) => compile(regex).matcher(input).matches();

        public static string quote(string s) => "\\Q" + s.Replace("\\E", "\\E\\\\E\\Q") + "\\E";

        public string pattern() => _pattern;
        public int flags() => _flags;
        public override string toString() => _pattern;

        public Matcher matcher(java.lang.CharSequence input) => new Matcher(this, input.ToString());

        internal Regex whole() => _whole ?? (_whole = new Regex(@"\A(?:" + _regex + @")\z", _regex.Options));

        public string[] split(java.lang.CharSequence input) => split(input, 0);

        /// <summary>Java's split: no leading empty piece for a zero-width match at 0, at most limit pieces when
        /// limit is positive, trailing empty pieces dropped when it is 0.</summary>
        public string[] split(java.lang.CharSequence input, int limit)
        {
            string s = input.ToString();
            int index = 0;
            bool limited = limit > 0;
            var list = new List<string>();
            for (Match m = _regex.Match(s); m.Success; m = m.NextMatch())
            {
                if (!limited || list.Count < limit - 1)
                {
                    if (index == 0 && m.Index == 0 && m.Length == 0) continue;
                    list.Add(s.Substring(index, m.Index - index));
                    index = m.Index + m.Length;
                }
                else if (list.Count == limit - 1)
                {
                    list.Add(s.Substring(index));
                    index = m.Index + m.Length;
                }
            }
            if (index == 0) return new[] { s };
            if (!limited || list.Count < limit) list.Add(s.Substring(index));
            int size = list.Count;
            if (limit == 0) while (size > 0 && list[size - 1].Length == 0) size--;
            return list.GetRange(0, size).ToArray();
        }

        private static readonly Dictionary<string, string> Posix = new Dictionary<string, string>
        {
            ["Lower"] = "a-z", ["Upper"] = "A-Z", ["ASCII"] = @"\x00-\x7F", ["Alpha"] = "a-zA-Z", ["Digit"] = "0-9",
            ["Alnum"] = "a-zA-Z0-9", ["Punct"] = @"!-/:-@\[-`{-~", ["Graph"] = @"!-~", ["Print"] = @" -~", ["Blank"] = @" \t",
            ["Cntrl"] = @"\x00-\x1F\x7F", ["XDigit"] = "0-9a-fA-F", ["Space"] = @" \t\n\x0B\f\r",
            ["javaLowerCase"] = @"\p{Ll}", ["javaUpperCase"] = @"\p{Lu}", ["javaWhitespace"] = @"\s", ["IsAlphabetic"] = @"\p{L}",
            ["IsLetter"] = @"\p{L}", ["IsDigit"] = @"\p{Nd}",
        };

        /// <summary>Rewrites the Java-only constructs into .NET syntax.</summary>
        private static string translate(string p)
        {
            var sb = new StringBuilder(p.Length + 8);
            bool inClass = false, quantified = false;
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (!inClass && c != '+' && c != '*' && c != '?' && c != '}') quantified = false;
                if (c == '\\' && i + 1 < p.Length)
                {
                    char n = p[i + 1];
                    if (n == 'Q')
                    {
                        int end = p.IndexOf("\\E", i + 2, StringComparison.Ordinal);
                        string lit = end < 0 ? p.Substring(i + 2) : p.Substring(i + 2, end - i - 2);
                        sb.Append(inClass ? escapeInClass(lit) : Regex.Escape(lit));
                        i = end < 0 ? p.Length : end + 1;
                        continue;
                    }
                    if ((n == 'p' || n == 'P') && i + 2 < p.Length && p[i + 2] == '{')
                    {
                        int close = p.IndexOf('}', i + 3);
                        if (close > 0)
                        {
                            string name = p.Substring(i + 3, close - i - 3);
                            if (name.StartsWith("Is") && name.Length > 2 && !Posix.ContainsKey(name)) name = name.Substring(2);
                            if (Posix.TryGetValue(name, out string set))
                            {
                                bool neg = n == 'P';
                                sb.Append(inClass ? (neg ? "" : set) : (neg ? "[^" : "[") + set + "]");
                                i = close;
                                continue;
                            }
                            sb.Append('\\').Append(n).Append('{').Append(name).Append('}');
                            i = close;
                            continue;
                        }
                    }
                    if (n == 'h' && !inClass) { sb.Append(@"[ \t\xA0\u1680\u180e\u2000-\u200a\u202f\u205f\u3000]"); i++; continue; }
                    sb.Append(c).Append(n);
                    i++;
                    continue;
                }
                if (inClass)
                {
                    if (c == '[') { sb.Append(@"\["); continue; }
                    if (c == ']') inClass = false;
                    else if (c == '&' && i + 1 < p.Length && p[i + 1] == '&') { sb.Append(@"\&\&"); i++; continue; }
                    sb.Append(c);
                    continue;
                }
                if (c == '[')
                {
                    inClass = true;
                    sb.Append(c);
                    if (i + 1 < p.Length && p[i + 1] == '^') { sb.Append('^'); i++; }
                    if (i + 1 < p.Length && p[i + 1] == ']') { sb.Append(@"\]"); i++; }
                    continue;
                }
                // Possessive quantifiers become greedy ones; the matches are the same in the usual patterns.
                if (c == '+' && quantified) { quantified = false; continue; }
                quantified = c == '*' || c == '+' || c == '?' || c == '}';
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static string escapeInClass(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == ']' || c == '[' || c == '^' || c == '-') sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
