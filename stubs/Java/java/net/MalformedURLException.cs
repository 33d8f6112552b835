// Stand-in for java.net.MalformedURLException (the Java class library, served by IKVM in the product).
namespace java.net
{
    public class MalformedURLException : java.io.IOException
    {
        public MalformedURLException() { }
        public MalformedURLException(string message) : base(message) { }
    }
}
