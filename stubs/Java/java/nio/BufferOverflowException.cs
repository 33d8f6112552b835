// Stand-in for java.nio.BufferOverflowException (the Java class library, served by IKVM in the product).
namespace java.nio
{
    public class BufferOverflowException : java.lang.RuntimeException
    {
    }
}
