// Stand-in for javax.crypto.spec.DESKeySpec (the Java class library, served by IKVM in the product): the first 8 key bytes.
namespace javax.crypto.spec
{
    public class DESKeySpec : java.lang.Object, java.security.spec.KeySpec
    {
        internal readonly byte[] key = new byte[8];

        public DESKeySpec(byte[] key)
        {
            if (key.Length < 8) throw new java.security.InvalidKeyException("Wrong key size");
            System.Array.Copy(key, this.key, 8);
        }
    }
}
