/*
 * Encrypts and decrypts strings with AES in CBC mode, and makes short random strings. functon23
 * and functon24 form a pair. Both derive the same 32-byte key from PasswordHash and SaltKey with
 * Rfc2898DeriveBytes, and both use the ASCII bytes of VIKey as the IV. Text from functon23
 * therefore decrypts only while these three fields and the derivation stay unchanged. getAes
 * supplies the cipher object to both.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using com.daltedor.utils.log;

namespace com.daltedor.utils
{

   public static class CryptoUtils
   {
       private static readonly char [] PasswordHashChars = { '<', 'P', 'A', 'S', 'S', 'W', 'D', '>' };
       private static readonly string PasswordHash = new string(PasswordHashChars);

       private static readonly char[] SaltKeyChars = { '<', 'S', 'A', 'L', 'T', '_', 'K', '>' };
       private static readonly string SaltKey = new string(SaltKeyChars);

       /// <summary>
       /// Sixteen characters give 16 ASCII bytes, which matches the 16-byte block size a CBC IV
       /// needs.
       /// </summary>
       private static readonly char[] VIKeyChars = {'<', 'I', 'V', '_', 'P', 'L', 'A', 'C', 'E', 'H', 'O', 'L', 'D', 'E', 'R', '>'};
       private static readonly string VIKey = new string(VIKeyChars);

       /// <summary>
       /// get SymmetricAlgorithm Aes
       /// </summary>
        public static SymmetricAlgorithm getAes( CipherMode cmode, PaddingMode pmode )
        {
            try
            {
                // CreateFromName returns null for an unregistered name, so ?? falls back to
                // Rijndael. If both return null, the Mode assignment throws a
                // NullReferenceException.
                var alg = (SymmetricAlgorithm)CryptoConfig.CreateFromName("AesCryptoServiceProvider") ??
                          (SymmetricAlgorithm)CryptoConfig.CreateFromName("Rijndael");
                alg.Mode = cmode;
                alg.Padding = pmode;
                return alg;
            }
            catch (TargetInvocationException ex)
            {
                Logger.Error(ex,"Method getAes failed on attempt to create non-FIPS compatible algorithm on machine with FIPS mode enabled.");
                throw;
            }
        }

       public static string functon23( string plainText )
       {
           var plainTextBytes = System.Text.Encoding.UTF8.GetBytes( plainText );
           // Asks for 256 / 8 = 32 bytes, a 256-bit key. Fixed inputs always yield the same key.
           var keyBytes = new Rfc2898DeriveBytes( PasswordHash, System.Text.Encoding.ASCII.GetBytes( SaltKey ) ).GetBytes( 256 / 8 );
           // Zero padding fills the last block with 0 bytes, so a 5-byte UTF-8 input becomes one
           // 16-byte block ending in 11 zeros.
           var symmetricKey = getAes( CipherMode.CBC, PaddingMode.Zeros );
           var encryptor = symmetricKey.CreateEncryptor( keyBytes, System.Text.Encoding.ASCII.GetBytes( VIKey ) );

           byte[] cipherTextBytes;
           using ( var memoryStream = new MemoryStream() )
           {
              using ( var cryptoStream = new CryptoStream( memoryStream, encryptor, CryptoStreamMode.Write ) )
              {
                  cryptoStream.Write( plainTextBytes, 0, plainTextBytes.Length );
                  cryptoStream.FlushFinalBlock();
                  // Read only after FlushFinalBlock, so the stream already holds the final padded
                  // block.
                  cipherTextBytes = memoryStream.ToArray();
                  cryptoStream.Close();
              }
              memoryStream.Close();
           }
           return Convert.ToBase64String( cipherTextBytes );
       }

       public static string functon24( string encryptedText )
       {
           var cipherTextBytes = Convert.FromBase64String( encryptedText );
           var keyBytes = new Rfc2898DeriveBytes( PasswordHash, System.Text.Encoding.ASCII.GetBytes( SaltKey ) ).GetBytes( 256 / 8 );
           // No padding is removed here. The zero bytes added by functon23 survive decryption and
           // are stripped by TrimEnd below.
           var symmetricKey = getAes( CipherMode.CBC, PaddingMode.None );
           var decryptor = symmetricKey.CreateDecryptor( keyBytes, System.Text.Encoding.ASCII.GetBytes( VIKey ) );

           var memoryStream = new MemoryStream( cipherTextBytes );
           var cryptoStream = new CryptoStream( memoryStream, decryptor, CryptoStreamMode.Read );

           // The ciphertext length bounds the plaintext, since padding only ever adds bytes.
           var plainTextBytes = new byte[cipherTextBytes.Length];
           var decryptedByteCount = cryptoStream.Read( plainTextBytes, 0, plainTextBytes.Length );
           memoryStream.Close();
           cryptoStream.Close();

           // Removes the padding zeros, and also any NUL characters that ended the original text.
           return System.Text.Encoding.UTF8.GetString( plainTextBytes, 0, decryptedByteCount ).TrimEnd("\0".ToCharArray()); 
       }

       public static string createRandomPhrase()
       {
           //Generate a cryptographic random number using the cryptographic service provider
           var rng = RandomNumberGenerator.Create();
           var cryptoRandomDataForStringObfuscation = new byte[50];
           rng.GetNonZeroBytes( cryptoRandomDataForStringObfuscation );
           // 50 bytes encode to 68 Base64 characters. Only the first 10 are kept, drawn from A–Z,
           // a–z, 0–9, '+' and '/', and never the '=' padding.
           return Convert.ToBase64String( cryptoRandomDataForStringObfuscation ).Substring( 0, 10 );
       }
   }
}
