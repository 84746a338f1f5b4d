/*
 * Encrypts and decrypts UTF-8 text with AES-CBC and PKCS7 padding as "base64IV:base64Ciphertext"
 * strings. Both directions build the key from the password plus the IV's Base64 text, so
 * decryption needs the same password and an unchanged IV prefix.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static partial class AlwaysSecure
{
    public static string aesEncrypt(string password, string content)
    {
        using var aes = Aes.Create();
        // Aes.Create fills a fresh random IV, so each call encrypts with a new IV.
        var iv = aes.IV;
        var encodedIv = Convert.ToBase64String(iv);
        var key = makeAESKey(password, encodedIv);
        aes.Key = key;
        var encryptedContent = aes.EncryptCbc(Encoding.UTF8.GetBytes(content), iv, PaddingMode.PKCS7);
        return $"{encodedIv}:{Convert.ToBase64String(encryptedContent)}";
    }

    public static string aesDecrypt(string password, string encryptedContent)
    {
        // Base64 output contains no colon, so the split gives exactly the IV text and the
        // ciphertext.
        var parts = encryptedContent.Split(':');
        var content = parts[1];
        var ivBase64 = parts[0];
        var ivBytes = Convert.FromBase64String(ivBase64);
        // The key comes from the IV text as stored, matching how aesEncrypt built it.
        var key = makeAESKey(password, ivBase64);
        using var aes = Aes.Create();
        aes.Key = key;
        var decryptedContent = aes.DecryptCbc(Convert.FromBase64String(content), ivBytes, PaddingMode.PKCS7);
        return Encoding.UTF8.GetString(decryptedContent);
    }
}
