// Stand-in for java.security.NoSuchAlgorithmException (the Java class library, served by IKVM in the product).
namespace java.security
{
    public class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
    }
}
