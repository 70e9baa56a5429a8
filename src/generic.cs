namespace elnevo
{
	using System;
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// The cipher for the user names and passwords kept in the weblogin database.
	/// The same text always gives the same stored value, so the pages can find a
	/// user by comparing stored values in their WHERE clauses.
	/// </summary>
	public class generic
	{
		// fixed key and IV: a changed key makes every stored account unreadable
		private static readonly byte[] key = Encoding.ASCII.GetBytes("elnevo-habitat16");
		private static readonly byte[] iv = Encoding.ASCII.GetBytes("weblogin-users-1");

		// returns the text enciphered and written as Base64
		public static string encrypt(string text)
		{
			using (Aes aes = Aes.Create())
			using (ICryptoTransform t = aes.CreateEncryptor(key, iv))
			{
				byte[] plain = Encoding.UTF8.GetBytes(text);
				return Convert.ToBase64String(t.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		// returns the text that encrypt was given
		public static string decrypt(string text)
		{
			using (Aes aes = Aes.Create())
			using (ICryptoTransform t = aes.CreateDecryptor(key, iv))
			{
				byte[] cipher = Convert.FromBase64String(text);
				return Encoding.UTF8.GetString(t.TransformFinalBlock(cipher, 0, cipher.Length));
			}
		}
	}
}
