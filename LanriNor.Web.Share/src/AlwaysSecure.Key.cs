using System;
using System.Security.Cryptography;
using System.Text;

public static partial class AlwaysSecure
{
    /// <summary>
    /// The 256-bit AES key for a password and the Base64 text of the vector: PBKDF2 over SHA-256
    /// with the vector text as salt, so each encryption gets its own key and the same password and
    /// vector always give the same key back for decryption.
    /// </summary>
    internal static byte[] makeAESKey(string password, string encodedIv)
    {
        return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes(encodedIv), 10000, HashAlgorithmName.SHA256, 32);
    }
}
