namespace com.daltedor.common
{
    /// <summary>
    /// The named ways secrets are stored, each encrypting through the provider registered for it. DES and TripleDES
    /// work from the start (StringEncrypter); the DPAPI ones get their providers from NativeFragmentStartup.
    /// </summary>
    public sealed class CryptoProviders : java.lang.Object
    {
        public static readonly CryptoProviders DES = new CryptoProviders("DES", new DesEncrypter());
        /// <summary>Windows DPAPI, current user.</summary>
        public static readonly CryptoProviders DPAPI = new CryptoProviders("DPAPI", null);
        /// <summary>Windows DPAPI, current user, with entropy.</summary>
        public static readonly CryptoProviders alb = new CryptoProviders("DPAPIWithEntropy", null);
        public static readonly CryptoProviders TripleDES = new CryptoProviders("TripleDES", new DesEncrypter(com.daltedor.common.crypto.StringEncrypter.DESEDE_ENCRYPTION_SCHEME));

        private readonly string _name;
        private volatile ICryptoProvider _provider;

        private CryptoProviders(string name, ICryptoProvider provider)
        {
            _name = name;
            _provider = provider;
        }

        public void registerProvider(ICryptoProvider provider)
        {
            _provider = provider;
        }

        public string encrypt(string value)
        {
            return provider().encrypt(value);
        }

        public string decrypt(string value)
        {
            return provider().decrypt(value);
        }

        private ICryptoProvider provider()
        {
            ICryptoProvider provider = _provider;
            if (provider == null) throw new java.lang.IllegalStateException("No crypto provider registered for " + _name);
            return provider;
        }

        public override string ToString() => _name;
    }
}
