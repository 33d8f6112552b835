// Stand-in for java.util.function.ToLongFunction (the Java class library, served by IKVM in the product).
namespace java.util.function
{
    public interface ToLongFunction
    {
        long applyAsLong(object value);
    }
}
