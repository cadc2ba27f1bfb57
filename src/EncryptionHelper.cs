/*
 * Provides instance helpers for random strings, MD5 hex digests and DES encryption with a fixed
 * 8-byte key array and an 8-character IV string held in static fields. EncryptDES turns UTF-8 text
 * into Base64 ciphertext, and DecryptDES reverses it by passing the same two arrays to
 * CreateDecryptor in the same order as EncryptDES passes them to CreateEncryptor. Both DES methods
 * return their input unchanged on any exception, so a failed call still yields a string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PellaRa.LineGene {
    /// <summary>
    /// EncryptionHelper 加解密帮助类
    /// </summary>
    public class EncryptionHelper {
        /// <summary>
        /// 密钥
        /// </summary>
        static byte[] Keys = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        static string IVString = "abcdefgh";

        /// <summary>
        /// 获取字母数字随机数
        /// </summary>
        /// <returns></returns>
        public string GetRandomString() {
            // Rejection sampling: bytes 161 to 255 are redrawn, so each kept byte is uniform over
            // 0 to 160 and the character code 93 + byte lies in 93 to 253; 16 such characters are
            // returned.
            string str = "";
            using (RandomNumberGenerator random = RandomNumberGenerator.Create()) {
                byte[] buffer = new byte[1];
                for (int i = 0; i < 16; i++) {
                    do {
                        random.GetBytes(buffer);
                    } while (buffer[0] >= 161);
                    char ch = (char)(93 + buffer[0]);
                    str += ch.ToString();
                }
            }
            return str;
        }

        /// <summary>
        /// MD5 加密
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string Md5Encrypt(string input) {
            using (MD5 md5 = MD5.Create()) {
                // The hash is taken over the UTF-8 bytes and written as lower-case hex, two
                // characters per byte, giving 32 characters.
                byte[] buffer = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < buffer.Length; i++) {
                    builder.Append(buffer[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }


        /// <summary>
        /// DES 加密
        /// </summary>
        /// <param name="encryptString"></param>
        /// <returns></returns>
        public string EncryptDES(string encryptString) {
            try {
                byte[] rgbIV = Encoding.UTF8.GetBytes(IVString.Substring(0, 8));
                byte[] rgbKey = Keys;
                byte[] bytes = Encoding.UTF8.GetBytes(encryptString);
                using (DESCryptoServiceProvider dsp = new DESCryptoServiceProvider())
                using (ICryptoTransform transform = dsp.CreateEncryptor(rgbIV, rgbKey))
                using (MemoryStream ms = new MemoryStream())
                using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write)) {
                    cs.Write(bytes, 0, bytes.Length);
                    // FlushFinalBlock writes the padded last block; reading ms before it would
                    // miss the tail of the ciphertext.
                    cs.FlushFinalBlock();
                    return Convert.ToBase64String(ms.ToArray());
                }
            } catch {
                return encryptString;
            }
        }

        /// <summary>
        /// DES 解密
        /// </summary>
        /// <param name="decryptString"></param>
        /// <returns></returns>
        public string DecryptDES(string decryptString) {
            try {
                byte[] rgbIV = Encoding.UTF8.GetBytes(IVString);
                byte[] rgbKey = Keys;
                // Input that is not valid Base64, or ciphertext whose padding fails on
                // FlushFinalBlock, throws and falls to the catch, which hands back the original
                // string.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                using (DESCryptoServiceProvider dsp = new DESCryptoServiceProvider())
                using (ICryptoTransform transform = dsp.CreateDecryptor(rgbIV, rgbKey))
                using (MemoryStream ms = new MemoryStream())
                using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write)) {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    cs.FlushFinalBlock();
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            } catch {
                return decryptString;
            }
        }
    }
}
