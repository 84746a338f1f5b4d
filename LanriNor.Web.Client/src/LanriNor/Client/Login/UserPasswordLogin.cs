/*
 * Shows a username and password sign-in form, and JsInterop.IsInProcessRuntime decides how it is
 * sent. In process, the button calls `signIn`, which posts the fields to the login endpoint, loads
 * the user into the share store and navigates to the return url. Otherwise the fields sit in an
 * HTML form whose submit posts to the same endpoint with wasm=false. After the first render the
 * view also asks for the current account and, if one answers, loads it the same way.
 * `loadCurrentUser` fills the store values "CurrentUserSystemRights", "Permissions" and
 * "CurrentUser".
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Account;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Login;

/// <summary>
/// The user/password sign-in (missing from the first commit; written from its callers in
/// LoginViewFragments, the login form of Login/Hooks and the server's /api/login): the WebAssembly
/// client posts the form itself and keeps the session; the light client posts it as a page form
/// and the server redirects back.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
[AutoOpen]
public static class UserPasswordLogin
{
    /// <summary>
    /// Takes the hook, store, JS runtime, HTTP client and navigation manager from the injection
    /// context.
    /// </summary>
    public static NodeRenderFragment userPasswordLogin(string returnUrl, string username, ChangeableValue<bool> isLoading) =>
        html.inject(FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore, IJSRuntime, AppHttpClient, NavigationManager>, NodeRenderFragment>(
            x => view(x.Item1, x.Item2, x.Item3, x.Item4, x.Item5, returnUrl, username, isLoading)));

    /// <summary>
    /// A null return url becomes empty, and the flag is lowercased. Example: "/a b" with false
    /// gives "/api/login?returnUrl=%2Fa%20b&amp;wasm=false".
    /// </summary>
    static string loginUrl(string returnUrl, bool wasm) =>
        "/api/login?returnUrl=" + Uri.EscapeDataString(returnUrl ?? "") + "&wasm=" + wasm.ToString().ToLower();

    static NodeRenderFragment view(IComponentHook hook, IShareStore store, IJSRuntime js, AppHttpClient http, NavigationManager nav, string returnUrl, string username, ChangeableValue<bool> isLoading)
    {
        // The form starts with the given username filled in.
        var form = Hooks.CreateLoginForm(hook, username);
        // a reloaded client whose session is still signed in takes the session's user
        hook.AddFirstAfterRenderTask(FuncConvert.FromFunc<Unit, Task>(async _ =>
        {
            // If this request fails nothing happens and the form stays as it is.
            var me = await http.Get<AccountResp>("/api/v1/Me", FSharpOption<bool>.Some(true), null);
            if (me.IsOk) await loadCurrentUser(http, store, me.ResultValue.Name);
        }));
        var i18n = ShareStore.GetI18n(store).Value;
        // Decided once each time the view is built; it picks between the click handler and the
        // page form.
        bool wasm = JsInterop.IsInProcessRuntime(js);
        // The message under the fields, set only by `signIn`.
        var error = new ChangeableValue<FSharpOption<string>>(null);
        // Each field is its own adaptive view, so typing in one renders only that field again.
        var fields = html.fragment(new[] {
            DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(
                user => textField("Username", i18n.tran("Login.UserName"), InputType.Text, user)), form.UseField(x => x.Username))),
            DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(
                password => textField("Password", i18n.tran("Login.Password"), InputType.Password, password)), form.UseField(x => x.Password))) });
        // Turns the optional message into a list of zero or one messages.
        var errors = DslAdaptive.adapt.Run(AValModule.map<FSharpOption<string>, NodeRenderFragment>(
            FuncConvert.FromFunc<FSharpOption<string>, NodeRenderFragment>(e =>
                BasicControls.errorView(e == null ? FSharpList<string>.Empty : FSharpList<string>.Cons(e.Value, FSharpList<string>.Empty))), error));
        NodeRenderFragment button = (comp, builder, index) =>
        {
            builder.OpenComponent<MudButton>(index);
            builder.AddAttribute(index + 1, "Variant", Variant.Filled);
            builder.AddAttribute(index + 2, "Color", Color.Primary);
            // In process the button only runs its click handler; otherwise it submits the
            // surrounding form. index+4 is skipped in the second case, which is fine because
            // sequence numbers only need to rise.
            builder.AddAttribute(index + 3, "ButtonType", wasm ? ButtonType.Button : ButtonType.Submit);
            if (wasm)
                builder.AddAttribute(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp,
                    () => signIn(http, store, nav, form.GetValue(), returnUrl, isLoading, error)));
            builder.AddAttribute(index + 5, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, i18n.tran("Common.BtnLogin"))));
            builder.CloseComponent();
            return index + 6;
        };
        var body = html.fragment(new[] { fields, errors, BasicControls.spaceV(10), button });
        if (wasm) return body;
        // The page form posts the fields by their name attributes, "Username" and "Password",
        // which are the same keys `signIn` sends.
        return (comp, builder, index) =>
        {
            builder.OpenElement(index, "form");
            builder.AddAttribute(index + 1, "method", "POST");
            builder.AddAttribute(index + 2, "action", loginUrl(returnUrl, false));
            builder.AddContent(index + 3, (RenderFragment)(tb => body.Invoke(comp, tb, 0)));
            builder.CloseElement();
            return index + 4;
        };
    }

    /// <summary>
    /// The name attribute carries the field into the page form post. Immediate keeps the bound
    /// value current on every keystroke, so the in-process click reads what was typed.
    /// </summary>
    static NodeRenderFragment textField(string name, string label, InputType type, Tuple<string, FSharpFunc<string, Unit>> binding) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudTextField<string>>(index);
        builder.AddAttribute(index + 1, "Label", label);
        builder.AddAttribute(index + 2, "InputType", type);
        builder.AddAttribute(index + 3, "Value", binding.Item1);
        builder.AddAttribute(index + 4, "ValueChanged", EventCallback.Factory.Create<string>(comp, v => binding.Item2.Invoke(v)));
        builder.AddAttribute(index + 5, "Immediate", true);
        builder.AddAttribute(index + 6, "name", name);
        builder.CloseComponent();
        return index + 7;
    };

    /// <summary>
    /// Changes to a changeable value must run inside a transaction.
    /// </summary>
    static void set<T>(ChangeableValue<T> cval, T value) =>
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { cval.Value = value; return null; }));

    /// <summary>
    /// Posts the form to the server's login; on success the session's user is loaded and the
    /// client goes to the return url, else the server's message is shown.
    /// </summary>
    internal static async Task signIn(AppHttpClient http, IShareStore store, NavigationManager nav, LoginReq req, string returnUrl, ChangeableValue<bool> isLoading, ChangeableValue<FSharpOption<string>> error)
    {
        set(isLoading, true);
        set(error, null);
        // The same form-urlencoded keys as the page form; a null field is sent as empty.
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = req.Username ?? "", ["Password"] = req.Password ?? "" });
        // Posts with wasm=true.
        var result = await http.Post(loginUrl(returnUrl, true), FuncConvert.FromAction<HttpRequestMessage>(r => r.Content = form), FSharpOption<bool>.Some(true), null);
        // The user is loaded only after the post succeeds, and its result replaces the post's, so
        // a failure in either step shows that step's message.
        if (result.IsOk)
            result = await loadCurrentUser(http, store, req.Username);
        set(isLoading, false);
        if (result.IsError)
            set(error, FSharpOption<string>.Some(result.ErrorValue.Message));
        else
            nav.NavigateTo(string.IsNullOrEmpty(returnUrl) || returnUrl.Contains("login") ? "" : returnUrl);
    }

    /// <summary>
    /// The signed-in user (with roles) and the permission list, into the share store where
    /// Stores.GetCurrentUser and HasPermission read them.
    /// </summary>
    internal static async Task<FSharpResult<Unit, HttpError>> loadCurrentUser(AppHttpClient http, IShareStore store, string username)
    {
        // Builds an OData filter in which single quotes are doubled, so "O'Neil" becomes Name eq
        // 'O''Neil'.
        var filter = Uri.EscapeDataString("Name eq '" + (username ?? "").Replace("'", "''") + "'");
        var users = await http.Get<JsonElement>("/api/v1/Users?$filter=" + filter + "&$expand=AppUserRoleLinks($expand=UserRole)", FSharpOption<bool>.Some(true), null);
        if (users.IsError) return FSharpResult<Unit, HttpError>.NewError(users.ErrorValue);
        var found = users.ResultValue.GetProperty("value");
        // No matching user is reported as NotFound.
        if (found.GetArrayLength() == 0) return FSharpResult<Unit, HttpError>.NewError(HttpError.NotFound);
        // Only the first match is used.
        var user = found[0];
        var roles = new List<Role>();
        var rights = new List<AppUserRights>();
        // Adds each of the user's roles and then loads that role's rights, one role after another.
        // A right already in the list is not added twice, and a role whose rights fail to load
        // adds none.
        foreach (var link in user.GetProperty("AppUserRoleLinks").EnumerateArray())
        {
            var role = link.GetProperty("UserRole");
            roles.Add(new Role(role.GetProperty("UserRoleId").GetInt32(), role.GetProperty("UserRole").GetString()));
            // the rights of the role, as the rights checks (Stores.HasRights) read them
            var roleRights = await LanriNor.Client.Permission.RoleRights.load(http, role.GetProperty("UserRoleId").GetInt32());
            if (roleRights.IsOk)
                foreach (var granted in roleRights.ResultValue)
                    if (!rights.Contains(granted)) rights.Add(granted);
        }
        set(((IStoreManager)store).CreateCVal("CurrentUserSystemRights", FSharpList<AppUserRights>.Empty), ListModule.OfSeq(rights));
        var me = new AccountResp(user.GetProperty("AppUserId").GetInt32(), user.GetProperty("Name").GetString(), ListModule.OfSeq(roles));
        // If the permissions cannot be read, an empty list is stored.
        var permissions = await http.Get<FSharpList<LanriNor.Share.Permission.Permission>>("/api/Permissions", FSharpOption<bool>.Some(true), null);
        set(((IStoreManager)store).CreateCVal("Permissions", FSharpList<LanriNor.Share.Permission.Permission>.Empty),
            permissions.IsOk ? permissions.ResultValue : FSharpList<LanriNor.Share.Permission.Permission>.Empty);
        set(((IStoreManager)store).CreateCVal<LoadingState<AccountResp>>("CurrentUser", LoadingState<AccountResp>.Loading), LoadingState<AccountResp>.NewLoaded(me));
        return FSharpResult<Unit, HttpError>.NewOk(null);
    }
}
