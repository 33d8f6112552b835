using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using IKVM.Runtime;
using com.daltedor.utils;
using com.daltedor.utils.log;


namespace com.daltedor.license
{
    public class DataCrypto
    {
        public DataCrypto()
        {
            _rsa = new RSACryptoServiceProvider();
            _ByteConverter = new UnicodeEncoding();
        }

        /// <summary>
        /// Setting the public key clears the private key, so HashData returns null until a private
        /// key is set again.
        /// </summary>
        public string PublicKey
        {
            set
            {
                _PublicKey = value;
                _PrivateKey = null;
                _rsa.FromXmlString(_PublicKey);
            }
        }

        public string PrivateKey
        {
            set
            {
                _PrivateKey = value;
                _PublicKey = null;
                _rsa.FromXmlString(_PrivateKey);
            }
        }

        /// <summary>
        /// Signs only when the private key was the last key set, and returns null otherwise. The
        /// text is signed as UTF-16 bytes with SHA-1, and the result is Base64.
        /// </summary>
        public string HashData(string Data)
        {
            if (_PrivateKey == null)
                return null;

            byte[] hash = _ByteConverter.GetBytes(Data);
            byte[] signedHash = _rsa.SignData(hash, new SHA1CryptoServiceProvider());
            return Convert.ToBase64String(signedHash);
        }

        /// <summary>
        /// The data must be encoded as UTF-16, as HashData does, or verification fails. SignedData
        /// that is not valid Base64 makes FromBase64String throw.
        /// </summary>
        public bool VerifyHashData(string Data, string SignedData)
        {
            byte[] hash = _ByteConverter.GetBytes(Data);
            byte[] signedHash = Convert.FromBase64String(SignedData);
            return _rsa.VerifyData(hash, new SHA1CryptoServiceProvider(), signedHash);
        }


        private const int cKeyLength = 16;
        
        private string _PublicKey;
        private string _PrivateKey;
        RSACryptoServiceProvider _rsa;
        UnicodeEncoding _ByteConverter;


        /// <summary>
        /// Gives whole seconds since 1970-01-01, with any fraction cut off; for example 1970-01-02
        /// gives 86400. The date is used as it is, so the caller must pass UTC.
        /// </summary>
        public static long GetEpochTime(DateTime utcDate)
        {
            return (long)(utcDate - new DateTime(1970, 1, 1)).TotalSeconds;
        }
        


        /// <summary>
        /// The key must be exactly 16 characters, or the method returns false with empty output.
        /// With ECB and no padding, the cleartext byte count must be a multiple of 16, or
        /// FlushFinalBlock throws. The output is two uppercase hex digits per byte, so 16 bytes
        /// give 32 characters.
        /// </summary>
        public static bool EncryptString(string strClearText, string strKey, out string strEncText)
        {
            strEncText = string.Empty;

            if (strKey.Length != cKeyLength)
            {
                return false;
            }

            // Create array of keybytes size cKeyLength from the beginning of the server supplied key.
            byte[] bKey = Encoding.UTF8.GetBytes(strKey.Substring(0, cKeyLength));

            // No IV is used in ECB mode.
            byte[] bIV = null;

            // Create array of bytes from the cleartext.
            byte[] bClearValue = Encoding.UTF8.GetBytes(strClearText);
            
            // Create an AES instance with ECB mode and no padding.
            SymmetricAlgorithm aes = CryptoUtils.getAes(CipherMode.ECB, PaddingMode.None);

            // Set the blocksize to 128 bits.
            aes.BlockSize = 128;
            
            // Create crypto stream for encoding the cleartext using the key.
            MemoryStream msEncrypt = new MemoryStream(30);
            CryptoStream csEncrypt = new CryptoStream(msEncrypt, aes.CreateEncryptor(bKey, bIV), CryptoStreamMode.Write);

            // Write cleartext bytes to the encoding stream.
            csEncrypt.Write(bClearValue, 0, bClearValue.Length);
            // Complete final cipher block encryption.
            csEncrypt.FlushFinalBlock();

            // Convert the encoded memory stream to a string.
            strEncText = EncodingUtil.HexEncode(msEncrypt.ToArray(), "X2", string.Empty);

            // Return the encoded string.
            return true;
        }

        //-----------------------------------------------------------------------
        //static  RSA class to do stuff
        static  RSACryptoServiceProvider m_rsa = new RSACryptoServiceProvider(1024);

