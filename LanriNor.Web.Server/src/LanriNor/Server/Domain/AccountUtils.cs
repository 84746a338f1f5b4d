/*
 * Builds a password hash from the user id, user name and password.
 */
namespace LanriNor.Server.Domain
{
    public partial class AccountUtils
    {
        /// generate hash string for the password
        public static string GenerateWTPassword(string userId, string userName, string password)
        {
            var pwd = string.IsNullOrEmpty(password) ? "" : password;
            // A null or empty password hashes the same as an empty one, and the lower-cased user
            // name makes the hash ignore name case.
            return GeneratePasswordHashByMD5($"#{userId}//PWD://{pwd}//{userName.ToLower()}");
        }
    }
}
