// Stand-in for java.text.ParseException (the Java class library, served by IKVM in the product).
namespace java.text
{
    public class ParseException : java.lang.Exception
    {
        public ParseException(string s, int errorOffset) : base(s + " (at offset " + errorOffset + ")") { }
    }
}