        //static members for RSA keypair storage
        private static string m_keys = "RSA_PRIVATE_KEY_PLACEHOLDER";

        //key size according to the key we are using
        static  int c_dwKeySize = 1024;



        //-----------------------------------------------------------------------
        //used to load the values from keys & to load the provider
        public static void GenerateKeys()
        {
            //initialize the RSA class with the key values
            m_rsa.FromXmlString(m_keys); 
        }

        //-----------------------------------------------------------------------
        
        static public string DecryptData(string data)
        {
            //to make sure we always decrypt correctly
            GenerateKeys();
            //because we encrypt data in loads of 128 bytes, we need to
            //work out how many blocks we're going to have to decrypt
            int nBlockSize =  c_dwKeySize / 8 % 3 != 0 ? 
                                (((c_dwKeySize / 8) / 3) * 4) + 4 : 
                                ((c_dwKeySize / 8) / 3) * 4;

            //get the total number
            int nTotalBlocks = (data.Length / nBlockSize);

            //temp holder
            System.Collections.ArrayList baTemp = new System.Collections.ArrayList();

            //decrypty and build temp bytearray
            for (int i = 0; i<nTotalBlocks; i++)
            {
                //decrypt the incoming string first, return is a string
                //converted from base64
                byte[] baTemp2 = Convert.FromBase64String(
                    data.Substring(nBlockSize*i, nBlockSize));

                //reverse the array to get the correct format
                Array.Reverse(baTemp2);

                //decrypt and add to array
                baTemp.AddRange(m_rsa.Decrypt(baTemp2, true));
            }

            // The bytes are read back as UTF-32, the same encoding EncryptData writes.
            return Encoding.UTF32.GetString(baTemp.ToArray(typeof(byte)) as byte[]);

        }
        public static string DeobfuscateData(string data)
        {
            int i = 0;
            int j = 0;
            char[] ec = new char[data.Length];
            for (i = 0, j = 0; i < data.Length; i++)
                if (data[i] > 31)
                    ec[j++] = data[i];
            // j is the count of kept characters, so the result holds only those.
            char[] c = new char[j];
            Array.Copy(ec, c, j);
            return new string(c);
        }




        //-----------------------------------------------------------------------

        static public string EncryptData(string data)
        {
            //to make sure we always decrypt correctly
            GenerateKeys();

            //encrypt using loads of 128 bytes

            int nBlockSize = 128;

            //first get byte array representation of string
            byte[] baValue = Encoding.UTF32.GetBytes(data);

            // Leave room for the OAEP padding
            nBlockSize = nBlockSize - 42;

            // Each chunk takes 86 bytes (128 - 42). For example, 200 bytes give nTotals 2 and
            // three chunks of 86, 86 and 28 bytes.
            int baLength = baValue.Length;
            //work out how many times we've to encrypt
            int nTotals = baLength / nBlockSize;

            //stringbuilder to contain final output
            StringBuilder sb = new StringBuilder();

            //loop through block at a time
            for (int i = 0; i <= nTotals; i++)
            {
                // The last chunk takes whatever remains. When the length is an exact multiple of
                // 86, the final pass builds an empty chunk, and it is still encrypted and
                // appended.
                byte[] baTemp = new byte[baLength - (nBlockSize * i) > nBlockSize ?
                                            nBlockSize :
                                            baLength - (nBlockSize * i)];
                //copy chunk into temp array
                Buffer.BlockCopy(baValue, nBlockSize * i, baTemp, 0, baTemp.Length);


                //encrypt
                byte[] baOutput = m_rsa.Encrypt(baTemp, true);

                //reverse bytes so BC lib can read back in again
                Array.Reverse(baOutput);
                
                //append to stringbuilder as base64 string
                sb.Append(Convert.ToBase64String(baOutput));
            }
            
            //return output
            return sb.ToString();
        }

        //-----------------------------------------------------------------------
        public static string ObfuscateData(string data)
        {
            // Inserts 4 characters with codes 1..29 at each position r. The step of 4..9 is
            // counted on the string after insertion, so the output grows and varies with the clock
            // seed.
            string ret = data;
			Random rnd = new Random((int) DateTime.Now.Ticks);
            for (int r = 0, j = 0; r < ret.Length; r+= rnd.Next(4,10))
                for (j=0; j<4; j++)
                    ret = ret.Insert(r, "" + Convert.ToChar(rnd.Next(1,30)));
            return ret;
        }
    }
}
