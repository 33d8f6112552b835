// Stand-in for javax.xml.transform.Source (the Java class library, served by IKVM in the product).
namespace javax.xml.transform
{
    public interface Source
    {
    }
}
