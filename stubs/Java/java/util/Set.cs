// Stand-in for java.util.Set (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface Set : Collection
    {
    }
}
