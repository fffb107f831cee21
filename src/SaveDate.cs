/*
 * Stores values in PlayerPrefs as Base64 AES ciphertext under the plain key name, and derives the
 * AES key from that same name with CalculateKey. Ints and floats are stored as their text. A
 * missing entry reads back as empty text, so GetInt and GetFloat throw in Parse.
 */
using UnityEngine;
using System;

using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;
public class SaveDate
{


	#region 加密存取数据
	public static void SetString(string key, string value)
	{
		string newKey = CalculateKey(key);

		PlayerPrefs.SetString(key, AES.EncryptBase64(value, newKey));
	}
	public static void SetInt(string key, int value)
	{
		string newKey = CalculateKey(key);

		PlayerPrefs.SetString(key, AES.EncryptBase64(Convert.ToString(value), newKey));
	}
	public static void SetFloat(string key, float value)
	{
		string newKey = CalculateKey(key);

		PlayerPrefs.SetString(key, AES.EncryptBase64(Convert.ToString(value), newKey));
	}

	//获取数据
	public static string GetString(string key)
	{
		string newKey = CalculateKey(key);

		return AES.DecryptBase64(PlayerPrefs.GetString(key), newKey);
	}

	public static int GetInt(string key)
	{
		string newKey = CalculateKey(key);

		return int.Parse(AES.DecryptBase64(PlayerPrefs.GetString(key), newKey));
	}

	public static float GetFloat(string key)
	{
		string newKey = CalculateKey(key);

		return float.Parse(AES.DecryptBase64(PlayerPrefs.GetString(key), newKey));
	}

	/// <summary>
	/// //查看是否有无此项数据
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static bool HasKey(string key)
	{
		// True only when the entry exists and decrypts to non-empty text, so a stored empty string
		// counts as absent.
		return PlayerPrefs.HasKey(key) && (GetString(key)).Length > 0;
	}

	/// <summary>
	/// 删除某个值
	/// </summary>
	/// <param name="key"></param>
	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	//清楚所有值
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// 计算key值：去掉'.'后不足16位时循环补齐，取前16个字符作为密钥
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static string CalculateKey(string key)
	{
		key = key.Replace(".", "");
		// Short keys repeat from the start, so "abc" becomes "abcabcabcabcabca"; a key that is
		// empty after its dots are removed throws on key[0].
		if (key.Length < 16)
		{
			int temp = key.Length;
			for (int i = 0; i < 16 - temp; i++)
			{
				key += key[i];
			}

		}

		string newkey = null;
		string[] array = new string[16];

		// Each match is one character, so the loop keeps the first 16; non-ASCII characters can
		// give a UTF-8 length that AES rejects.
		Regex reg = new Regex("[^.]{1}");
		if (reg.IsMatch(key))
		{
			for (int i = 0; i < 16; i++)
			{
				array[i] = reg.Matches(key)[i].Value;
				newkey += Convert.ToString(Convert.ToChar(array[i]));
			}
		}

		return newkey;
	}
	#endregion
}
