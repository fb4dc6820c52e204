// The game's MD5Util, written from its callers.
using System.Security.Cryptography;
using System.Text;

public class MD5Util
{
	/// <summary>The MD5 of the text's UTF-8 bytes as 32 lower-case hex digits.</summary>
	public static string Encrypt(string text)
	{
		using (MD5 md5 = MD5.Create())
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
