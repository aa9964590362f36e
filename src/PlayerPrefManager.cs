/*
 * Stores PlayerPrefs strings encrypted: SetString encrypts and saves, GetString loads and
 * decrypts, with Base64 text in between. Encrypt and Decrypt derive the same 32-byte key from the
 * fixed password and salt through Rfc2898DeriveBytes and use the fixed IV in CBC mode, so a stored
 * value only reads back while all three stay unchanged.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class PlayerPrefManager : MonoBehaviour {

	private static readonly string PasswordHash = "PASSWORD_PLACEHOLDER";
	private static readonly string SaltKey = "SALT_PLACEHOLDER";
	private static readonly string VIKey = "PLACEHOLDER_IV16";

	public void SetString(string key, string val)
	{
		Debug.Log("Setting String : "+key+","+val);
		PlayerPrefs.SetString(key,Encrypt(val));
	}

	public string GetString(string key)
	{
		string encrypted = PlayerPrefs.GetString(key);
		// PlayerPrefs.GetString yields an empty string for a missing key, and returning it here
		// skips decryption.
		if(encrypted == string.Empty)
		{
			return string.Empty;
		}
		
		return Decrypt(encrypted);
	}

	public string Encrypt(string plainText)
	{
		byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
		
		//derive key and IV
		byte [] keyBytes = new Rfc2898DeriveBytes(PasswordHash,Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
		
		RijndaelManaged symmetricKey = new RijndaelManaged();
		
		symmetricKey.Mode = CipherMode.CBC;
		// Zero padding fills the last 16-byte block with 0 bytes, and Decrypt reads with no
		// padding and trims them, so the two settings must stay paired; a 3-byte value becomes one
		// 16-byte block, 24 Base64 characters.
		symmetricKey.Padding = PaddingMode.Zeros;
		
		ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes,Encoding.ASCII.GetBytes(VIKey));
		
		byte [] cipherTextBytes;
		
		using(MemoryStream memStreamEncrypt = new MemoryStream())
		{
			using(CryptoStream cryptoStreamEncryptor = new CryptoStream(memStreamEncrypt,encryptor,CryptoStreamMode.Write))
			{
				cryptoStreamEncryptor.Write(plainTextBytes,0,plainTextBytes.Length);
				cryptoStreamEncryptor.FlushFinalBlock();
				cipherTextBytes = memStreamEncrypt.ToArray();
				cryptoStreamEncryptor.Close();
			}
			
			memStreamEncrypt.Close();
		}
		
		return System.Convert.ToBase64String(cipherTextBytes);
	}
	
	
	public string Decrypt(string encryptedText)
	{
		try
		{
			byte[] cipherTextBytes = System.Convert.FromBase64String(encryptedText);
			
			//derive key and iv
			byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash,Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
			
			RijndaelManaged symmetricKey = new RijndaelManaged();
			
			symmetricKey.Mode = CipherMode.CBC;
			symmetricKey.Padding = PaddingMode.None;
			
			ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes,Encoding.ASCII.GetBytes(VIKey));
			
			MemoryStream memStreamDecrypt = new MemoryStream(cipherTextBytes);
			CryptoStream cryptoStreamDecrypt = new CryptoStream(memStreamDecrypt, decryptor, CryptoStreamMode.Read);
			byte[] plainTextBytes = new byte[cipherTextBytes.Length];
			
			int decryptedByteCount = cryptoStreamDecrypt.Read(plainTextBytes,0,plainTextBytes.Length);
			
			memStreamDecrypt.Close();
			cryptoStreamDecrypt.Close();
			
			// Strips the zero padding; any trailing NUL characters in the original value are
			// removed with it.
			return Encoding.UTF8.GetString(plainTextBytes, 0 , decryptedByteCount).TrimEnd("\0".ToCharArray());
		}
		catch(System.FormatException) //if string has just been created, use default
		{
			return string.Empty;
		}
	
	}
}
