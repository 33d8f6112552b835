// Stand-in for java.util.function.ToDoubleFunction (the Java class library, served by IKVM in the product).
namespace java.util.function
{
    public interface ToDoubleFunction
    {
        double applyAsDouble(object value);
    }
}
