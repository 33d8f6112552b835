// Stand-in for javax.xml.transform.Transformer (the Java class library, served by IKVM in the product): the identity
// transform from SAX events (a SAXSource's reader) into a DOM tree (a DOMResult).
namespace javax.xml.transform
{
    public class Transformer : java.lang.Object
    {
        protected internal Transformer() { }

        // The identity transformer keeps no parameters or output properties.
        public virtual void reset() { }

        public virtual void transform(Source xmlSource, Result outputTarget)
        {
            if (!(xmlSource is sax.SAXSource source) || !(outputTarget is dom.DOMResult result))
                throw new TransformerException("Only a SAXSource into a DOMResult is supported");
            var builder = new DomBuilder();
            try
            {
                source.getXMLReader().setContentHandler(builder);
                source.getXMLReader().parse(source.getInputSource());
            }
            catch (System.Exception e) when (!(e is TransformerException))
            {
                throw new TransformerException(e);
            }
            result.setNode(builder.document);
        }

        // Builds a System.Xml document from SAX events; element and attribute names are taken as qualified names.
        private sealed class DomBuilder : java.lang.Object, org.xml.sax.ContentHandler
        {
            internal readonly System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            private System.Xml.XmlNode _current;

            public void startDocument() => _current = document;

            public void endDocument() { }

            public void startElement(string uri, string localName, string qName, org.xml.sax.Attributes atts)
            {
                var e = document.CreateElement(qName);
                for (int i = 0; i < atts.getLength(); i++) e.SetAttribute(atts.getQName(i), atts.getValue(i));
                (_current ?? document).AppendChild(e);
                _current = e;
            }

            public void endElement(string uri, string localName, string qName) => _current = _current.ParentNode;

            public void characters(char[] ch, int start, int length)
            {
                string text = new string(ch, start, length);
                if (_current.LastChild is System.Xml.XmlText last) last.AppendData(text);
                else if (_current != document) _current.AppendChild(document.CreateTextNode(text));
            }
        }
    }
}
