// Stand-in for java.util.Enumeration (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }
}
