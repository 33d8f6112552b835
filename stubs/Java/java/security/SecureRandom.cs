// Stand-in for java.security.SecureRandom (the Java class library, served by IKVM in the product): random bits from
// the system's cryptographic generator.
namespace java.security
{
    public class SecureRandom : java.util.Random
    {
        private static readonly System.Security.Cryptography.RandomNumberGenerator Rng = System.Security.Cryptography.RandomNumberGenerator.Create();

        protected override int next(int bits)
        {
            byte[] b = new byte[4];
            lock (Rng) Rng.GetBytes(b);
            return (int)((uint)System.BitConverter.ToInt32(b, 0) >> (32 - bits));
        }
    }
}
