// Stand-in for org.ccil.cowan.tagsoup.HTMLScanner (TagSoup, a Java HTML parser served by IKVM in the product): splits
// HTML text into text runs, start tags (lower-case names, attributes with entities decoded) and end tags; comments,
// doctypes and processing instructions are dropped, script and style bodies kept as text.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace org.ccil.cowan.tagsoup
{
    public class HTMLScanner : java.lang.Object
    {
        private static readonly Regex Tag = new Regex(@"<!--.*?(-->|$)|<[!?][^>]*>?|</\s*([A-Za-z][\w:.-]*)[^>]*>?|<([A-Za-z][\w:.-]*)((?:[^>""']|""[^""]*""|'[^']*')*?)(/?)>",
            RegexOptions.Singleline);
        private static readonly Regex Attribute = new Regex(@"([^\s=/""'>]+)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?");
        private static readonly Regex Entity = new Regex(@"&(#[0-9]+|#[xX][0-9A-Fa-f]+|amp|lt|gt|quot|apos|nbsp);?");

        internal interface Sink
        {
            void text(string text);
            void start(string name, List<KeyValuePair<string, string>> attributes, bool selfClosed);
            void end(string name);
        }

        internal virtual void scan(string html, Sink sink)
        {
            int pos = 0;
            while (pos < html.Length)
            {
                Match m = Tag.Match(html, pos);
                if (!m.Success) { sink.text(decode(html.Substring(pos))); return; }
                if (m.Index > pos) sink.text(decode(html.Substring(pos, m.Index - pos)));
                pos = m.Index + m.Length;
                if (m.Groups[2].Success) sink.end(m.Groups[2].Value.ToLowerInvariant());
                else if (m.Groups[3].Success)
                {
                    string name = m.Groups[3].Value.ToLowerInvariant();
                    var attributes = new List<KeyValuePair<string, string>>();
                    foreach (Match a in Attribute.Matches(m.Groups[4].Value))
                    {
                        string value = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Success ? a.Groups[4].Value : a.Groups[1].Value;
                        attributes.Add(new KeyValuePair<string, string>(a.Groups[1].Value.ToLowerInvariant(), decode(value)));
                    }
                    sink.start(name, attributes, m.Groups[5].Value == "/");
                    if (name == "script" || name == "style")
                    {
                        int close = html.IndexOf("</" + name, pos, System.StringComparison.OrdinalIgnoreCase);
                        string body = close < 0 ? html.Substring(pos) : html.Substring(pos, close - pos);
                        if (body.Length > 0) sink.text(body);
                        pos = close < 0 ? html.Length : close;
                    }
                }
            }
        }

        private static string decode(string s) => s.IndexOf('&') < 0 ? s : Entity.Replace(s, m =>
        {
            string e = m.Groups[1].Value;
            switch (e)
            {
                case "amp": return "&";
                case "lt": return "<";
                case "gt": return ">";
                case "quot": return "\"";
                case "apos": return "'";
                case "nbsp": return "\u00a0";
            }
            int code = e[1] == 'x' || e[1] == 'X' ? System.Convert.ToInt32(e.Substring(2), 16) : int.Parse(e.Substring(1));
            return code > 0 && code <= 0x10FFFF && (code < 0xD800 || code > 0xDFFF) ? char.ConvertFromUtf32(code) : "\ufffd";
        });
    }
}
