// Stand-in for java.nio.IntBuffer (the Java class library, served by IKVM in the product): the int view of a
// ByteBuffer, of which the project reads only the size.
namespace java.nio
{
    public class IntBuffer : Buffer
    {
        internal IntBuffer(int capacity) : base(capacity) { }
    }
}
