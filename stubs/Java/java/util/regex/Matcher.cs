// Stand-in for java.util.regex.Matcher (the Java class library, served by IKVM in the product).
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace java.util.regex
{
    public sealed class Matcher : java.lang.Object
    {
        private readonly Pattern _pattern;
        private string _input;
        private Match _match;
        private int _appendPos;

        internal Matcher(Pattern pattern, string input) { _pattern = pattern; _input = input; }

        public Pattern pattern() => _pattern;

        public bool matches() => set(_pattern.whole().Match(_input));

        public bool find()
        {
            if (_match == null) return set(_pattern._regex.Match(_input));
            if (!_match.Success) return false;
            return set(_match.NextMatch());
        }

        public bool find(int start)
        {
            if (start < 0 || start > _input.Length) throw new java.lang.IndexOutOfBoundsException("Illegal start index");
            _appendPos = 0;
            return set(_pattern._regex.Match(_input, start));
        }

        private bool set(Match m)
        {
            _match = m;
            return m.Success;
        }

        private Match current()
        {
            if (_match == null || !_match.Success) throw new java.lang.IllegalStateException("No match found");
            return _match;
        }

        public string group() => current().Value;

        public string group(int group)
        {
            var m = current();
            if (group < 0 || group > groupCount()) throw new java.lang.IndexOutOfBoundsException("No group " + group);
            var g = m.Groups[group];
            return g.Success ? g.Value : null;
        }

        public string group(string name)
        {
            var g = current().Groups[name];
            if (g == null || _pattern._regex.GroupNumberFromName(name) < 0) throw new java.lang.IllegalArgumentException("No group with name <" + name + ">");
            return g.Success ? g.Value : null;
        }

        public int groupCount() => _pattern._regex.GetGroupNumbers().Length - 1;

        public int start() => current().Index;
        public int start(int group) { var g = current().Groups[group]; return g.Success ? g.Index : -1; }
        public int end() => current().Index + current().Length;
        public int end(int group) { var g = current().Groups[group]; return g.Success ? g.Index + g.Length : -1; }

        public Matcher reset()
        {
            _match = null;
            _appendPos = 0;
            return this;
        }

        public Matcher reset(java.lang.CharSequence input)
        {
            _input = input.ToString();
            return reset();
        }

        public string replaceAll(string replacement)
        {
            reset();
            return _pattern._regex.Replace(_input, dotnetReplacement(replacement));
        }

        public string replaceFirst(string replacement)
        {
            reset();
            return _pattern._regex.Replace(_input, dotnetReplacement(replacement), 1);
        }

        public Matcher appendReplacement(java.lang.StringBuffer sb, string replacement)
        {
            var m = current();
            sb.append(_input.Substring(_appendPos, m.Index - _appendPos));
            sb.append(m.Result(dotnetReplacement(replacement)));
            _appendPos = m.Index + m.Length;
            return this;
        }

        public java.lang.StringBuffer appendTail(java.lang.StringBuffer sb)
        {
            sb.append(_input.Substring(_appendPos));
            return sb;
        }

        /// <summary>Java replacement syntax ($n, ${name}, backslash escapes) in .NET's form.</summary>
        private string dotnetReplacement(string r)
        {
            var sb = new StringBuilder(r.Length + 8);
            int groups = groupCount();
            for (int i = 0; i < r.Length; i++)
            {
                char c = r[i];
                if (c == '\\')
                {
                    if (++i >= r.Length) throw new java.lang.IllegalArgumentException("character to be escaped is missing");
                    sb.Append(r[i] == '$' ? "$$" : r[i].ToString());
                }
                else if (c == '$')
                {
                    if (++i >= r.Length) throw new java.lang.IllegalArgumentException("Illegal group reference: group index is missing");
                    if (r[i] == '{')
                    {
                        int close = r.IndexOf('}', i);
                        if (close < 0) throw new java.lang.IllegalArgumentException("named capturing group is missing trailing '}'");
                        sb.Append("${").Append(r, i + 1, close - i - 1).Append('}');
                        i = close;
                    }
                    else
                    {
                        if (!char.IsDigit(r[i])) throw new java.lang.IllegalArgumentException("Illegal group reference");
                        int num = r[i] - '0';
                        while (i + 1 < r.Length && char.IsDigit(r[i + 1]) && num * 10 + (r[i + 1] - '0') <= groups) num = num * 10 + (r[++i] - '0');
                        if (num > groups) throw new java.lang.IndexOutOfBoundsException("No group " + num);
                        sb.Append("${").Append(num).Append('}');
                    }
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
