using System;
using System.Security.Cryptography;
using System.Text;

namespace LanriNor.Server.Domain
{
    public partial class AccountUtils
    {
        /// MD5 of the UTF-8 text, as upper-case hex.
        public static string GeneratePasswordHashByMD5(string text)
            => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
