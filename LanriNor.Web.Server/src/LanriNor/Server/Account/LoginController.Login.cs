using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Core;
using Microsoft.IdentityModel.Tokens;
using LanriNor.Server.Domain;

namespace LanriNor.Server.Account
{
    /// The checking half of the login: the user, its password, its roles and rights as claims.
    public partial class LoginController
    {
        /// <summary>
        /// Finds the user by name, checks the password when asked (Windows sign-in has none) and
        /// hands the user's claims to next, which makes the cookie or the token.
        /// </summary>
        internal async Task<FSharpResult<IActionResult, string>> doLogin(string username, string password, bool checkPassword,
            FSharpFunc<Claim[], Task<FSharpResult<IActionResult, string>>> next)
        {
            var name = username ?? "";
            var user = await toolDbContext.AppUsers
                .Include(u => u.AppUserRoleLinks).ThenInclude(l => l.UserRole).ThenInclude(r => r.AppRoleRightLinks).ThenInclude(l => l.AppRight)
                .FirstOrDefaultAsync(u => u.Name.ToLower() == name.ToLower());
            if (user == null || (checkPassword && user.Phash != AccountUtils.GenerateWTPassword(user.AppUserId.ToString(), user.Name, password)))
                return FSharpResult<IActionResult, string>.NewError(i18n.tran("Login.InvalidUserOrPassword", Array.Empty<object>()));
            var roles = user.AppUserRoleLinks.Select(l => l.UserRole.UserRole).ToArray();
            var rights = user.AppUserRoleLinks.SelectMany(l => l.UserRole.AppRoleRightLinks).Select(l => l.AppRight.Name).Distinct().ToArray();
            return await next.Invoke(makeCommonClaims(user, roles, rights));
        }

        /// A JWT over the claims, signed with the settings' security key, valid for a day.
        internal string makeToken(Claim[] claims)
        {
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(configuration["AppSettings:SecurityKey"]));
            var token = new JwtSecurityToken(configuration["Token:Issuer"], configuration["Token:Audience"], claims,
                expires: DateTime.UtcNow.AddDays(1), signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        /// <summary>
        /// The login answer: the cookie's response, else 400 with the message for the WebAssembly
        /// client, or back to the light login page with the message and the user name.
        /// </summary>
        internal async Task<IActionResult> handleLoginTask(string username, bool wasm, Task<FSharpResult<IActionResult, string>> login)
        {
            var result = await login;
            if (result.IsOk)
                return result.ResultValue;
            logger.LogWarning("Login of {user} failed: {error}", username, result.ErrorValue);
            if (wasm)
                return BadRequest(result.ErrorValue);
            return Redirect($"/light/login?username={Uri.EscapeDataString(username ?? "")}&error={Uri.EscapeDataString(result.ErrorValue)}");
        }

        internal async Task<IActionResult> handleTokenTask(Task<FSharpResult<IActionResult, string>> login)
        {
            var result = await login;
            return result.IsOk ? result.ResultValue : BadRequest(result.ErrorValue);
        }
    }
}
