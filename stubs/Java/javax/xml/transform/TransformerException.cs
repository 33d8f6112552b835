// Stand-in for javax.xml.transform.TransformerException (the Java class library, served by IKVM in the product).
namespace javax.xml.transform
{
    public class TransformerException : java.lang.Exception
    {
        public TransformerException(string message) : base(message) { }
        public TransformerException(System.Exception cause) : base(cause) { }
    }
}
