// Stand-in for javax.crypto.NoSuchPaddingException (the Java class library, served by IKVM in the product).
namespace javax.crypto
{
    public class NoSuchPaddingException : java.security.GeneralSecurityException
    {
        public NoSuchPaddingException(string message) : base(message) { }
    }
}
