// Stand-in for java.net.SocketException (the Java class library, served by IKVM in the product).
namespace java.net
{
    public class SocketException : java.io.IOException
    {
        public SocketException() { }
        public SocketException(string message) : base(message) { }
    }
}
