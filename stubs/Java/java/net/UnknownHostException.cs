// Stand-in for java.net.UnknownHostException (the Java class library, served by IKVM in the product).
namespace java.net
{
    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException() { }
        public UnknownHostException(string message) : base(message) { }
    }
}
