// Stand-in for javax.crypto.SecretKey (the Java class library, served by IKVM in the product).
namespace javax.crypto
{
    public interface SecretKey
    {
        string getAlgorithm();
        byte[] getEncoded();
    }
}
