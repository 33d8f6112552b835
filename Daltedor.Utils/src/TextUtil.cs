/*
 * Groups static helpers for escaping and replacing text, per-user DPAPI encryption of strings to
 * Base64 and back, wrapping a WinForms control's text to its width, and lenient parsing.
 * EncryptString and DecryptString share one entropy array, so a round trip needs the same
 * useEntropy flag and the same Windows user on both calls. Empty input gives an empty string in
 * both directions.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using Daltedor.Utils;

namespace Daltedor.Utils
{
    public class TextUtil
    {
        public static string EncodeToUnicodeEscape(string unicodeStr)
        {
            StringBuilder encodedStr = new StringBuilder();

            foreach (char ch in unicodeStr)
            {
                if ((int)ch > 127)
                {
                    string encodedCh = "\\u" + ((int)ch).ToString("x4");
                    encodedStr.Append(encodedCh);
                }
                else
                {
                    encodedStr.Append(ch);
                }
            }
            return encodedStr.ToString();
        }

        public static string DoubleAmpersand(string str)
        {
            // WinForms treats a single & in control text as a mnemonic marker, so "R&D" becomes
            // "R&&D" to show the ampersand itself.
            return string.IsNullOrEmpty(str) ? str : str.Replace("&", "&&");
        }

        // Placeholder entropy; supply the deployment's own bytes.
        private static readonly byte[] Entropy = new byte[] {
                    0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F,
                };

        private static byte[] getEntropyFactor()
        {
            return Entropy;
        }

        public static string ReplaceLastOccurrence(string source, string find, string replace)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(find))
                return source;
            int place = source.LastIndexOf(find);

            if (place == -1)
                return source;

            // For example, source "a.b.c" with find "." and replace "-" gives "a.b-c".
            return source.Remove(place, find.Length).Insert(place, replace);
        }

        public static string DecryptString(string str, bool useEntropy)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            byte[] stringBytes = Convert.FromBase64String(str);

            // Data protected by another user, or with a different useEntropy choice, throws
            // CryptographicException here. Input that is not valid Base64 has already thrown
            // FormatException in Convert.FromBase64String.
            byte[] valueBytes = ProtectedData.Unprotect(stringBytes, useEntropy ? getEntropyFactor() : null, DataProtectionScope.CurrentUser);

            return Encoding.UTF8.GetString(valueBytes);
        }

        public static string EncryptString(string str, bool useEntropy)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            byte[] stringBytes = Encoding.UTF8.GetBytes(str);

            byte[] valueBytes = ProtectedData.Protect(stringBytes, useEntropy ? getEntropyFactor() : null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(valueBytes);
        }

        public static void WrapCtrlTextToPreferredSize(Control ctrl)
        {
            char[] delimiterChars = { ' ', '\t', ',', '.', ';' };
            string originalText = ctrl.Text;
            string s = ctrl.Text;
            // Each pass rebuilds the text from originalText, so only one line break exists at a
            // time. The break moves back to an earlier delimiter until PreferredSize fits or no
            // delimiter is left.
            while (ctrl.PreferredSize.Width > ctrl.Size.Width)
            { 
                int gIdx = s.LastIndexOfAny(delimiterChars);
                if (gIdx < 0)
                    return;
                s = s.Substring(0, s.LastIndexOfAny(delimiterChars));
                // Whitespace at the break is replaced by the newline, while any other delimiter
                // stays at the end of the line. For example, "Hello world, again" first becomes
                // "Hello world,\nagain", and if that is still too wide it becomes "Hello world,\n
                // again", breaking after the comma.
                ctrl.Text = char.IsWhiteSpace(originalText[s.Length])
                    ? originalText.Remove(s.Length, 1).Insert(s.Length, Environment.NewLine)
                    : originalText.Insert(s.Length + 1, Environment.NewLine);
            }
        }

        public static bool IsValidEmailAddress(string emailaddress)
        {
            try
            {
                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(emailaddress);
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
			try {
				long tmp;
				// A failed parse leaves tmp at 0, so null or unparsable input gives IntPtr.Zero.
				long.TryParse(val, out tmp);
				return new IntPtr(tmp);
			}
			catch { }
			return IntPtr.Zero;
		}
    }
}
