/*
 * Supplies the F# function objects that LoginController passes as continuations once a user is
 * authenticated. DoLoginFunc and PlainLoginFunc take a Windows user name and call doLogin with an
 * empty password. The first ends in a cookie sign-in with an optional redirect, the second in a
 * JWT answer. ResultMappingFunc adapts the cookie continuation to doLogin's result-returning
 * signature.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Microsoft.FSharp.Core;
using LanriNor.Server.Account;

namespace NcStateMachines
{
    /// The continuations LoginController's endpoints hand to doLogin and windowsLogin.
    internal static class LoginHandlers
    {
        /// <summary>
        /// Signs the user in with the cookie; a page (not the WebAssembly client) is then sent on
        /// to returnUrl.
        /// </summary>
        internal sealed class CookieContinuation : FSharpFunc<Claim[], Task<IActionResult>>
        {
            public LoginController controller;
            public string returnUrl;
            /// <summary>
            /// True sends a redirect after sign-in; false answers 200 only.
            /// </summary>
            public bool redirect;

            internal CookieContinuation(LoginController controller, string returnUrl, bool redirect)
            {
                this.controller = controller;
                this.returnUrl = returnUrl;
                this.redirect = redirect;
            }

            public override async Task<IActionResult> Invoke(Claim[] claims)
            {
                // Naming the cookie scheme as the identity's authentication type makes the
                // identity count as authenticated.
                var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme));
                await controller.HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, principal);
                // A full address of this host (the login view sends the page's own) goes on as its path and query.
                var url = Uri.TryCreate(returnUrl, UriKind.Absolute, out var uri) && uri.Authority == controller.Request.Host.Value ? uri.PathAndQuery : returnUrl;
                return redirect ? controller.LocalRedirect(string.IsNullOrEmpty(url) ? "/" : url) : controller.Ok();
            }
        }

        /// <summary>
        /// Wraps the cookie continuation's action in Ok; it never answers an error.
        /// </summary>
        internal sealed class ResultMappingFunc : FSharpFunc<Claim[], Task<FSharpResult<IActionResult, string>>>
        {
            public CookieContinuation continuation;

            internal ResultMappingFunc(CookieContinuation continuation)
            {
                this.continuation = continuation;
            }

            public override async Task<FSharpResult<IActionResult, string>> Invoke(Claim[] claims)
                => FSharpResult<IActionResult, string>.NewOk(await continuation.Invoke(claims));
        }

        /// The token answer: 200 with the JWT.
        internal sealed class TokenHandlerFunc : FSharpFunc<Claim[], Task<FSharpResult<IActionResult, string>>>
        {
            public LoginController controller;

            internal TokenHandlerFunc(LoginController controller)
            {
                this.controller = controller;
            }

            public override Task<FSharpResult<IActionResult, string>> Invoke(Claim[] claims)
                => Task.FromResult(FSharpResult<IActionResult, string>.NewOk(controller.Ok(controller.makeToken(claims))));
        }

        /// Windows sign-in with a cookie: the Windows account name, no password.
        internal sealed class DoLoginFunc : FSharpFunc<string, Task<FSharpResult<IActionResult, string>>>
        {
            public LoginController controller;
            public string returnUrl;
            public bool wasm;

            internal DoLoginFunc(LoginController controller, string returnUrl, bool wasm)
            {
                this.controller = controller;
                this.returnUrl = returnUrl;
                this.wasm = wasm;
            }

            public override Task<FSharpResult<IActionResult, string>> Invoke(string username)
                => controller.doLogin(username, "", false, new ResultMappingFunc(new CookieContinuation(controller, returnUrl, !wasm)));
        }

        /// Windows sign-in for a token.
        internal sealed class PlainLoginFunc : FSharpFunc<string, Task<FSharpResult<IActionResult, string>>>
        {
            public LoginController controller;

            internal PlainLoginFunc(LoginController controller)
            {
                this.controller = controller;
            }

            public override Task<FSharpResult<IActionResult, string>> Invoke(string username)
                => controller.doLogin(username, "", false, new TokenHandlerFunc(controller));
        }
    }
}
