// Stand-in for the maker's framework type QuaneniaSoftware.Security.Cryptography.CryptoHelper, not in the tree; written from its callers in 001.
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuaneniaSoftware.Security.Cryptography
{
	/// <summary>
	/// Encodes and decodes text with a numeric key (AES, the key and vector derived from the number; Base64 text out).
	/// </summary>
	public class CryptoHelper
	{
		public string EncryptString(string text, int key)
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			using (Aes aes = CreateAes(key))
			using (ICryptoTransform transform = aes.CreateEncryptor())
				return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
		}

		public string DecryptString(string text, int key)
		{
			byte[] data = Convert.FromBase64String(text);
			using (Aes aes = CreateAes(key))
			using (ICryptoTransform transform = aes.CreateDecryptor())
				return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
		}

		private static Aes CreateAes(int key)
		{
			byte[] hash;
			using (SHA256 sha = SHA256.Create())
				hash = sha.ComputeHash(BitConverter.GetBytes(key));
			Aes aes = Aes.Create();
			aes.Key = hash;
			byte[] iv = new byte[16];
			Array.Copy(hash, 8, iv, 0, 16);
			aes.IV = iv;
			return aes;
		}
	}
}
