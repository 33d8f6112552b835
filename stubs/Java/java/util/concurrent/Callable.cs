// Stand-in for java.util.concurrent.Callable (the Java class library, served by IKVM in the product).
namespace java.util.concurrent
{
    public interface Callable
    {
        object call();
    }
}
