/*
 * Shows which users belong to one role and lets them be moved into or out of it. RoleRenderFunc
 * creates two adaptive cells per call, includedUsers and isLoading. loadIncludedUsers fills them
 * from the server, and the add and remove calls write a link and then run the same load. A
 * callback registered on AppUsersHook passes every new loading state of the app's users to
 * OnLoadingStateChanged with the same cells, and the hook disposes that callback with itself. The
 * view redraws from the cells: a loader while busy, then a grid of two columns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Account;

namespace LanriNor.Client.Permission;

// The users tab of a role: the lost pieces (written from the functions beside them in
// UserPermission.cs and the server's role/user link routes): the role's users loaded from the
// server; the role's users on the left, the other users on the right, each with the arrow that
// moves the user into or out of the role.
public static partial class UserPermission
{
    /// <summary>
    /// Writes inside a transaction so that adaptive views reading isLoading are marked out of date
    /// and redraw; F# unit is returned as null.
    /// </summary>
    static void setLoading(ChangeableValue<bool> isLoading, bool value) =>
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { isLoading.Value = value; return null; }));

    /// <summary>The role's users (the role with its user links) into includedUsers.</summary>
    internal static async Task<Unit> loadIncludedUsers(Role role, AccountApi accountApi, ChangeableValue<FSharpList<AppUser>> includedUsers, ChangeableValue<bool> isLoading, Unit unitVar)
    {
        setLoading(isLoading, true);
        // OData query that filters to this role and expands its AppUserRoleLinks together with
        // each link's AppUser; e.g. role 7 gives the filter "UserRoleId eq 7".
        var queries = ListModule.OfArray(new[]
        {
            Query.NewFilter("UserRoleId eq " + role.UserRoleId),
            Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("AppUserRoleLinks", ListModule.OfArray(new[] {
                Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("AppUser", FSharpList<Query>.Empty) })) })) })),
        });
        // The result is a list of roles, and SyncIncludedUsers takes the users out of it; on an
        // error result includedUsers keeps its old content.
        var result = await accountApi.GetRoles<AppUserRole>(FSharpOption<FSharpList<Query>>.Some(queries), FSharpOption<bool>.Some(true), null);
        if (result.IsOk) SyncIncludedUsers(includedUsers, result.ResultValue);
        // Reset after a success and after an error result alike, so the loader does not stay on.
        setLoading(isLoading, false);
        return null;
    }

    internal static async Task updateRolePermission_Add(Role role, AccountApi accountApi, ChangeableValue<FSharpList<AppUser>> includedUsers, ChangeableValue<bool> isLoading, AppUser user)
    {
        // Reloads only after a successful link change. The reload reads the server again, so the
        // list shows the stored state rather than a local edit.
        var result = await accountApi.AddUserToRole(role.UserRoleId, user.AppUserId);
        if (result.IsOk) await loadIncludedUsers(role, accountApi, includedUsers, isLoading, null);
    }

    internal static async Task updateRolePermission_Remove(Role role, AccountApi accountApi, ChangeableValue<FSharpList<AppUser>> includedUsers, ChangeableValue<bool> isLoading, AppUser user)
    {
        // Same as adding: only success reloads, and the list then comes from the server.
        var result = await accountApi.RemoveUserFromRole(role.UserRoleId, user.AppUserId);
        if (result.IsOk) await loadIncludedUsers(role, accountApi, includedUsers, isLoading, null);
    }

    /// <summary>
    /// MudItem takes index, XsColumnWrapper(HeightStyleRenderer) writes its attributes from index +
    /// 1, ChildContent takes the number it returns, and next + 1 is handed back.
    /// </summary>
    static NodeRenderFragment column(NodeRenderFragment content) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudItem>(index);
        int next = XsColumnWrapper(HeightStyleRenderer)(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (RenderFragment)(tb => content(comp, tb, 0)));
        builder.CloseComponent();
        return next + 1;
    };

    internal static Task<NodeRenderFragment> RoleRenderFunc(Role role, Tuple<IComponentHook, IShareStore, AccountApi> services)
    {
        var (hook, store, accountApi) = (services.Item1, services.Item2, services.Item3);
        // Fresh cells on each call, so two roles shown at once never share a user list or a
        // loading flag.
        var includedUsers = new ChangeableValue<FSharpList<AppUser>>(FSharpList<AppUser>.Empty);
        var isLoading = new ChangeableValue<bool>(false);
        // the role's users again whenever the users are (re)loaded (a user added or changed)
        hook.AddDisposes(FSharpList<IDisposable>.Cons(
            EvaluationCallbackExtensions.AddCallback(Hooks_AppBasic.AppUsersHook(hook, null),
                FuncConvert.FromAction<LoadingState<FSharpList<AppUser>>>(state => OnLoadingStateChanged(role, accountApi, includedUsers, isLoading, state))),
            FSharpList<IDisposable>.Empty));
        // One row per included user: the name sits in a flex: 1 cell, then UserRowRenderer's
        // controls follow at number 3 inside the row's own content numbering.
        var included = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<FSharpList<AppUser>, NodeRenderFragment>(users =>
            html.fragment(users.Select(user => (NodeRenderFragment)((comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; padding: 2px 8px; ");
                builder.AddContent(index + 2, (RenderFragment)(tb =>
                {
                    tb.OpenElement(0, "div");
                    tb.AddAttribute(1, "style", "flex: 1; ");
                    tb.AddContent(2, (RenderFragment)(t => UserNameRenderer(user)(comp, t, 0)));
                    tb.CloseElement();
                    UserRowRenderer(role, accountApi, includedUsers, isLoading, user)(comp, tb, 3);
                }));
                builder.CloseElement();
                return index + 3;
            })).ToArray())), includedUsers));
        // When not busy, renders nothing and returns index unchanged, so the grid takes that same
        // number.
        var loading = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(busy =>
            busy ? Loader.linearLoader : (c, b, i) => i), isLoading));
        NodeRenderFragment view = (comp, builder, index) =>
        {
            // MudGrid uses next and next + 1, so next + 2 is returned; its first column holds the
            // included users and its second UserListBuilder's list.
            int next = loading(comp, builder, index);
            builder.OpenComponent<MudGrid>(next);
            builder.AddAttribute(next + 1, "ChildContent", (RenderFragment)(tb =>
            {
                // The second column starts at the number where the first one ended.
                int n = column(included)(comp, tb, 0);
                column(UserListBuilder(role, accountApi, includedUsers, isLoading))(comp, tb, n);
            }));
            builder.CloseComponent();
            return next + 2;
        };
        return Task.FromResult(view);
    }
}
