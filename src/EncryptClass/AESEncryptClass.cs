/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding; ciphertext is passed as
 * Base64 text and plaintext as UTF-8.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System;

namespace EncryptClass
{
    /// <summary>  
    /// AES加密算法  
    /// </summary>  
    public class AESEncryptClass
    {
        public AESEncryptClass() { }
        // 加密  
        public static string Encrypt(string toEncrypt, string key)
        {
            // The key is the UTF-8 bytes of the key string, so it must come to 16, 24 or 32 bytes,
            // or setting rDel.Key throws; 16 ASCII characters give AES-128.
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();

            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        // 解密  
        public static string Decrypt(string toDecrypt, string key)
        {
            // Empty input returns an empty string before any key or Base64 work; text that isn't
            // valid Base64 makes Convert.FromBase64String throw.
            if (toDecrypt.Length == 0)
            {
                return string.Empty;
            }
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

            return Encoding.UTF8.GetString(resultArray);
        }
    }
}
