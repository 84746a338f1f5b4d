/*
 * Builds the role administration view: a role list read from RolesHook, where each row can be
 * selected and has rename and delete controls, and a dialog that creates, renames or deletes one
 * role through AccountApi. Every render piece is a NodeRenderFragment. It takes a component, a
 * RenderTreeBuilder and a start sequence number, and returns the next free number, which is how
 * the pieces are chained. After each successful server write the code calls RolesHook with true,
 * and the adaptive rows are rebuilt from the new loading state. A failed write changes neither the
 * list nor the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Account;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Permission;

// The role list's lost pieces (written from the closures beside them in RoleList.cs and the
// server's role routes): the roles (loaded once per share store), one row each that selects the
// role, with rename and delete buttons; the add button; the role dialog (name field and save
// button, or the delete button) and its writes, after which the roles load again.
public static partial class RoleList
{
    /// <summary>
    /// Roles count as equal when their UserRoleId matches, whatever their names, so a renamed copy
    /// still matches the older one; e.g. Role(4, "Ops") and Role(4, "Operations") are the same role
    /// here.
    /// </summary>
    internal static bool IsSameRole(Role role, Role other) => role.UserRoleId == other.UserRoleId;

    /// <summary>
    /// Awaits the task so that a fault still surfaces, then drops its value; F# unit is represented
    /// by null in .NET, so null is the unit result.
    /// </summary>
    static async Task<Unit> IgnoreResult<T>(Task<T> task)
    {
        await task;
        return null;
    }

    /// <summary>
    /// Common end of a successful create, rename or delete: the roles are requested again with true
    /// before the dialog closes, and Close gets null as its result.
    /// </summary>
    static void reloadAndClose(IComponentHook hook, Dialogs.FunDialogProps ctx)
    {
        Components.Hooks.RolesHook(hook, true);
        ctx.Close.Invoke(null);
    }

    /// <summary>Creates the role (none given) or renames it.</summary>
    internal static async Task<FSharpResult<Unit, HttpError>> SubmitRole(FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, Dialogs.FunDialogProps ctx, ChangeableValue<string> roleName, Unit unitVar)
    {
        // role is an F# option and None is null in .NET, so no role means create, sent with
        // UserRoleId 0; otherwise the id is kept and only the name is replaced, e.g. role 5 with
        // the field holding "Ops" is sent as Role(5, "Ops").
        var result = role == null
            ? await accountApi.CreateRole(new Role(0, roleName.Value))
            : await accountApi.UpdateRole(new Role(role.Value.UserRoleId, roleName.Value));
        // Only an Ok result refreshes and closes; an error goes back to the caller, and the dialog
        // stays open with the typed name.
        if (result.IsOk) reloadAndClose(hook, ctx);
        return result;
    }

    /// <summary>
    /// Needs role to be Some, because role.Value on None (null) throws. Like SubmitRole, it
    /// refreshes and closes only on Ok and returns the result unchanged.
    /// </summary>
    internal static async Task<FSharpResult<Unit, HttpError>> DeleteRole(FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, Dialogs.FunDialogProps ctx, Unit unitVar)
    {
        var result = await accountApi.DeleteRole(role.Value.UserRoleId);
        if (result.IsOk) reloadAndClose(hook, ctx);
        return result;
    }

    internal sealed partial class ValidityFragmentPair
    {
        /// <summary>The save button.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Numbering: the button takes index, Attrs writes its attributes from index + 1 and
            // returns the next free number, ChildContent takes that number, and next + 1 goes back
            // so the following sibling does not reuse it.
            builder.OpenComponent<MudButton>(index);
            int next = Attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentRenderer(Fragment, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class FragmentList
    {
        /// <summary>
        /// Hands the stored fragments to html.fragment as one node, renders it at index and returns
        /// the number that node ends on.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(fragments).Invoke(comp, builder, index);
    }

    internal sealed partial class FragmentEnumerable
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(nodes).Invoke(comp, builder, index);
    }

    internal sealed partial class NodesHolder
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(nodes).Invoke(comp, builder, index);
    }

    internal sealed partial class RoleFormState
    {
        /// <summary>The role dialog: its title, then the delete button, or the name and the save button.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // A dialog without a role has no name to show, so it uses the translated
            // Settings.Users.NewRole text; an existing role shows its current name.
            string titleText = Role == null ? i18n.tran("Settings.Users.NewRole", Array.Empty<object>()) : Role.Value.UserRole;
            // The title renders first and receives ctx.Close; the body starts at the number the
            // title returns.
            int next = new DialogTitleRenderer(ctx.Close, new NodeRenderFragment(new ContentRenderer(titleText).Invoke)).Invoke(comp, builder, index);
            // Delete mode needs both isDeleting and a role. With isDeleting but no role, the code
            // falls through to the name form, so a create dialog never shows the delete button.
            if (isDeleting && Role != null)
                return DeleteBtn.Create(new SaveRoleFunc(Role, hook, accountApi, ctx), null, null, null, null, FSharpOption<Color>.Some(Color.Error), null,
                    FSharpOption<Variant>.Some(Variant.Filled), null, null, FSharpOption<string>.Some(i18n.tran("Common.BtnDelete", Array.Empty<object>()))).Invoke(comp, builder, next);
            // Name input, vertical space, then the save area. The save area is bound to
            // isRoleNameValid, so ValidityToFragmentFunc builds it again each time that value
            // changes.
            var fields = new NodeRenderFragment[]
            {
                new RoleNameInputRenderer(i18n, roleName).Invoke,
                BasicControls.spaceV2,
                DslAdaptive.adapt.Run(AValModule.bind(new ValidityToFragmentFunc(Role, hook, accountApi, i18n, ctx, roleName), isRoleNameValid)),
            };
            return new FragmentList(fields).Invoke(comp, builder, next);
        }
    }

    internal sealed partial class RoleItemFunc
    {
        /// <summary>Deletes the role at the server, then loads the roles again.</summary>
        public override async Task<Unit> Invoke(Unit unitVar)
        {
            // Deletes straight from the row, without the dialog. Only success refreshes the list;
            // the result is always null (unit), so the caller cannot tell a failure from a
            // success.
            var result = await accountApi.DeleteRole(item.UserRoleId);
            if (result.IsOk) Components.Hooks.RolesHook(hook, true);
            return null;
        }
    }

    internal sealed partial class RoleRenderFunc
    {
        /// <summary>The role's name, the admins' role in bold.</summary>
        public override NodeRenderFragment Invoke(Role item) => (comp, builder, index) =>
        {
            // MudText takes index. Bold styling, when applied, writes from index + 1 and moves
            // next past its attributes, so ChildContent always lands on an unused number.
            builder.OpenComponent<MudText>(index);
            int next = index + 1;
            // Ordinal and case-insensitive: "Admins" and "ADMINS" are bold as well, while "admin"
            // and "administrators" are not.
            if (item.UserRole.Equals("admins", StringComparison.OrdinalIgnoreCase))
                next = BoldStyleRenderer.Invoke(comp, builder, next);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentHolder(new RoleTextRenderer(item).Invoke, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        };
    }

    internal sealed partial class RoleNodeRenderFactory
    {
        /// <summary>One role's row: its name, and (for a role manager) rename and delete.</summary>
        public override NodeRenderFragment Invoke(Role item)
        {
            // Row parts in order: name, a flex: 1 div that takes the free width in the row's flex
            // container and pushes the buttons to the end, edit button, delete button, chevron.
            var nodes = new NodeRenderFragment[]
            {
                RoleRenderFunc.Instance.Invoke(item),
                (comp, builder, index) =>
                {
                    builder.OpenElement(index, "div");
                    builder.AddAttribute(index + 1, "style", "flex: 1; ");
                    builder.CloseElement();
                    return index + 2;
                },
                roleCRUDDialogBtn(Icons.Material.Filled.Edit, Size.Small, Color.Default, false, FSharpOption<Role>.Some(item)),
                DeleteBtn.Create(new RoleItemFunc(hook, accountApi, item), null, FSharpOption<Size>.Some(Size.Small),
                    FSharpOption<bool>.Some(!Stores.HasRights(store, SystemRight.Admin) || item.UserRole.Equals("admins", StringComparison.OrdinalIgnoreCase)),
                    FSharpOption<bool>.Some(true), null, null, null, null, null, null),
                ChevronIconRenderer.Invoke,
            };
            return new NodesHolder(nodes).Invoke;
        }
    }

    internal sealed partial class RoleListFactory
    {
        /// <summary>The add button, then the roles; a click on a row selects its role.</summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, AccountApi> services)
        {
            var (hook, store, accountApi) = (services.Item1, services.Item2, services.Item3);
            // Called with false here and with true after writes; the value is adaptive, so the
            // rows below recompute whenever its loading state changes.
            var roles = Components.Hooks.RolesHook(hook, false);
            var rowOf = new RoleNodeRenderFactory(hook, store, accountApi);
            var isSelected = new RoleMatchFactory(selectedRole);
            var onSelected = new RoleSelectedHandler(selectedRole);
            var onRolesChanged = new RoleSelectionHandler(selectedRole);
            // Loading shows the linear loader. Reloading keeps showing its older list, so a
            // refresh after a write does not blank the rows. Any other state renders an empty
            // list.
            var rows = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<LoadingState<FSharpList<Role>>, NodeRenderFragment>(state =>
            {
                if (state.IsLoading) return Loader.linearLoader;
                var list = state is LoadingState<FSharpList<Role>>.Loaded l ? l.Item
                    : state is LoadingState<FSharpList<Role>>.Reloading r ? r.Item : FSharpList<Role>.Empty;
                // Runs on every recomputation, before the rows are built, so the selection handler
                // sees each new list.
                onRolesChanged.Invoke(list);
                // One MudPaper per role, using numbers index to index + 4 and returning index + 5.
                return new FragmentEnumerable(list.Select(role => (NodeRenderFragment)((comp, builder, index) =>
                {
                    builder.OpenComponent<MudPaper>(index);
                    builder.AddAttribute(index + 1, "Class", "pa-2 ma-1");
                    builder.AddAttribute(index + 2, "Elevation", 0);
                    // The callback is created with comp as its receiver, so Blazor re-renders that
                    // component after the click passes this row's role to onSelected.
                    builder.AddAttribute(index + 3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, () => { onSelected.Invoke(role); }));
                    builder.AddAttribute(index + 4, "ChildContent", (RenderFragment)(tb =>
                    {
                        // Content inside a RenderFragment has its own numbering, so it starts
                        // again at 0 here, and again at 0 in the inner fragment.
                        tb.OpenElement(0, "div");
                        tb.AddAttribute(1, "style", "display: flex; align-items: center; gap: 4px; cursor: pointer; ");
                        // Not static: the row shows the role now at its place (renamed, or another after a delete).
                        tb.AddContent(2, (RenderFragment)(tb2 =>
                            new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(false), null).Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(selected =>
                                selected ? new NodeRenderFragment(new FragmentEnumerable(new[] { SelectedMark, rowOf.Invoke(role) }).Invoke) : rowOf.Invoke(role)),
                                isSelected.Invoke(role))).Invoke(comp, tb2, 0)));
                        tb.CloseElement();
                    }));
                    builder.CloseComponent();
                    return index + 5;
                })).ToArray()).Invoke;
            }), roles));
            // Top-level order is add button, spacer, rows. Everything is built at once, so the
            // result is an already completed task.
            var view = new FragmentEnumerable(new[]
            {
                roleCRUDDialogBtn(Icons.Material.Filled.AddCircle, Size.Small, Color.Primary, false, null),
                new NodeRenderFragment(SpacerRenderer.Invoke),
                rows,
            });
            return Task.FromResult(new NodeRenderFragment(view.Invoke));
        }
    }

    /// <summary>The mark of the selected role's row.</summary>
    static NodeRenderFragment SelectedMark => (comp, builder, index) =>
    {
        // Each read of the property returns a new delegate; it uses numbers index to index + 3 and
        // returns index + 4.
        builder.OpenComponent<MudIcon>(index);
        builder.AddAttribute(index + 1, "Icon", Icons.Material.Filled.ArrowRight);
        builder.AddAttribute(index + 2, "Color", Color.Primary);
        builder.AddAttribute(index + 3, "Size", Size.Small);
        builder.CloseComponent();
        return index + 4;
    };
}
