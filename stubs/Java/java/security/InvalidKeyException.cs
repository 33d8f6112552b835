// Stand-in for java.security.InvalidKeyException (the Java class library, served by IKVM in the product).
namespace java.security
{
    public class InvalidKeyException : GeneralSecurityException
    {
        public InvalidKeyException(string message) : base(message) { }
        public InvalidKeyException(string message, System.Exception cause) : base(message, cause) { }
    }
}
