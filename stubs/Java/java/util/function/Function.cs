// Stand-in for java.util.function.Function (the Java class library, served by IKVM in the product).
namespace java.util.function
{
    public interface Function
    {
        object apply(object t);
    }
}
