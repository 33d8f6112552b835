// Stand-in for org.xml.sax.ContentHandler (the Java class library, served by IKVM in the product).
namespace org.xml.sax
{
    public interface ContentHandler
    {
        void startDocument();
        void endDocument();
        void startElement(string uri, string localName, string qName, Attributes atts);
        void endElement(string uri, string localName, string qName);
        void characters(char[] ch, int start, int length);
    }
}
