// The client's own text library, written for this project: decryption of the values kept
// encrypted (web-service URLs in the .config, SysFormatUserPassword in SYS_CONFIG_GLOBAL).
// The scheme is this project's own: AES-128-CBC, PKCS7 padding, Base64 text in, UTF-8 text out,
// key "IxleVanSecureKey" and IV "IxleVanSecureIV!" (ASCII); the same as
// openssl enc -aes-128-cbc -K 49786c6556616e5365637572654b6579 -iv 49786c6556616e536563757265495621 -base64
using System;
using System.Security.Cryptography;
using System.Text;

namespace IxleVan.Common.EnterpriseLibrary.Text
{
    /// <summary>
    /// 解密
    /// </summary>
    public static class SecurityHelper
    {
        /// <summary>
        /// 解密Base64密文，返回明文
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Encoding.ASCII.GetBytes("IxleVanSecureKey"), Encoding.ASCII.GetBytes("IxleVanSecureIV!")))
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
