/*
 * Static helpers hand a string to a new StringEncrypter to encrypt or decrypt it, returning an
 * empty string for null or empty input and for any EncryptionException, which is logged as SEVERE.
 */
using System;
using System.Runtime;

using IKVM.Attributes;
using IKVM.Runtime;

using com.daltedor.common.crypto;

using j = global::java;
using ms = global::com.daltedor.common.crypto;


namespace com.daltedor.common.crypto {
	public class Crypto : global::java.lang.Object {

		private static readonly global::java.util.logging.Logger Log;

		public static string encrypt(string value) {
			if (JTextUtil.IsNullOrEmpty(value)) {
				// An empty result means either empty input or a failed call, so callers cannot
				// tell these apart.
				return "";
			}
			try {
				// A new StringEncrypter is built on each call, so calls share no instance.
				return new StringEncrypter().encrypt(value);
			} catch (StringEncrypter.EncryptionException ex) {
				Log.log(global::java.util.logging.Level.SEVERE, "encrypt failed", (global::System.Exception) ex);
				return "";
			}
		}

		public static string decrypt(string value) {
			if (JTextUtil.IsNullOrEmpty(value)) {
				return "";
			}
			try {
				return new StringEncrypter().decrypt(value);
			} catch (StringEncrypter.EncryptionException ex) {
				Log.log(global::java.util.logging.Level.SEVERE, "decrypt failed.", (global::System.Exception) ex);
				return "";
			}
		}

		static Crypto() {
			// The logger takes this class's full .NET type name.
			Log = global::java.util.logging.Logger.getLogger(typeof(Crypto).FullName);
		}
	}
}
