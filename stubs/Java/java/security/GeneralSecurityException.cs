// Stand-in for java.security.GeneralSecurityException (the Java class library, served by IKVM in the product).
namespace java.security
{
    public class GeneralSecurityException : java.lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string message) : base(message) { }
        public GeneralSecurityException(string message, System.Exception cause) : base(message, cause) { }
    }
}
