// Stand-in for org.ccil.cowan.tagsoup.HTMLSchema (TagSoup, a Java HTML parser served by IKVM in the product): what
// the parser knows of HTML elements: which are empty, and which close an open element of their own kind.
namespace org.ccil.cowan.tagsoup
{
    public class HTMLSchema : java.lang.Object
    {
        private static readonly System.Collections.Generic.HashSet<string> Empty = new System.Collections.Generic.HashSet<string>
            { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "wbr" };

        private static readonly System.Collections.Generic.HashSet<string> SelfClosing = new System.Collections.Generic.HashSet<string>
            { "p", "li", "option", "tr", "td", "th", "dt", "dd" };

        internal virtual bool isEmpty(string element) => Empty.Contains(element);

        internal virtual bool closesSameKind(string element) => SelfClosing.Contains(element);
    }
}
