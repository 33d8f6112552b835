using com.daltedor.common.crypto;
using Xunit;

namespace Harmony.Tests.Common
{
    // Stored secrets: StringEncrypter (DES by default) turns text into Base64 and back.
    public class StringEncrypterTests
    {
        [Fact]
        public void EncryptedTextDecryptsToTheOriginal()
        {
            var encrypter = new StringEncrypter();
            string secret = encrypter.encrypt("user:p@ss");
            Assert.NotEqual("user:p@ss", secret);
            Assert.Equal("user:p@ss", encrypter.decrypt(secret));
        }

        [Fact]
        public void NonAsciiTextDecryptsToTheOriginal()
        {
            var encrypter = new StringEncrypter();
            Assert.Equal("Jürgen:Paßwort", encrypter.decrypt(encrypter.encrypt("Jürgen:Paßwort")));
        }

        [Fact]
        public void TextEncryptedWithAnotherKeyIsRejected()
        {
            string secret = new StringEncrypter("DES", "another key of twenty-four chars").encrypt("user:p@ss");
            Assert.Throws<StringEncrypter.EncryptionException>(() => new StringEncrypter().decrypt(secret));
        }
    }
}
