// Stand-in for java.nio.BufferUnderflowException (the Java class library, served by IKVM in the product).
namespace java.nio
{
    public class BufferUnderflowException : java.lang.RuntimeException
    {
    }
}
