// Stand-in for java.net.URISyntaxException (the Java class library, served by IKVM in the product).
namespace java.net
{
    public class URISyntaxException : java.lang.Exception
    {
        public URISyntaxException(string input, string reason) : base(reason + ": " + input) { }
    }
}
