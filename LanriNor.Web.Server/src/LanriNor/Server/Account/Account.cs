/*
 * Handles sign-in for client sessions and tokens, from a posted username and password or from the
 * Windows account of an already authenticated request. Each login endpoint wraps one of the
 * NcStateMachines.LoginHandlers objects, built from this controller and the query values, and
 * passes it into doLogin or windowsLogin. The result then goes through handleLoginTask or
 * handleTokenTask. windowsLogin reduces the Windows account name to its bare user part before
 * invoking the function it is given, and makeCommonClaims builds the identity claims.
 * PermissionsController, for signed-in callers, returns the permission list and the message for a
 * refused access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.Account;

namespace LanriNor.Server.Account
{
    /// 用于客户端登陆
    [ApiController]
    public partial class LoginController : ControllerBase
    {
        internal WTDataContext toolDbContext;
        internal ILogger<LoginController> logger;
        internal IIntegrationFactory integrationFactory;
        internal Fun.Blazor.I18n.I18n i18n;
        internal IConfiguration configuration;

        public LoginController(
            WTDataContext toolDbContext,
            ILogger<LoginController> logger,
            IIntegrationFactory integrationFactory,
            Fun.Blazor.I18n.I18n i18n,
            IConfiguration configuration)
        {
            this.toolDbContext = toolDbContext;
            this.logger = logger;
            this.integrationFactory = integrationFactory;
            this.i18n = i18n;
            this.configuration = configuration;
        }

        /// <summary>
        /// The same wasm query value reaches two places in opposite forms: the continuation
        /// receives its negation and handleLoginTask receives it unchanged. Swapping either one
        /// changes which side sees which flag.
        /// </summary>
        [HttpPost("/api/login")]
        [ApiExplorerSettings(IgnoreApi = true)]
        public Task<IActionResult> Login([FromForm] LoginReq loginReq, [FromQuery] string returnUrl, [FromQuery] bool wasm)
        {
            var isNotWasm = !wasm;
            var continuation = new NcStateMachines.LoginHandlers.CookieContinuation(this, returnUrl, isNotWasm);
            // The username is given separately to handleLoginTask as well as inside doLogin.
            return this.handleLoginTask(
                loginReq.Username,
                wasm,
                this.doLogin(loginReq.Username, loginReq.Password, true, new NcStateMachines.LoginHandlers.ResultMappingFunc(continuation)));
        }

        /// <summary>
        /// The Negotiate scheme must authenticate the request before this runs. The empty username
        /// is passed because the account name is known only once windowsLogin reads the identity.
        /// </summary>
        [HttpPost("/api/login/windows")]
        [ApiExplorerSettings(IgnoreApi = true)]
        [Authorize(AuthenticationSchemes = "Negotiate")]
        public Task<IActionResult> LoginByWindows([FromQuery] string returnUrl, [FromQuery] bool wasm)
        {
            return this.handleLoginTask("", wasm, this.windowsLogin(new NcStateMachines.LoginHandlers.DoLoginFunc(this, returnUrl, wasm)));
        }

        /// <summary>
        /// Runs the same doLogin call as Login, but with TokenHandlerFunc as the continuation, and
        /// sends the outcome through handleTokenTask.
        /// </summary>
        [HttpPost("/api/token")]
        public Task<IActionResult> GetToken([FromForm] LoginReq loginReq)
        {
            return this.handleTokenTask(this.doLogin(loginReq.Username, loginReq.Password, true, new NcStateMachines.LoginHandlers.TokenHandlerFunc(this)));
        }

        /// <summary>
        /// This uses the "Windows" authentication scheme, unlike LoginByWindows, which uses
        /// "Negotiate".
        /// </summary>
        [HttpPost("/api/token/windows")]
        [Authorize(AuthenticationSchemes = "Windows")]
        public Task<IActionResult> GetTokenByWindows()
        {
            return this.handleTokenTask(this.windowsLogin(new NcStateMachines.LoginHandlers.PlainLoginFunc(this)));
        }

        [HttpGet("/api/login/redirect")]
        [ApiExplorerSettings(IgnoreApi = true)]
        public BadRequestObjectResult LoginRedirect([FromQuery] string returnUrl)
        {
            // The returnUrl goes back in the api-should-redirect header, next to a 400 response
            // carrying the localized relogin message.
            this.Response.Headers["api-should-redirect"] = new StringValues(returnUrl);
            return this.BadRequest(i18n.tran("Login.NeedRelogin", Array.Empty<object>()));
        }

        /// <summary>
        /// Roles and rights are each joined into one comma-separated claim. For example, roles
        /// Admin and Ops give "Admin,Ops", and an empty sequence gives "". The user id is formatted
        /// with the invariant culture so its text does not depend on the server culture.
        /// </summary>
        internal Claim[] makeCommonClaims(AppUsers user, IEnumerable<string> roles, IEnumerable<string> rights)
        {
            var claimPath = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/";
            return new[]
            {
                new Claim(claimPath + "name", user.Name),
                new Claim(claimPath + "nameidentifier", user.AppUserId.ToString(CultureInfo.InvariantCulture)),
                new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/role", String.Join(",", roles)),
                new Claim("Rights", String.Join(",", rights))
            };
        }

        internal Task<FSharpResult<IActionResult, string>> windowsLogin(FSharpFunc<string, Task<FSharpResult<IActionResult, string>>> login)
        {
            var identity = (WindowsIdentity)this.HttpContext.User.Identity;

            // With no identity, the result is a localized Error and the login function is never
            // invoked.
            if (identity == null)
            {
                var msg = i18n.tran("Login.InvalidIdentity", Array.Empty<object>());

                return Task.FromResult(FSharpResult<IActionResult, string>.NewError(msg));
            }

            string username;
            // Strips the domain part, so "CORP\alice" gives "alice". A name without a backslash
            // passes through unchanged.
            if (identity.Name.Contains("\\"))
            {
                username = identity.Name.Split('\\')[1];
            }
            else
            {
                username = identity.Name;
            }

            // The task returned by the supplied function is handed back as is.
            return login.Invoke(username);
        }
    }

    /// 权限控制器
    [ApiController]
    [Authorize]
    [Route("/api")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public partial class PermissionsController : ControllerBase
    {
        internal PermissionService permissionService;
        internal Fun.Blazor.I18n.I18n i18n;
        internal LanriNor.Data.Web.WTWebDbContext extraDb;

        public PermissionsController(PermissionService permissionService, Fun.Blazor.I18n.I18n i18n, LanriNor.Data.Web.WTWebDbContext extraDb)
        {
            this.permissionService = permissionService;
            this.i18n = i18n;
            this.extraDb = extraDb;
        }

        /// 获取可用的权限清单
        [HttpGet("Permissions")]
        public Task<FSharpList<LanriNor.Share.Permission.Permission>> GetPermissions()
        {
            // Hands back the service's permissions task directly, without awaiting it here.
            return permissionService.permissions;
        }

        /// 授权失败的处理
        [HttpPut("Permissions/AccessDenied")]
        public BadRequestObjectResult AccessDenied()
        {
            // A refused access is answered with 400 and a localized message.
            return this.BadRequest(i18n.tran("Login.AccessDenied", Array.Empty<object>()));
        }
    }
}
