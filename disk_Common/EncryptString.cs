using System;
using System.Security.Cryptography;
using System.Text;

namespace disk_Common
{
    /// <summary>
    /// DES 加密/解密（CBC，密钥兼作向量，结果为 Base64）。同一明文总得到同一密文，登录和密码提问靠它比较。
    /// </summary>
    public class EncryptString
    {
        /// <summary>
        /// 密码、提问答案和登录 cookie 用的密钥（8 个 ASCII 字符）
        /// </summary>
        public static string passKey = "dIsK2o13";

        /// <summary>
        /// 加密，null 按空串加密。UTF-8 明文不超过 31 字节时结果不超过 44 个字符
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            byte[] k = Encoding.ASCII.GetBytes(key);
            byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
            using (DES des = DES.Create())
                return Convert.ToBase64String(des.CreateEncryptor(k, k).TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// 解密 Encrypt 的结果
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            byte[] k = Encoding.ASCII.GetBytes(key);
            byte[] data = Convert.FromBase64String(text);
            using (DES des = DES.Create())
                return Encoding.UTF8.GetString(des.CreateDecryptor(k, k).TransformFinalBlock(data, 0, data.Length));
        }
    }
}
