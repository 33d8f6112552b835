// Stand-in for org.xml.sax.XMLReader (the Java class library, served by IKVM in the product).
namespace org.xml.sax
{
    public interface XMLReader
    {
        void setContentHandler(ContentHandler handler);
        void parse(InputSource input);
    }
}
