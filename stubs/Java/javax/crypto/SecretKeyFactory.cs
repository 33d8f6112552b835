// Stand-in for javax.crypto.SecretKeyFactory (the Java class library, served by IKVM in the product) for DES and DESede.
namespace javax.crypto
{
    public class SecretKeyFactory : java.lang.Object
    {
        private readonly string _algorithm;

        private SecretKeyFactory(string algorithm) { _algorithm = algorithm; }

        public static SecretKeyFactory getInstance(string algorithm)
        {
            if (algorithm != "DES" && algorithm != "DESede") throw new java.security.NoSuchAlgorithmException(algorithm + " SecretKeyFactory not available");
            return new SecretKeyFactory(algorithm);
        }

        public virtual SecretKey generateSecret(java.security.spec.KeySpec keySpec)
        {
            if (_algorithm == "DES" && keySpec is spec.DESKeySpec des) return new Key(_algorithm, des.key);
            if (_algorithm == "DESede" && keySpec is spec.DESedeKeySpec ede) return new Key(_algorithm, ede.key);
            throw new java.security.GeneralSecurityException("Inappropriate key specification");
        }

        private sealed class Key : java.lang.Object, SecretKey
        {
            private readonly string _algorithm;
            private readonly byte[] _key;
            internal Key(string algorithm, byte[] key) { _algorithm = algorithm; _key = (byte[])key.Clone(); }
            public string getAlgorithm() => _algorithm;
            public byte[] getEncoded() => (byte[])_key.Clone();
        }
    }
}
