/*
 * Encrypts strings with DES or DESede through the Java crypto API, returns the ciphertext as
 * Base64, and decrypts such text back to a string. The constructor checks the key, picks the
 * matching key spec, and gets a key factory and cipher once. encrypt and decrypt then rebuild the
 * secret key and re-initialise that one shared cipher on every call, so all calls on an instance
 * use the same cipher object.
 */
using System;
using global::com.daltedor.common.crypto;
using global::com.daltedor.utils;
using global::java.io;
using global::java.lang;
using global::java.security;
using global::java.security.spec;
using global::javax.crypto;
using global::javax.crypto.spec;

namespace com.daltedor.common.crypto
{
	/// <summary>
	/// <p>Title: StringEncrypter</p>
	/// StringEncrypter.java -- A class that contains
	/// methods to encrypt and decrypt strings.  It is a wrapper around
	/// JDK encryption classes to make strings easier to use.
	/// </summary>
	public class StringEncrypter
	{

		/// <summary>
		/// Wraps failures from key setup, encryption or decryption, keeping the original exception
		/// as its cause.
		/// </summary>
		[Serializable]
		public class EncryptionException : java.lang.Exception
		{
			private const long serialVersionUID = 1L;

			public EncryptionException(System.Exception t) : base(t)
			{
			}
		}

		public StringEncrypter() : this("DES")
		{
		}

		public StringEncrypter(string encryptionScheme) : this(encryptionScheme, "<ENCRYPTION_KEY_PLACEHOLDER_PHRASE>")
		{
		}

		/// <summary>
		/// The trimmed key must have at least 24 characters. Each UTF-8 character takes at least
		/// one byte, so the key bytes number at least 24, which is enough for DESedeKeySpec (it
		/// reads the first 24) and for DESKeySpec (it reads the first 8). An unsupported scheme
		/// throws IllegalArgumentException unwrapped, because only the listed crypto exceptions are
		/// caught.
		/// </summary>
		public StringEncrypter(string encryptionScheme, string encryptionKey)
		{
			if (encryptionKey == null)
			{
				string message = "encryption key was null";
				throw new IllegalArgumentException(message);
			}

			if (encryptionKey.Trim().Length < 24)
			{
				string message2 = "encryption key was less than 24 characters";
				throw new IllegalArgumentException(message2);
			}

			try
			{
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(encryptionKey);
				if (encryptionScheme.Equals("DESede"))
				{
					this.keySpec = new DESedeKeySpec(bytes);
				}
				else
				{
					if (encryptionScheme.Equals("DES"))
					{
						this.keySpec = new DESKeySpec(bytes);
					}
					else
					{
						string message3 = "Encryption scheme not supported: " + encryptionScheme;
						throw new IllegalArgumentException(message3);
					}
				}

				this.keyFactory = SecretKeyFactory.getInstance(encryptionScheme);
				this.cipher = Cipher.getInstance(encryptionScheme);
			}
			catch (java.security.InvalidKeyException e)
			{
				throw new EncryptionException(e);
			}
			catch (java.security.NoSuchAlgorithmException e)
			{
				throw new EncryptionException(e);
			}
			catch (javax.crypto.NoSuchPaddingException e)
			{
				throw new EncryptionException(e);
			}
		}

		/// <summary>
		/// Rejects null and whitespace-only input. Each call regenerates the key and initialises
		/// the cipher in mode 1 (Cipher.ENCRYPT_MODE) before encrypting the UTF-8 bytes.
		/// </summary>
		public virtual string encrypt(string unencryptedString)
		{
			if (unencryptedString == null || unencryptedString.Trim().Length == 0)
			{
				string message = "unencrypted string was null or empty";
				throw new IllegalArgumentException(message);
			}

			try
			{
				SecretKey key = this.keyFactory.generateSecret(this.keySpec);
				this.cipher.init(1, key);
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(unencryptedString);
				byte[] array = this.cipher.doFinal(bytes);
				string @base = Utils.toBase64(array);
				return @base;
			}
			catch (System.Exception e)
			{
				throw new EncryptionException(e);
			}
		}

		/// <summary>
		/// Reverses encrypt by decoding the Base64, decrypting in mode 2 (Cipher.DECRYPT_MODE) and
		/// reading the bytes as UTF-8. Malformed Base64, a wrong key or bad padding all surface as
		/// EncryptionException, because every exception is caught.
		/// </summary>
		public virtual string decrypt(string encryptedString)
		{
			if (encryptedString == null || encryptedString.Trim().Length <= 0)
			{
				string message = "encrypted string was null or empty";
				throw new IllegalArgumentException(message);
			}

			try
			{
				SecretKey key = this.keyFactory.generateSecret(this.keySpec);
				this.cipher.init(2, key);
				byte[] array = Utils.fromBase64(encryptedString);
				byte[] bytes = this.cipher.doFinal(array);
				return StringEncrypter.bytes2String(bytes);
			}
			catch (System.Exception e)
			{
				throw new EncryptionException(e);
			}
		}

		private static string bytes2String(byte[] bytes)
		{
			return System.Text.Encoding.UTF8.GetString(bytes);
		}

		public const string DESEDE_ENCRYPTION_SCHEME = "DESede";

		public const string DES_ENCRYPTION_SCHEME = "DES";

		public const string DEFAULT_ENCRYPTION_KEY = "<ENCRYPTION_KEY_PLACEHOLDER_PHRASE>";

		private KeySpec keySpec;

		private SecretKeyFactory keyFactory;

		private Cipher cipher;
	}
}
