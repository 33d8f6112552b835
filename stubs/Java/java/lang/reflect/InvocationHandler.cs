// Stand-in for java.lang.reflect.InvocationHandler (the Java class library, served by IKVM in the product).
namespace java.lang.reflect
{
    public interface InvocationHandler
    {
        object invoke(object proxy, Method method, object[] args);
    }
}
