// Stand-in for java.io.UnsupportedEncodingException (the Java class library, served by IKVM in the product).
namespace java.io
{
    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException() { }
        public UnsupportedEncodingException(string message) : base(message) { }
    }
}
