using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace LanriNor.Server.Account
{
    // The two calls the client's login view and user menu make around a sign-in: the system
    // settings the login form is built from (before anyone is signed in), and the logout path the
    // cookie settings name (Auth.JwtDefines).
    public partial class LoginController
    {
        [AllowAnonymous]
        [HttpGet("/api/v1/System/Settings")]
        public LanriNor.Share.SystemSettings GetSystemSettings() =>
            new LanriNor.Share.SystemSettings(
                configuration.GetValue<string>("AppSettings:Lang", "en-US"),
                configuration.GetValue<string>("AppSettings:Title", "LanriNor WebApp"),
                configuration.GetValue<bool>("AppSettings:WindowsLogin"));

        [HttpPost("/api/logout")]
        public async Task<OkResult> Logout()
        {
            await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
            return Ok();
        }
    }
}
