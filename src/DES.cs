/*
 * Encrypts a string with DES in the library's default mode and padding, returning uppercase hex,
 * and reverses it. Both methods use the ASCII bytes of one key string as key and IV, so a value
 * decrypts only with the key that produced it.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
namespace galdevio
{
	/// <summary>
	/// 加密/解密类
	/// </summary>
	public class DES
    {
        /// <summary>
        /// DES 加密
        /// </summary>
        /// <param name="pToEncrypt">加密的字符串</param>
        /// <param name="sKey">加密秘钥</param>
        /// <returns></returns>
        public string DesEncrypt(string pToEncrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            byte[] buffer = System.Text.Encoding.Default.GetBytes(pToEncrypt);

            // The DES provider accepts only 8-byte keys and IVs, so sKey must be exactly 8 ASCII
            // characters; any other length throws here, uncaught in this method.
            des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);

            System.IO.MemoryStream ms = new System.IO.MemoryStream();

            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(buffer, 0, buffer.Length);
            // FlushFinalBlock writes the padded last block, so a 5-byte input yields 8 cipher
            // bytes and 16 hex characters.
            cs.FlushFinalBlock();


            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }

            return ret.ToString();
        }

        /// <summary>
        /// DES 解密
        /// </summary>
        /// <param name="pToDecrypt">待解密字符串</param>
        /// <param name="sKey">解密秘钥</param>
        /// <returns></returns>
        public string DesDecrypt(string pToDecrypt, string sKey)
        {
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                // Each pair of hex digits becomes one byte; with an odd length the integer
                // division drops the last digit.
                byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
                for (int x = 0; x < pToDecrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;
                }

                des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                return System.Text.Encoding.Default.GetString(ms.ToArray());
            }
            catch
            {
                // Bad hex, a wrong-length key or failed unpadding all end here and return an empty
                // string instead of throwing.
                return "";
            }
        }
    }
}
