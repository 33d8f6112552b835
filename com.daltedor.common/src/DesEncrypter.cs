using com.daltedor.common.crypto;

namespace com.daltedor.common
{
    /// <summary>
    /// Crypto provider over StringEncrypter (DES by default). Empty text stays empty; a failure is logged and gives
    /// empty text.
    /// </summary>
    public class DesEncrypter : java.lang.Object, ICryptoProvider
    {
        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger("com.daltedor.common.DesEncrypter");

        private readonly string _scheme;

        public DesEncrypter() : this(StringEncrypter.DES_ENCRYPTION_SCHEME)
        {
        }

        public DesEncrypter(string scheme)
        {
            _scheme = scheme;
        }

        public virtual string encrypt(string value)
        {
            if (JTextUtil.IsNullOrEmpty(value)) return "";
            try
            {
                return new StringEncrypter(_scheme).encrypt(value);
            }
            catch (StringEncrypter.EncryptionException e)
            {
                Log.log(java.util.logging.Level.SEVERE, "encrypt failed", e);
                return "";
            }
        }

        public virtual string decrypt(string value)
        {
            if (JTextUtil.IsNullOrEmpty(value)) return "";
            try
            {
                return new StringEncrypter(_scheme).decrypt(value);
            }
            catch (StringEncrypter.EncryptionException e)
            {
                Log.log(java.util.logging.Level.SEVERE, "decrypt failed", e);
                return "";
            }
        }
    }
}
