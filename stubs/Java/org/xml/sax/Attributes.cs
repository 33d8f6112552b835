// Stand-in for org.xml.sax.Attributes (the Java class library, served by IKVM in the product).
namespace org.xml.sax
{
    public interface Attributes
    {
        int getLength();
        string getQName(int index);
        string getValue(int index);
    }
}
