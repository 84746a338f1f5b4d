using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.FSharp.Collections;
using LanriNor.Share.Account;

namespace LanriNor.Server.Account
{
    // The two calls the client's login view and user menu make around a sign-in: the system
    // settings the login form is built from (before anyone is signed in), and the logout path the
    // cookie settings name (Auth.JwtDefines); the session's user, which a reloaded client reads
    // instead of signing in again; the external logo the menu shows when one is set, and the docs
    // menu's logo.
    public partial class LoginController
    {
        [AllowAnonymous]
        [HttpGet("/api/v1/System/Settings")]
        public LanriNor.Share.SystemSettings GetSystemSettings() =>
            new LanriNor.Share.SystemSettings(
                configuration.GetValue<string>("AppSettings:Lang", "en-US"),
                configuration.GetValue<string>("AppSettings:Title", "LanriNor WebApp"),
                configuration.GetValue<bool>("AppSettings:WindowsLogin"));

        /// The tool database's application settings (Setting, ValC, ValL, ValB), as the client's
        /// SystemApi.GetWTSettings reads them (the release state change asks for RCCommentMandatory).
        [Authorize]
        [HttpGet("/api/v1/AppSettings")]
        public ControllerExtensions.ODataResult GetAppSettings(Microsoft.AspNetCore.OData.Query.ODataQueryOptions<LanriNor.Data.AppSettings> options) =>
            ControllerExtensions.ApplyOData(options, toolDbContext.AppSettings.AsNoTracking(), null);

        /// The logo file the starter's settings put in the public folder; 404 (no logo) without one.
        [AllowAnonymous]
        [HttpGet("/api/v1/System/ExternalLogo")]
        public IActionResult GetExternalLogo() =>
            System.IO.File.Exists(SystemPaths.externalLogoFile) ? PhysicalFile(SystemPaths.externalLogoFile, "image/png") : NotFound();

        /// The docs menu's logo, as the starter serves it: the external logo, else the client's own.
        [AllowAnonymous]
        [HttpGet("/api/v1/system/logo")]
        public IActionResult GetLogo() =>
            System.IO.File.Exists(SystemPaths.externalLogoFile) ? PhysicalFile(SystemPaths.externalLogoFile, "image/*")
                : Redirect("/_content/LanriNor.Web.Client.Share/assets/Logo.svg");

        /// The signed-in user with their roles, as the client's share store keeps it.
        [Authorize]
        [HttpGet("/api/v1/Me")]
        public async Task<ActionResult<AccountResp>> GetMe()
        {
            var id = Auth.GetCurrentUser(HttpContext).Value.Id;
            var user = await toolDbContext.AppUsers.AsNoTracking()
                .Include(u => u.AppUserRoleLinks).ThenInclude(l => l.UserRole)
                .SingleOrDefaultAsync(u => u.AppUserId == id);
            if (user == null)
                return NotFound();
            return new AccountResp(user.AppUserId, user.Name,
                ListModule.OfSeq(user.AppUserRoleLinks.Select(l => new Role(l.UserRole.UserRoleId, l.UserRole.UserRole))));
        }

        [HttpPost("/api/logout")]
        public async Task<OkResult> Logout()
        {
            await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
            return Ok();
        }
    }
}
