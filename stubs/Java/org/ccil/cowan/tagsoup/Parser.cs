// Stand-in for org.ccil.cowan.tagsoup.Parser (TagSoup, a Java HTML parser served by IKVM in the product): reads HTML
// as SAX events of a well-formed document, everything inside html/body; unclosed elements are closed, stray end tags
// dropped. The schema and scanner properties choose the HTMLSchema and HTMLScanner used.
using System.Collections.Generic;

namespace org.ccil.cowan.tagsoup
{
    public class Parser : java.lang.Object, org.xml.sax.XMLReader
    {
        private const string SchemaProperty = "http://www.ccil.org/~cowan/tagsoup/properties/schema";
        private const string ScannerProperty = "http://www.ccil.org/~cowan/tagsoup/properties/scanner";

        private HTMLSchema _schema = new HTMLSchema();
        private HTMLScanner _scanner = new HTMLScanner();
        private org.xml.sax.ContentHandler _handler;

        public virtual void setProperty(string name, object value)
        {
            if (name == SchemaProperty) _schema = (HTMLSchema)value;
            else if (name == ScannerProperty) _scanner = (HTMLScanner)value;
        }

        // Namespace processing is never done here, so the namespace features need no handling.
        public virtual void setFeature(string name, bool value) { }

        public virtual void setContentHandler(org.xml.sax.ContentHandler handler) => _handler = handler;

        public virtual void parse(org.xml.sax.InputSource input)
        {
            string encoding = input.getEncoding() ?? (_scanner as org.xml.sax.ext.Locator2)?.getEncoding() ?? "UTF-8";
            string html;
            using (var reader = new System.IO.StreamReader(input.getByteStream().AsStream(), java.io.InputStreamReader.encodingFor(encoding)))
                html = reader.ReadToEnd();
            var builder = new Builder(_schema, _handler);
            _handler.startDocument();
            builder.start("html", new List<KeyValuePair<string, string>>(), false);
            builder.start("body", new List<KeyValuePair<string, string>>(), false);
            _scanner.scan(html, builder);
            builder.closeAll();
            _handler.endDocument();
        }

        private sealed class Builder : HTMLScanner.Sink
        {
            private readonly HTMLSchema _schema;
            private readonly org.xml.sax.ContentHandler _handler;
            private readonly List<string> _open = new List<string>();

            internal Builder(HTMLSchema schema, org.xml.sax.ContentHandler handler)
            {
                _schema = schema;
                _handler = handler;
            }

            public void text(string text)
            {
                if (text.Length > 0) _handler.characters(text.ToCharArray(), 0, text.Length);
            }

            public void start(string name, List<KeyValuePair<string, string>> attributes, bool selfClosed)
            {
                if (_open.Count >= 2 && (name == "html" || name == "head" || name == "body")) return;
                if (_schema.closesSameKind(name) && _open.Count > 2 && _open[_open.Count - 1] == name) end(name);
                _handler.startElement("", name, name, new Attributes(attributes));
                _open.Add(name);
                if (selfClosed || _schema.isEmpty(name)) end(name);
            }

            public void end(string name)
            {
                int i = _open.LastIndexOf(name);
                if (i < 2) return;
                while (_open.Count > i)
                {
                    string top = _open[_open.Count - 1];
                    _open.RemoveAt(_open.Count - 1);
                    _handler.endElement("", top, top);
                }
            }

            internal void closeAll()
            {
                for (int i = _open.Count - 1; i >= 0; i--) _handler.endElement("", _open[i], _open[i]);
                _open.Clear();
            }
        }

        private sealed class Attributes : java.lang.Object, org.xml.sax.Attributes
        {
            private readonly List<KeyValuePair<string, string>> _list;
            internal Attributes(List<KeyValuePair<string, string>> list) { _list = list; }
            public int getLength() => _list.Count;
            public string getQName(int index) => _list[index].Key;
            public string getValue(int index) => _list[index].Value;
        }
    }
}
