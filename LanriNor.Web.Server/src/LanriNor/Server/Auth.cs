/*
 * Sets up mixed cookie, bearer and Negotiate sign-in, and gates MVC actions on the user's rights.
 * JwtDefines gives the host four pieces to wire together: defaults that send every step to the
 * "Mixed" scheme, cookie paths and redirects, bearer token validation built from configuration,
 * and a per-request selector naming the real scheme. The authorization attributes run as filters
 * before an action. Admins pass at once through IsAdminOrAuthorized, other users are matched
 * against their rights claim, and a refusal becomes a 403 carrying ClientErrorData.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using LanriNor.Share;
using HeaderNames = Microsoft.Net.Http.Headers.HeaderNames;

namespace LanriNor.Server
{
    public static partial class Auth
    {
        public const string AuthenPolicy = "Mixed";

        /// <summary>
        /// The last item returns the scheme names Negotiate, Bearer or Cookies, so those schemes
        /// and "Mixed" must all be registered for the defaults to resolve.
        /// </summary>
        public static (Action<AuthenticationOptions>, Action<CookieAuthenticationOptions>, Func<IConfiguration, Action<JwtBearerOptions>>, Func<HttpContext, string>) JwtDefines =>
            (
                options =>
                {
                    options.DefaultScheme = AuthenPolicy;
                    options.DefaultChallengeScheme = AuthenPolicy;
                    options.DefaultSignInScheme = AuthenPolicy;
                    options.DefaultSignOutScheme = AuthenPolicy;
                },
                options =>
                {
                    options.LoginPath = new PathString("/api/login/redirect");
                    options.LogoutPath = new PathString("/api/logout");
                    options.AccessDeniedPath = new PathString("/api/Permissions/AccessDenied");
                    // ASP.NET Core 10 answers API endpoints 401/403 instead of redirecting; keep the redirects.
                    options.Events.OnRedirectToLogin = c => { c.Response.Redirect(c.RedirectUri); return Task.CompletedTask; };
                    options.Events.OnRedirectToAccessDenied = c => { c.Response.Redirect(c.RedirectUri); return Task.CompletedTask; };
                },
                config => c =>
                {
                    // Failed bearer challenges then describe their reason in the WWW-Authenticate
                    // response header.
                    c.IncludeErrorDetails = true;
                    // Issuer, lifetime and signing key are checked. ValidAudience has no effect
                    // while ValidateAudience is false. With ClockSkew zero, a token is refused as
                    // soon as its expiry passes. AppSettings:SecurityKey must be present, because
                    // Encoding.UTF8.GetBytes throws on null.
                    c.TokenValidationParameters = new TokenValidationParameters
                    {
                        ValidateActor = false,
                        ValidateAudience = false,
                        ValidateLifetime = true,
                        ValidateIssuerSigningKey = true,
                        ValidateIssuer = true,
                        ValidIssuer = config["Token:Issuer"],
                        ValidAudience = config["Token:Audience"],
                        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(config["AppSettings:SecurityKey"])),
                        ClockSkew = TimeSpan.Zero
                    };
                },
                context =>
                {
                    // The order matters. A Negotiate header wins first. Next, any Authorization
                    // header or any non-browser client goes to Bearer; for example, a script that
                    // sends no client-mode header and whose User-Agent lacks "Mozilla" uses
                    // Bearer. Only browser requests without a token fall back to Cookies.
                    if (IsInternetExplorerBrowser(context))
                        return "Negotiate";
                    else if (context.Request.Headers.ContainsKey(HeaderNames.Authorization) || !IsBrowserClient(context))
                        return "Bearer";
                    else
                        return "Cookies";
                }
            );

        public static bool IsAdminOrAuthorized(HttpContext context)
        {
            try
            {
                var user = GetUser(context);
                if (user == null)
                    return false;

                // The name "admin" matches in any case, but the role must be exactly "admins". A
                // null name throws, and the catch turns that into false.
                if (user.Name.Equals("admin", StringComparison.OrdinalIgnoreCase) || user.Roles.Any(x => x.Equals("admins")))
                    return true;

                // Otherwise, holding RightsGroup alone grants full access.
                return HasRights(context, new[] { SystemRight.RightsGroup });
            }
            catch (Exception)
            {
                return false;
            }
        }

        [Serializable]
        public class RightsAuthorizeAttribute : Attribute, IAsyncAuthorizationFilter
        {
            internal SystemRight[] rights;

            public RightsAuthorizeAttribute(params SystemRight[] rights)
            {
                this.rights = rights;
            }

            public Task OnAuthorizationAsync(AuthorizationFilterContext ctx)
            {
                var context = ctx.HttpContext;

                // Admins and RightsGroup holders skip the rights check entirely.
                if (IsAdminOrAuthorized(context))
                    return Task.CompletedTask;

                try
                {
                    var user = GetUser(context);
                    // This is the same rule as HasRights: every listed right is needed. An
                    // attribute with no rights admits any signed-in user. An anonymous request
                    // gets a 403 here and is not redirected to login.
                    if (user != null
                        && rights
                            .Select(value => LanriNor.Share.Account.RightsUtil.storedName(value))
                            .All(value => user.Rights.Contains(value)))
                        return Task.CompletedTask;

                    ctx.Result = new ObjectResult(new ClientErrorData()) { StatusCode = 403 };
                }
                catch (Exception)
                {
                    // Any exception while reading the user counts as a refusal instead of
                    // surfacing as an error.
                    ctx.Result = new ObjectResult(new ClientErrorData()) { StatusCode = 403 };
                }

                return Task.CompletedTask;
            }
        }

        [Serializable]
        public class RightsAnyAuthorizeAttribute : Attribute, IAsyncAuthorizationFilter
        {
            internal SystemRight[] rights;

            public RightsAnyAuthorizeAttribute(params SystemRight[] rights)
            {
                this.rights = rights;
            }

            public Task OnAuthorizationAsync(AuthorizationFilterContext ctx)
            {
                var context = ctx.HttpContext;

                // Unlike RightsAuthorizeAttribute, one matching right is enough. An attribute with
                // no rights admits only admins and RightsGroup holders, because Any over nothing
                // is false.
                if (IsAdminOrAuthorized(context))
                    return Task.CompletedTask;
                else if (HasAnyRight(context, rights))
                    return Task.CompletedTask;
                else
                    ctx.Result = new ObjectResult(new ClientErrorData()) { StatusCode = 403 };

                return Task.CompletedTask;
            }
        }

        public static bool IsBrowserClient(HttpContext context)
        {
            // The client-mode header's presence alone marks a browser, whatever its value.
            if (context.Request.Headers.ContainsKey("client-mode"))
                return true;

            if (context.Request.Headers.ContainsKey(HeaderNames.UserAgent))
            {
                var userAgent = context.Request.Headers[HeaderNames.UserAgent];
                // Only the first User-Agent value is checked, for "Mozilla" in any case.
                return userAgent[0].Contains("Mozilla", StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        /// only for ie
        public static bool IsInternetExplorerBrowser(HttpContext context)
        {
            if (!context.Request.Headers.ContainsKey(HeaderNames.WWWAuthenticate))
                return false;

            var h = context.Request.Headers["WWW-Authenticate"];
            // True when the first WWW-Authenticate value on the request contains Negotiate,
            // compared ignoring case.
            return h[0].Contains("Negotiate", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool HasAnyRight(HttpContext @this, params SystemRight[] rights)
        {
            var user = GetUser(@this);
            if (user == null)
                return false;

            // At least one listed right must be held. Anonymous users and an empty list both give
            // false.
            return rights
                .Select(value => LanriNor.Share.Account.RightsUtil.storedName(value))
                .Any(value => user.Rights.Contains(value));
        }
    }
}
