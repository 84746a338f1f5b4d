/*
 * Builds the view of which users hold a role. userPermission mounts a dependency-injected
 * component keyed by the role, and the helpers here supply its rows, buttons, filters and styles.
 * AppUserRole carries a role id with its links, and each AppUserRoleLink pairs that id with one
 * AppUser; both compare and hash field by field. Shared state lives in ChangeableValue cells that
 * SyncIncludedUsers and SelectUser write only inside transact, so adaptive readers such as
 * IsUserSelected see each change as one update. The per-user buttons pass the role, the AccountApi
 * and the shared cells on to the add and remove updates.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Account;

namespace LanriNor.Client.Permission;

[AutoOpen]
public static partial class UserPermission
{
    /// <summary>
    /// Value type for a role and its user links, with structural equality, hashing and ordering
    /// over the role id and then the link list. The fields are internal, so code in this assembly
    /// reads them directly, as SyncIncludedUsers does with RoleLinks.
    /// </summary>
    public sealed class AppUserRole : IEquatable<AppUserRole>, IStructuralEquatable, IComparable<AppUserRole>, IComparable, IStructuralComparable
    {
        internal int RoleKey;
        internal FSharpList<AppUserRoleLink> RoleLinks;

        public AppUserRole(int userRoleId, FSharpList<AppUserRoleLink> appUserRoleLinks)
        {
            RoleKey = userRoleId;
            RoleLinks = appUserRoleLinks;
        }

        public int UserRoleId => RoleKey;

        public FSharpList<AppUserRoleLink> AppUserRoleLinks => RoleLinks;

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<AppUserRole, string>, Unit, string, string, AppUserRole>("%+A")).Invoke(this);

        public int CompareTo(AppUserRole obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object obj) => CompareTo((AppUserRole)obj);

        /// <summary>
        /// Orders by role id first and compares the link lists element by element with comp only
        /// when the ids tie. A null argument sorts this instance after it by returning 1, while an
        /// argument of another type throws from the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (AppUserRole)obj;
            if (other == null)
            {
                return 1;
            }

            int result = RoleKey.CompareTo(other.RoleKey);
            if (result != 0)
            {
                return result;
            }

            return RoleLinks.CompareTo(other.RoleLinks, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Starts from 0, mixes in the link-list hash and then the role id. For id 5 and a
            // links hash h, the first step gives a = -1640531527 + h, and the result is
            // -1640531527 + (5 + ((a << 6) + (a >> 2))). The fields are the same ones Equals
            // checks, so equal roles hash equally.
            hash = -1640531527 + (RoleLinks.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (RoleKey + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// A null argument is simply unequal. The lists are compared with the supplied comparer,
        /// while Equals(AppUserRole) below uses F# generic equality instead.
        /// </summary>
        public bool Equals(AppUserRole obj, IEqualityComparer comp) =>
            obj != null && RoleKey == obj.RoleKey && RoleLinks.Equals(obj.RoleLinks, comp);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is AppUserRole other && Equals(other, comp);

        public bool Equals(AppUserRole obj) =>
            obj != null
            && RoleKey == obj.RoleKey
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(RoleLinks, obj.RoleLinks);

        public override bool Equals(object obj) => obj is AppUserRole other && Equals(other);
    }

    /// <summary>
    /// Pairs a role id with one user. Equality, ordering and hashing follow AppUserRole's pattern,
    /// with the user in place of the link list.
    /// </summary>
    public sealed class AppUserRoleLink : IEquatable<AppUserRoleLink>, IStructuralEquatable, IComparable<AppUserRoleLink>, IComparable, IStructuralComparable
    {
        internal int RoleLinkKey;
        internal AppUser LinkedUser;

        public AppUserRoleLink(int userRoleId, AppUser appUser)
        {
            RoleLinkKey = userRoleId;
            LinkedUser = appUser;
        }

        public int UserRoleId => RoleLinkKey;

        public AppUser AppUser => LinkedUser;

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<AppUserRoleLink, string>, Unit, string, string, AppUserRoleLink>("%+A")).Invoke(this);

        public int CompareTo(AppUserRoleLink obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object obj) => CompareTo((AppUserRoleLink)obj);

        /// <summary>
        /// Ties on role id fall through to the user's own structural comparison, so links with the
        /// same id sort in AppUser order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (AppUserRoleLink)obj;
            if (other == null)
            {
                return 1;
            }

            int result = RoleLinkKey.CompareTo(other.RoleLinkKey);
            if (result != 0)
            {
                return result;
            }

            return LinkedUser.CompareTo(other.LinkedUser, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (LinkedUser.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (RoleLinkKey + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(AppUserRoleLink obj, IEqualityComparer comp) =>
            obj != null && RoleLinkKey == obj.RoleLinkKey && LinkedUser.Equals(obj.LinkedUser, comp);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is AppUserRoleLink other && Equals(other, comp);

        /// <summary>
        /// LinkedUser is dereferenced here, so a link must hold a user before it is compared this
        /// way.
        /// </summary>
        public bool Equals(AppUserRoleLink obj) =>
            obj != null && RoleLinkKey == obj.RoleLinkKey && LinkedUser.Equals(obj.LinkedUser);

        public override bool Equals(object obj) => obj is AppUserRoleLink other && Equals(other);
    }

    /// <summary>
    /// Flattens every role's links into one list, maps each link to its user and sorts by Name. For
    /// example, role 1 linking Bo and role 2 linking Al gives [Al, Bo]. A user linked through two
    /// roles appears twice, and an empty result clears the list.
    /// </summary>
    internal static void SyncIncludedUsers(
        ChangeableValue<FSharpList<AppUser>> includedUsers,
        AppHttpClientExtensions.ODataResult<AppUserRole> x)
    {
        var links =
            ListModule.Concat(
                ListModule.Map(FSharpFunc<AppUserRole, FSharpList<AppUserRoleLink>>.FromConverter(r => r.RoleLinks), x.Value));

        var users =
            ListModule.SortBy(
                FSharpFunc<AppUser, string>.FromConverter(u => u.Name),
                ListModule.Map(FSharpFunc<AppUserRoleLink, AppUser>.FromConverter(l => l.LinkedUser), links));

        // Writing inside transact marks all dependents out of date together, so the list
        // re-renders once per sync.
        TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(_ =>
        {
            includedUsers.Value = users;
            return null;
        }));
    }

    /// <summary>
    /// Passing null, which is None, clears the selection. Dependents such as IsUserSelected
    /// re-evaluate after the transaction.
    /// </summary>
    internal static void SelectUser(ChangeableValue<FSharpOption<AppUser>> selectedUser, FSharpOption<AppUser> user)
    {
        TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(_ =>
        {
            selectedUser.Value = user;
            return null;
        }));
    }

    /// <summary>
    /// The incoming state is ignored: any loading-state change triggers a fresh load of the role's
    /// users through loadIncludedUsers, with null, which is unit, as the last argument.
    /// </summary>
    internal static void OnLoadingStateChanged(
        Role role,
        AccountApi accountApi,
        ChangeableValue<FSharpList<AppUser>> includedUsers,
        ChangeableValue<bool> isLoading,
        LoadingState<FSharpList<AppUser>> state)
    {
        loadIncludedUsers(role, accountApi, includedUsers, isLoading, null);
    }

    /// <summary>
    /// A null or empty query matches every user. Otherwise the test is a case-insensitive substring
    /// match, so "ann" matches "Joanna".
    /// </summary>
    internal static bool UserNameFilter(string q, AppUser item)
    {
        if (string.IsNullOrEmpty(q))
        {
            return true;
        }

        return item.Name.Contains(q, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Emits the name as a single content frame and returns index+1 as the next free sequence
    /// number.
    /// </summary>
    internal static NodeRenderFragment UserNameRenderer(AppUser item) =>
        (comp, builder, index) =>
        {
            builder.AddContent(index, item.Name);
            return index + 1;
        };

    /// <summary>
    /// Re-binds whenever the selection changes. None (null) yields constant false; otherwise the
    /// result is a constant comparing the selected user with this item by generic structural
    /// equality.
    /// </summary>
    internal static IAdaptiveValue<bool> IsUserSelected(ChangeableValue<FSharpOption<AppUser>> selectedUser, AppUser item) =>
        AValModule.bind(
            FSharpFunc<FSharpOption<AppUser>, IAdaptiveValue<bool>>.FromConverter(selected =>
                selected != null
                    ? AValModule.constant(selected.Value.Equals(item, LanguagePrimitives.GenericEqualityComparer))
                    : AValModule.constant(false)),
            selectedUser);

    /// <summary>
    /// Always wraps the clicked user in Some, so this handler sets a selection and never clears
    /// one.
    /// </summary>
    internal static void SelectUserHandler(ChangeableValue<FSharpOption<AppUser>> selectedUser, AppUser x)
    {
        SelectUser(selectedUser, FSharpOption<AppUser>.Some(x));
    }

    /// <summary>
    /// Appends "background-color: var(--mud-palette-background); ". The trailing "; " lets more
    /// declarations be chained on the same builder.
    /// </summary>
    internal static StringBuilder BackgroundStyleWriter(StringBuilder x) =>
        x.Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");

    /// <summary>
    /// Uses exactly one sequence number for the style attribute and returns the next free one.
    /// </summary>
    internal static int HeightStyleRenderer(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "style", "height: 100%; ");
        return index + 1;
    }

    /// <summary>
    /// Runs the wrapped attributes first and places xs at the sequence number they return, so the
    /// two cannot share a number. For example, attrs starting at 10 and returning 12 put xs at 12,
    /// and the wrapper returns 13.
    /// </summary>
    internal static AttrRenderFragment XsColumnWrapper(AttrRenderFragment attrs) =>
        (comp, builder, index) =>
        {
            int next = attrs(comp, builder, index);
            builder.AddAttribute(next, "xs", 6);
            return next + 1;
        };

    internal static NodeRenderFragment EditButtonRenderer(
        Role role,
        AccountApi accountApi,
        ChangeableValue<FSharpList<AppUser>> includedUsers,
        ChangeableValue<bool> isLoading,
        AppUser user) =>
        (comp, builder, index) =>
        {
            // The icon button uses sequence numbers index to index+4. The method returns index+5
            // so the caller's next frame cannot collide. It sits beside the role's users, so its
            // arrow takes the user out of the role.
            builder.OpenComponent<MudIconButton>(index);
            // The callback is created with comp as its receiver, so Blazor dispatches the click
            // through that component; a ComponentBase receiver re-renders after the removal task
            // completes.
            builder.AddAttribute(
                index + 1,
                "OnClick",
                EventCallback.Factory.Create(
                    comp,
                    new Func<MouseEventArgs, Task>(_ => updateRolePermission_Remove(role, accountApi, includedUsers, isLoading, user))));
            builder.AddAttribute(
                index + 2,
                "Icon",
                "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M22,12c0-5.52-4.48-10-10-10C6.48,2,2,6.48,2,12s4.48,10,10,10C17.52,22,22,17.52,22,12z M4,12c0-4.42,3.58-8,8-8 c4.42,0,8,3.58,8,8s-3.58,8-8,8C7.58,20,4,16.42,4,12z M16,12l-4,4l-1.41-1.41L12.17,13H8v-2h4.17l-1.59-1.59L12,8L16,12z\"/></g>");
            builder.AddAttribute(index + 3, "Size", Size.Small);
            builder.AddAttribute(index + 4, "Color", Color.Inherit);
            builder.CloseComponent();
            return index + 5;
        };

    /// <summary>
    /// Combines the shared EditBtn for this user, with a small, inherited-colour icon and no last
    /// option, and the remove button from EditButtonRenderer into one fragment.
    /// </summary>
    internal static NodeRenderFragment UserRowRenderer(
        Role role,
        AccountApi accountApi,
        ChangeableValue<FSharpList<AppUser>> includedUsers,
        ChangeableValue<bool> isLoading,
        AppUser user) =>
        html.fragment(new NodeRenderFragment[]
        {
            UserList.EditBtn(
                FSharpOption<AppUser>.Some(user),
                FSharpOption<string>.Some(
                    "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>"),
                FSharpOption<Size>.Some(Size.Small),
                FSharpOption<Color>.Some(Color.Inherit),
                null),
            EditButtonRenderer(role, accountApi, includedUsers, isLoading, user)
        });

    /// <summary>
    /// Mirrors EditButtonRenderer's sequence budget and returns index+5, so either button can take
    /// the same slot in a layout.
    /// </summary>
    internal static NodeRenderFragment DeleteButtonRenderer(
        Role role,
        AccountApi accountApi,
        ChangeableValue<FSharpList<AppUser>> includedUsers,
        ChangeableValue<bool> isLoading,
        AppUser user) =>
        (comp, builder, index) =>
        {
            // This uses the same five-slot sequence layout as the row's button, index through
            // index+4. It sits beside the users outside the role, so its arrow adds the user.
            builder.OpenComponent<MudIconButton>(index);
            // Like EditButtonRenderer, this is bound to comp as the receiver, so the component
            // handles the event once the add task completes.
            builder.AddAttribute(
                index + 1,
                "OnClick",
                EventCallback.Factory.Create(
                    comp,
                    new Func<MouseEventArgs, Task>(_ => updateRolePermission_Add(role, accountApi, includedUsers, isLoading, user))));
            builder.AddAttribute(
                index + 2,
                "Icon",
                "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M2,12c0,5.52,4.48,10,10,10c5.52,0,10-4.48,10-10S17.52,2,12,2C6.48,2,2,6.48,2,12z M20,12c0,4.42-3.58,8-8,8 c-4.42,0-8-3.58-8-8s3.58-8,8-8C16.42,4,20,7.58,20,12z M8,12l4-4l1.41,1.41L11.83,11H16v2h-4.17l1.59,1.59L12,16L8,12z\"/></g>");
            builder.AddAttribute(index + 3, "Size", Size.Small);
            builder.AddAttribute(index + 4, "Color", Color.Inherit);
            builder.CloseComponent();
            return index + 5;
        };

    /// <summary>
    /// Renders the includedUsers cell through UserList.Create and gives each listed user a button
    /// from DeleteButtonRenderer. Because the cells are shared, a click's update and this list read
    /// the same state.
    /// </summary>
    internal static NodeRenderFragment UserListBuilder(
        Role role,
        AccountApi accountApi,
        ChangeableValue<FSharpList<AppUser>> includedUsers,
        ChangeableValue<bool> isLoading) =>
        (comp, builder, index) =>
            UserList.Create(
                includedUsers,
                FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>>.Some(
                    FSharpFunc<AppUser, NodeRenderFragment>.FromConverter(user =>
                        DeleteButtonRenderer(role, accountApi, includedUsers, isLoading, user))))(comp, builder, index);

    /// <summary>
    /// Opens one DIComponent per role, which resolves the component hook, the share store and the
    /// AccountApi and hands them to RoleRenderFunc. SetKey(role) makes Blazor replace the component
    /// rather than reuse it when the role changes, so per-role state starts afresh. The fragment
    /// uses index through index+2 and returns index+3.
    /// </summary>
    public static NodeRenderFragment userPermission(Role role) =>
        (comp, builder, index) =>
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, AccountApi>>>(index);
            builder.SetKey(role);
            builder.AddAttribute(
                index + 1,
                "RenderFn",
                FSharpFunc<Tuple<IComponentHook, IShareStore, AccountApi>, Task<NodeRenderFragment>>.FromConverter(services =>
                    RoleRenderFunc(role, services)));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        };
}
