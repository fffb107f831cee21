/*
 * Encrypts and decrypts with AES (RijndaelManaged with its default 128-bit block) in ECB mode with
 * PKCS7 padding, using the UTF-8 bytes of a string key. The Base64 methods wrap the byte methods:
 * EncryptBase64 turns text into UTF-8 bytes, encrypts them and Base64-encodes the result, and
 * DecryptBase64 does the reverse. Each call builds its own RijndaelManaged, so calls share no
 * state.
 */
using System.Security.Cryptography;
using System.Text;

public class AES
{
	/// <summary>
	/// AES加密(高级加密标准，是下一代的加密算法标准，速度快，安全级别高，
	///         目前 AES 标准的一个实现是 Rijndael 算法，只支持128位的分组长度，
	///         密钥占用16/24/32字节（AES256安全度更高）)
	/// </summary>
	/// <param name="toEncrypt">需要加密的字符串</param>
	/// <param name="key">密钥，长度须为16/24/32字节</param>
	/// <returns></returns>

	public static string EncryptBase64(string toEncrypt, string key)
	{
		byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

		byte[] resultArray = Encrypt(toEncryptArray,  key);

		return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
	public static byte[] Encrypt(byte[] toEncryptArray, string key)
	{
		// The key's UTF-8 byte count must be 16, 24 or 32, or setting Key throws; a 16-character
		// ASCII key gives 16 bytes.
		byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(key);

		RijndaelManaged rDel = new RijndaelManaged();

		rDel.Key = keyArray;

		rDel.Mode = CipherMode.ECB;

		rDel.Padding = PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateEncryptor();

		// PKCS7 always adds 1 to 16 bytes, so 5 input bytes become 16 and 16 input bytes become
		// 32.
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return resultArray;
	}

	/// <summary>
	/// AES解密
	/// </summary>
	/// <param name="toDecrypt">接受需要解密的字符串</param>
	/// <param name="key">密钥，长度须为16/24/32字节</param>
	/// <returns></returns>
	public static string DecryptBase64(string toDecrypt, string key)
	{
		// Empty text returns empty at once, so an empty PlayerPrefs default read by SaveDate
		// decrypts to empty.
		if (toDecrypt.Length == 0)
		{
			return string.Empty;
		}

		byte[] toDecryptArray = System.Convert.FromBase64String(toDecrypt);

		byte[] resultArray = Decrypt(toDecryptArray, key);

		return System.Text.Encoding.UTF8.GetString(resultArray);
	}

	public static byte[] Decrypt(byte[] toDecryptArray, string key)
	{
		if (toDecryptArray.Length == 0)
		{
			return null;
		}
		byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(key);

		RijndaelManaged rDel = new RijndaelManaged();

		rDel.Key = keyArray;

		rDel.Mode = CipherMode.ECB;

		rDel.Padding = PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateDecryptor();

		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

		return resultArray;
	}
}
