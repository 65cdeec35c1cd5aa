/*
 * Encrypts and decrypts strings with DES. Text is encoded as UTF-8, written through a CryptoStream
 * into a MemoryStream, and the cipher bytes are carried as Base64. Decrypt reverses Encrypt only
 * when it is given the same key, IV, mode and padding.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace welrira.Encryption
{
    public class DesHelper
    {
        public static string Encrypt(string data, string key, string iv, CipherMode model = CipherMode.CBC, PaddingMode padding = PaddingMode.PKCS7)
        {
            byte[] bKey = null;
            // A blank or whitespace key leaves bKey null. Otherwise the key bytes are the key's
            // UTF-8 bytes, so an 8-character ASCII key gives DES its 8-byte key, but non-ASCII
            // characters take several bytes each.
            if (!string.IsNullOrWhiteSpace(key))
            {
                bKey = Encoding.UTF8.GetBytes(key);
            }
            byte[] bIv = null;
            if (!string.IsNullOrWhiteSpace(iv))
            {
                bIv = Encoding.UTF8.GetBytes(iv);
            }
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Mode = model;
            des.Padding = padding;
            ICryptoTransform desEncrypt = des.CreateEncryptor(bKey, bIv);
            MemoryStream msEncrypt = new MemoryStream();
            CryptoStream csEncrypt = new CryptoStream(msEncrypt, desEncrypt, CryptoStreamMode.Write);
            byte[] bData = Encoding.UTF8.GetBytes(data);
            csEncrypt.Write(bData, 0, bData.Length);
            // This writes the final padded block. With PKCS7, a 5-byte input becomes 8 cipher
            // bytes and an 8-byte input becomes 16, which is 24 Base64 characters.
            csEncrypt.FlushFinalBlock();
            csEncrypt.Close();
            // MemoryStream.ToArray still works after the stream is closed, so the result is read
            // after Close.
            return System.Convert.ToBase64String(msEncrypt.ToArray());
        }

        public static string Decrypt(string encData, string key, string iv, CipherMode model = CipherMode.CBC, PaddingMode padding = PaddingMode.PKCS7)
        {
            byte[] bKey = null;
            if (!string.IsNullOrWhiteSpace(key))
            {
                bKey = Encoding.UTF8.GetBytes(key);
            }
            byte[] bIv = null;
            if (!string.IsNullOrWhiteSpace(iv))
            {
                bIv = Encoding.UTF8.GetBytes(iv);
            }
            var des = new DESCryptoServiceProvider();
            des.Mode = model;
            des.Padding = padding;
            using (ICryptoTransform desDecrypt = des.CreateDecryptor(bKey, bIv))
            {
                using (MemoryStream msDecrypt = new MemoryStream())
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, desDecrypt, CryptoStreamMode.Write))
                    {
                        // Invalid Base64 throws FormatException here, outside the try block, so
                        // that error reaches the caller.
                        byte[] bEncData = System.Convert.FromBase64String(encData);
                        try
                        {
                            csDecrypt.Write(bEncData, 0, bEncData.Length);
                            // A wrong key or IV, or altered data, usually fails the padding check
                            // here.
                            csDecrypt.FlushFinalBlock();
                            csDecrypt.Close();
                        }
                        catch (System.Exception)
                        {
                            // Any failure while decrypting becomes an empty string, the same
                            // result as decrypting an empty plaintext.
                            return string.Empty;
                        }
                    }
                    // The decrypted bytes are read after the CryptoStream has flushed and closed.
                    return Encoding.UTF8.GetString(msDecrypt.ToArray());
                }
            }
        }
    }
}
