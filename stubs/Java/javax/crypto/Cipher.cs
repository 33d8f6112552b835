// Stand-in for javax.crypto.Cipher (the Java class library, served by IKVM in the product) for "DES" and "DESede"
// (ECB with PKCS5 padding, the Java defaults), over System.Security.Cryptography.
using System.Security.Cryptography;

namespace javax.crypto
{
    public class Cipher : java.lang.Object
    {
        public const int ENCRYPT_MODE = 1;
        public const int DECRYPT_MODE = 2;

        private readonly string _algorithm;
        private ICryptoTransform _transform;

        private Cipher(string algorithm) { _algorithm = algorithm; }

        public static Cipher getInstance(string transformation)
        {
            string alg = transformation.Split('/')[0];
            if (alg != "DES" && alg != "DESede") throw new java.security.NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
            if (transformation.Contains("/") && !transformation.EndsWith("/ECB/PKCS5Padding")) throw new NoSuchPaddingException(transformation);
            return new Cipher(alg);
        }

        public virtual void init(int opmode, SecretKey key)
        {
            if (key == null || key.getAlgorithm() != _algorithm) throw new java.security.InvalidKeyException("Wrong algorithm: " + _algorithm + " required");
            SymmetricAlgorithm a = _algorithm == "DES" ? (SymmetricAlgorithm)DES.Create() : TripleDES.Create();
            a.Mode = CipherMode.ECB;
            a.Padding = PaddingMode.PKCS7;
            try
            {
                a.Key = key.getEncoded();
            }
            catch (CryptographicException e)
            {
                throw new java.security.InvalidKeyException(e.Message, e);
            }
            _transform = opmode == ENCRYPT_MODE ? a.CreateEncryptor() : a.CreateDecryptor();
        }

        public virtual byte[] doFinal(byte[] input)
        {
            if (_transform == null) throw new java.lang.IllegalStateException("Cipher not initialized");
            try
            {
                return _transform.TransformFinalBlock(input, 0, input.Length);
            }
            catch (CryptographicException e)
            {
                throw new java.security.GeneralSecurityException(e.Message, e);
            }
        }
    }
}
