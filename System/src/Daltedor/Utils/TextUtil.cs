/*
 * Static helpers with no shared mutable state: escaping non-ASCII text, WinForms caption and
 * wrapping fixes, last-match replacement, DPAPI string encryption and small parsers. EncryptString
 * and DecryptString work as a pair. Their Base64 output can only be read back under the same
 * Windows user and with the same useEntropy flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Reflection;

namespace Daltedor.Utils
{
    public static class TextUtil
    {
        /// <summary>
        /// Extra entropy given to DPAPI when useEntropy is true. Changing it leaves strings
        /// encrypted earlier with entropy unreadable.
        /// </summary>
        private static readonly byte[] Entropy = { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
		                                           0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };

        public static string EncodeToUnicodeEscape(string unicodeStr)
        {
            var sb = new StringBuilder();
            foreach (char ch in unicodeStr)
            {
                if (ch > 0x7f)
                {
                    string str = @"\u" + ((int)ch).ToString("x4");
                    sb.Append(str);
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// In WinForms text an &amp; marks a mnemonic, so doubling it shows a literal ampersand:
        /// "A&amp;B" becomes "A&amp;&amp;B".
        /// </summary>
        public static string DoubleAmpersand(this string str)
        {
            return string.IsNullOrEmpty(str) ? str : str.Replace("&", "&&");
        }

        private static byte[] getEntropyFactor()
        {
            return Entropy;
        }

        /// <summary>
        /// For example, source "a.b.c" with find "." and replace "-" finds the last match at 3 and
        /// gives "a.b-c". No match, or an empty source or find, returns source unchanged.
        /// </summary>
        public static string ReplaceLastOccurrence(string source, string find, string replace)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(find))
                return source;

            int place = source.LastIndexOf(find);

            if (place == -1)
                return source;

            string result = source.Remove(place, find.Length).Insert(place, replace);

            return result;
        }


        /// <summary>
        /// Reverses EncryptString by decoding Base64, unprotecting in CurrentUser scope, then
        /// decoding UTF-8. useEntropy must match the value used when encrypting.
        /// </summary>
        public static string DecryptString(string str, bool useEntropy)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            var dataBytes = Convert.FromBase64String(str);

            var unprotectedData = ProtectedData.Unprotect(dataBytes, useEntropy ? getEntropyFactor() : null,
                DataProtectionScope.CurrentUser);

            return Encoding.UTF8.GetString(unprotectedData);

        }

        public static string EncryptString(string str, bool useEntropy)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            byte[] bytes = Encoding.UTF8.GetBytes(str);

            // The result is tied to the current Windows user account, so another user cannot
            // unprotect it.
            var encryptedData = ProtectedData.Protect(bytes, useEntropy ? getEntropyFactor() : null, DataProtectionScope.CurrentUser);

            return Convert.ToBase64String(encryptedData);
        }

        public static void WrapCtrlTextToPreferredSize(this Control ctrl)
        {
            var splitors = new[] { ' ', '\t', ',', '.', ';' };
            string allText = ctrl.Text;
            string candidateText = ctrl.Text;
            // Breaks the line at the last separator before the overflow (a blank is replaced, a
            // punctuation mark is kept before the newline), moving left until
            // the text fits or no separator remains. Each pass rebuilds from the original text, so
            // only one break is ever present.
            while (ctrl.PreferredSize.Width > ctrl.Size.Width)
            {
                // With no separator left, the method stops and the control keeps the last text it
                // tried.
                if (candidateText.LastIndexOfAny(splitors) < 0)
                    return;

                candidateText = candidateText.Substring(0, candidateText.LastIndexOfAny(splitors));
                // For "one two", the blank at 3 is replaced, giving "one", newline, "two". For
                // "a,b", the comma at 1 stays and the newline goes after it.
                ctrl.Text = char.IsWhiteSpace(allText[candidateText.Length])
                    ? allText.Remove(candidateText.Length, 1).Insert(candidateText.Length, Environment.NewLine)
                    : allText.Insert(candidateText.Length + 1, Environment.NewLine);
            }
        }

        /// <summary>
        /// Valid only means the MailAddress constructor accepts the string; null, empty or
        /// malformed input throws, which yields false.
        /// </summary>
        public static bool IsValidEmailAddress(string emailaddress)
        {
            try
            {
                var mailAddress = new MailAddress(emailaddress);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Version GetAsmVersion()
        {
            return typeof(TextUtil).Assembly.GetName().Version;
        }

        public static IntPtr ParseIntPtr(string val)
        {
            long x;
            IntPtr p;
            try
            {
                // A failed TryParse leaves x at 0, giving IntPtr.Zero. In a 32-bit process, a
                // value beyond the int range makes the IntPtr constructor throw, which the catch
                // also turns into Zero.
                long.TryParse(val, out x);
                p = new IntPtr(x);
            }
            catch
            {

                p = IntPtr.Zero;
            }
            return p;
        }
    }
}
