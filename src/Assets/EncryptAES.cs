/*
 * Encrypts and decrypts strings with AES, keyed by the SHA-256 hash of the UTF-8 key string, which
 * gives a 32-byte key. encrypt puts a fresh random IV in front of the ciphertext and
 * Base64-encodes both. decrypt takes the first block-size bytes back as the IV and decrypts the
 * rest, so text only round-trips when the same key string is used.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 以AES加解密存檔字串，金鑰由key字串產生
/// </summary>
public class EncryptAES
{
	public static string encrypt(string text, string key)
	{
		using (Aes aes = CreateAes(key))
		{
			// A new IV on every call means encrypting the same text twice gives different output.
			aes.GenerateIV();
			using (MemoryStream stream = new MemoryStream())
			{
				stream.Write(aes.IV, 0, aes.IV.Length);
				// The CryptoStream is disposed before stream.ToArray runs, which flushes the final
				// padded block into the stream first.
				using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] plain = Encoding.UTF8.GetBytes(text);
					crypto.Write(plain, 0, plain.Length);
				}
				return Convert.ToBase64String(stream.ToArray());
			}
		}
	}

	public static string decrypt(string cipher, string key)
	{
		byte[] data = Convert.FromBase64String(cipher);
		using (Aes aes = CreateAes(key))
		{
			// BlockSize is in bits, so for AES's 128-bit block the IV is 16 bytes.
			byte[] iv = new byte[aes.BlockSize / 8];
			Array.Copy(data, iv, iv.Length);
			aes.IV = iv;
			using (MemoryStream stream = new MemoryStream(data, iv.Length, data.Length - iv.Length))
			using (CryptoStream crypto = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
			using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
	}

	private static Aes CreateAes(string key)
	{
		Aes aes = Aes.Create();
		using (SHA256 sha = SHA256.Create())
		{
			aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
		}
		return aes;
	}
}
