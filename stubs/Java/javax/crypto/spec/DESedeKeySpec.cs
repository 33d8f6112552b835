// Stand-in for javax.crypto.spec.DESedeKeySpec (the Java class library, served by IKVM in the product): the first 24 key bytes.
namespace javax.crypto.spec
{
    public class DESedeKeySpec : java.lang.Object, java.security.spec.KeySpec
    {
        internal readonly byte[] key = new byte[24];

        public DESedeKeySpec(byte[] key)
        {
            if (key.Length < 24) throw new java.security.InvalidKeyException("Wrong key size");
            System.Array.Copy(key, this.key, 24);
        }
    }
}
