/*
 * Turns byte arrays into hexadecimal text, with an optional marker written before each byte.
 */
using System.Text;
using System.Security.Cryptography;
using System.Linq;
using com.daltedor.utils;

namespace com.daltedor.license
{
    class EncodingUtil
    {
        public static string Encode(string toEncode, string format)
        {
            byte[] array = System.Text.Encoding.ASCII.GetBytes(toEncode);
            // ASCII turns characters outside its range into '?', so the text "A é" with format
            // "X2" becomes "%41%20%3F".
            return HexEncode(array, format, "%");
        }

        /// <summary>
        /// Each byte is formatted as an int with the given format, so {0x0A, 0xFF} with "X2" and an
        /// empty separator gives "0AFF".
        /// </summary>
        public static string HexEncode(byte[] arr, string format, string preSeparator)
        {
            StringBuilder strBuf = new StringBuilder(100);
            for (int i = 0; i < arr.Length; i++)
            {
                if (CultureUtils.NotEmpty(preSeparator))
                {
                    strBuf.Append(preSeparator);
                }
                strBuf.Append(((int)arr[i]).ToString(format));
            }

            return strBuf.ToString();
        }


    }
}
