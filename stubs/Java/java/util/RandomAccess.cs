// Stand-in for java.util.RandomAccess (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface RandomAccess
    {
    }
}
