/*
 * Hashes text with MD5 and returns the digest as lowercase hex.
 */
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 文本MD5加密
/// </summary>
public class ToMD5
{
	public static string Encrypt(string strPwd)
	{
		var md5 = new MD5CryptoServiceProvider();
		byte[] pwd = Encoding.Default.GetBytes(strPwd);
		byte[] hashPwd = md5.ComputeHash(pwd);
		md5.Clear();
		string newPwd = string.Empty;
		for (int i = 0; i < hashPwd.Length; i++)
		{
			// Each byte becomes two hex digits, so 0x0A gives "0a" and the 16 bytes give 32
			// characters.
			newPwd = newPwd + hashPwd[i].ToString("x").PadLeft(2, '0');
		}
		return newPwd;
	}
}
