// Stand-in for java.util.function.ToIntFunction (the Java class library, served by IKVM in the product).
namespace java.util.function
{
    public interface ToIntFunction
    {
        int applyAsInt(object value);
    }
}
