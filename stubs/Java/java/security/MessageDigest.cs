// Stand-in for java.security.MessageDigest (the Java class library, served by IKVM in the product), over
// System.Security.Cryptography.
namespace java.security
{
    public class MessageDigest : java.lang.Object
    {
        private readonly string _algorithm;

        private MessageDigest(string algorithm) { _algorithm = algorithm; }

        public static MessageDigest getInstance(string algorithm)
        {
            using (create(algorithm)) return new MessageDigest(algorithm);
        }

        private static System.Security.Cryptography.HashAlgorithm create(string algorithm)
        {
            switch ((algorithm ?? "").ToUpperInvariant())
            {
                case "MD5": return System.Security.Cryptography.MD5.Create();
                case "SHA-1": case "SHA1": case "SHA": return System.Security.Cryptography.SHA1.Create();
                case "SHA-256": return System.Security.Cryptography.SHA256.Create();
                case "SHA-512": return System.Security.Cryptography.SHA512.Create();
                default: throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
            }
        }

        public virtual byte[] digest(byte[] input)
        {
            using (var h = create(_algorithm)) return h.ComputeHash(input);
        }
    }
}
