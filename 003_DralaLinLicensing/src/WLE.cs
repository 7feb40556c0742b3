using System;
using System.Security.Cryptography;
using System.Text;

namespace DralaLin.Licensing
{
	/// <summary>
	/// The license data's own encoding: a record, or one string, enciphered and written as Base64 text.
	/// </summary>
	public class WLE
	{
		private static readonly byte[] key;
		private static readonly byte[] iv;

		static WLE()
		{
			Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes("DralaLin.Licensing", Encoding.ASCII.GetBytes("WLEString"), 1000);
			key = derived.GetBytes(32);
			iv = derived.GetBytes(16);
		}

		public static string Encrypt(WLEString wle)
		{
			return EncryptString(wle.ToString());
		}

		public static WLEString Decrypt(string code)
		{
			return WLEString.Parse(DecryptString(code));
		}

		public static string EncryptString(string str)
		{
			byte[] data = Encoding.UTF8.GetBytes(str);
			using (Rijndael cipher = Rijndael.Create())
				return Convert.ToBase64String(cipher.CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
		}

		public static string DecryptString(string str)
		{
			byte[] data = Convert.FromBase64String(str);
			using (Rijndael cipher = Rijndael.Create())
				return Encoding.UTF8.GetString(cipher.CreateDecryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
		}
	}
}
