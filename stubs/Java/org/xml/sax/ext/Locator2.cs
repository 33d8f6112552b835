// Stand-in for org.xml.sax.ext.Locator2 (the Java class library, served by IKVM in the product).
namespace org.xml.sax.ext
{
    public interface Locator2
    {
        string getXMLVersion();
        string getEncoding();
    }
}
