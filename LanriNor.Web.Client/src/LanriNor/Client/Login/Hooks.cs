/*
 * Builds the state of a login form and reads the login settings from the current URL.
 * CreateLoginForm creates an adaptive form seeded with a username and attaches one required-value
 * validator to a string field of LoginReq. ReadLoginQuery gets the navigation manager and JS
 * runtime from the hook's services and parses the query string of the current URL. It returns the
 * error, return URL and username as a LoginQueryState, and IsLocalUrl decides which returnUrl
 * values are accepted.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using Microsoft.JSInterop;
using LanriNor.Client.Share;
using LanriNor.Share.Account;

namespace LanriNor.Client.Login
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    [global::Microsoft.FSharp.Core.AutoOpen]
    public static class Hooks
    {
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new [] { 1, 1 })]
        public static global::Fun.Blazor.AdaptiveForm<LoginReq, string> CreateLoginForm(global::Fun.Blazor.IComponentHook hook, string username)
        {
            // The form starts from LoginReq(username, ""). The expression passed to AddValidators
            // becomes a LINQ lambda that selects the string field of LoginReq to validate. The
            // validator list holds a single entry, the shared RequiredValidator instance.
            return global::Fun.Blazor.AdaptiveFormExtensions.UseAdaptiveForm<LoginReq, string>(hook, new LoginReq(username, "")).AddValidators<string>(LeafExpressionConverter.QuotationToLambdaExpression<Func<LoginReq, string>>(FSharpExpr.Cast<Func<LoginReq, string>>(FSharpExpr.Deserialize40(typeof(Hooks), new global::System.Type[] { typeof(LoginReq), typeof(Func<, >), typeof(string), typeof(Tuple<, >), typeof(Tuple<, , , , >), typeof(int) }, new global::System.Type[] {  }, new global::Microsoft.FSharp.Quotations.FSharpExpr[] {  }, new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 8, 85, 115, 101, 114, 110, 97, 109, 101, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 74, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 92, 76, 111, 103, 105, 110, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 19, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 27, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 19, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 48, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0 }))), false, FSharpList<FSharpFunc<AdaptiveForm<LoginReq, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(Hooks.RequiredUserNameValidator.RequiredValidator, FSharpList<FSharpFunc<AdaptiveForm<LoginReq, string>, FSharpFunc<string, FSharpList<string>>>>.Empty));
        }
        
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new [] { 1, 0 })]
        public static LoginQueryState<FSharpOption<string>, string, string> ReadLoginQuery(global::Fun.Blazor.IComponentHook hook)
        {
            var serviceProvider = hook.ServiceProvider;
            var (navigationManager, jSRuntime) = global::Fun.Blazor.DIComponentExtensions.GetMultipleServices<Tuple<NavigationManager, IJSRuntime>>(serviceProvider);
            // For a URL with no query, ParseNullableQuery yields null, so an empty dictionary is
            // used instead and every TryGetValue lookup below misses.
            var queryParameters = (QueryHelpers.ParseNullableQuery(new Uri(navigationManager.Uri).Query)) == null ? new global::System.Collections.Generic.Dictionary<string, Microsoft.Extensions.Primitives.StringValues>() : QueryHelpers.ParseNullableQuery(new Uri(navigationManager.Uri).Query);
            // A returnUrl parameter is used only if it resolves under the base URI. Otherwise, a
            // current URI containing "login" falls back to "/light" or "/client", depending on
            // JsInterop.IsLightApp. Any other URI returns the user to the current page.
            var returnUrl = queryParameters.TryGetValue("returnUrl", out var returnUrl1) && IsLocalUrl(navigationManager, returnUrl1.ToString() ?? "")
              ? (returnUrl1.ToString() ?? "") 
              : navigationManager.Uri.Contains("login") 
                ? JsInterop.IsLightApp(jSRuntime) 
                    ? $"/{"light"}" 
                    : $"/{"client"}" 
                : navigationManager.Uri;
            var username = queryParameters.TryGetValue("username", out var username2) 
              ? (username2.ToString() ?? "") 
              : "";
            // A present but empty error parameter still gives Some(""), which differs from the
            // null (None) returned when the key is missing.
            var error = !(queryParameters.TryGetValue("error", out var error1)) 
              ? null 
              : FSharpOption<string>.Some(error1.ToString() ?? "");
            return new LoginQueryState<FSharpOption<string>, string, string>(error, returnUrl, username);
        }

        private static bool IsLocalUrl(NavigationManager navigationManager, string url)
        {
            var baseUri = new Uri(navigationManager.BaseUri);
            return Uri.TryCreate(baseUri, url, out var absolute)
                && absolute.AbsoluteUri.StartsWith(baseUri.AbsoluteUri, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A two-argument closure over the form and the field value, matching the validator shape
        /// that AddValidators takes.
        /// </summary>
        [Serializable]
        internal sealed class RequiredUserNameValidator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<AdaptiveForm<LoginReq, string>, string, FSharpList<string>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RequiredUserNameValidator()
            {
            }

            public override FSharpList<string> Invoke(AdaptiveForm<LoginReq, string> form, string value)
            {
                // Returns whatever message list Validators.required produces for this form and
                // value, using the message key Login.UserNameRequired.
                return global::Fun.Blazor.Validators.@required<string, LoginReq>("Login.UserNameRequired", form, value);
            }

            /// <summary>
            /// One shared instance serves every form built by CreateLoginForm, so no new closure is
            /// allocated per call.
            /// </summary>
            internal static readonly RequiredUserNameValidator RequiredValidator = new RequiredUserNameValidator();
        }
    }
}
