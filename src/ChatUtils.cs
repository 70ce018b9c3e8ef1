/*
 * Decrypts Base64 text with AES in ECB mode and PKCS7 padding, using a 128-bit key built from the
 * UTF-8 bytes of a passphrase, and returns the decrypted bytes read as UTF-8. An empty text, an
 * empty passphrase or any failure while decoding or decrypting returns the original text
 * unchanged.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GaldaLia
{
    public static class ChatUtils
    {
        public static string GetMessage(string text, string p1)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(p1))
                return text;
            try
            {
                var cipherText = Convert.FromBase64String(text);

                var aes = AesManaged(p1);

                var decryptedText = aes.CreateDecryptor().TransformFinalBlock(cipherText, 0, cipherText.Length);
                var search = Encoding.UTF8.GetString(decryptedText);
                
                return search;
            }
            catch (Exception)
            {
                // ignored
                return text;
            }

            Aes AesManaged(string password)
            {
                try
                {
                    var newArray = new byte[16];

                    var arrayBytes = Encoding.UTF8.GetBytes(password);
                    // Passphrase bytes past 16 are dropped and shorter passphrases leave the
                    // remaining key bytes zero; for example, a 5-byte passphrase fills key bytes
                    // 0–4 and leaves bytes 5–15 zero.
                    Array.Copy(arrayBytes, newArray, Math.Min(newArray.Length, arrayBytes.Length));

                    var aes = Aes.Create();
                    aes.Mode = CipherMode.ECB;
                    aes.KeySize = 128;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Key = newArray;
                    aes.IV = newArray;

                    return aes;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    // A null result makes the CreateDecryptor call in GetMessage throw, and the
                    // outer catch then returns the original text.
                    return null;
                }
            }
        }
    }
}
