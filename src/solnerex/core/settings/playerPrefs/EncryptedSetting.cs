/*
 * Stores a string in player prefs as Base64 ciphertext. set encrypts the UTF-8 bytes through
 * modValue and passes the Base64 text to the base setting, and Get undoes both steps. The
 * constructor fixes the cipher's key and IV from the password, so one instance reads and writes
 * with the same pair.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace solnerex.core.settings.playerPrefs
{
	/// <summary>
	/// Typed wrapper around <see cref="PlayerPrefs"/>. Encrypts the stored value. 
	/// </summary>
	public class EncryptedSetting : PrefSetting<string>
	{
		#region Rijndael

		private const int KEYSIZE = 256;
		private const int BLOCKSIZE = 128;
		private readonly RijndaelManaged rijndael;


		#endregion

		/// <summary>
		/// Key and IV both come from the password, so the same password reads back what it wrote.
		/// </summary>
		public EncryptedSetting( string key, string password, ISetting<string> namespaceSetting = null )
			: base( key, string.Empty, PrefStorage.TryGetString, PrefStorage.SetString, PrefStorage.DeleteKey, StringComparer.Ordinal, namespaceSetting )
		{
			// SHA-384 gives 48 bytes. The first KEYSIZE / 8 = 32 become the 256-bit key, and the
			// other 16 fill the 128-bit IV that BLOCKSIZE calls for.
			byte[] secret = SHA384.HashData( Encoding.UTF8.GetBytes( password ) );
			rijndael = new RijndaelManaged { KeySize = KEYSIZE, BlockSize = BLOCKSIZE };
			rijndael.Key = secret[..(KEYSIZE / 8)];
			rijndael.IV = secret[(KEYSIZE / 8)..];
		}

		protected override void set( string value )
		{
			byte[] cipherBytes = modValue(Encoding.UTF8.GetBytes(value), true);
			base.set(Convert.ToBase64String(cipherBytes));
		}
		public override string Get()
		{
			string value = base.Get();
			// An empty value skips decryption. That covers both the default and an empty string
			// that was stored.
			if (!string.IsNullOrEmpty(value))
			{
				try
				{
					byte[] plainBytes = modValue(Convert.FromBase64String(value), false);
					value = Encoding.UTF8.GetString(plainBytes);
				}
				catch (CryptographicException cr)
				{
					Debug.LogError(string.Format("Stored value for {0} is corrupted!\n{1}", storageKey, cr));
					// A value that fails to decrypt is deleted, so the base.Get that follows
					// returns the default instead of the broken entry.
					Delete();
					value = base.Get();
				}
			}
			return value;
		}

		/// <summary>
		/// Encrypts or decrypts the given bytes with the rijndael cipher.
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="encrypt"></param>
		/// <returns></returns>
		private byte[] modValue(byte[] buffer, bool encrypt)
		{
			// Empty input comes back unchanged, so an empty string is stored as an empty Base64
			// string.
			if (buffer.Length <= 0)
			{
				return buffer;
			}
			byte[] encryptedEnteties = null;
			using (MemoryStream input = new MemoryStream())
			{
				ICryptoTransform cryptoTransform;
				if (encrypt)
				{
					cryptoTransform = rijndael.CreateEncryptor();
				}
				else
				{
					cryptoTransform = rijndael.CreateDecryptor();
				}
				try
				{
					using (CryptoStream cryptoStream = new CryptoStream(input, cryptoTransform, CryptoStreamMode.Write))
					{
						cryptoStream.Write(buffer, 0, buffer.Length);
						// FlushFinalBlock writes the padded final block; without it the output
						// would lose its last bytes.
						cryptoStream.FlushFinalBlock();
					}
				}
				finally
				{
					cryptoTransform.Dispose();
				}
				encryptedEnteties = input.ToArray();
			}
			return encryptedEnteties;
		}


	}
}
