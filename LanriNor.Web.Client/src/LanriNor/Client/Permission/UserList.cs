/*
 * Gathers the account-management fragments: an account dialog, edit and delete buttons, and a
 * renderer of available users driven by an excludeUsers value. Each static method wraps one
 * AccountForms.AccountDialogs component in a NodeRenderFragment and forwards its arguments
 * unchanged, so the behaviour lives in those components.
 */
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using System;
using LanriNor.Client.Components;
using LanriNor.Share.Account;
using static Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.Operators;
using static LanriNor.Client.Components.AccountApi;

namespace LanriNor.Client.Permission;
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Serializable]
public class UserList
{
    /// <summary>
    /// Unlike in EditBtn, user is a required argument here, though it may still be None. isDeleting
    /// and forMyProfile stay None when they are omitted.
    /// </summary>
    public static NodeRenderFragment Dialog(FSharpOption<AppUser> user, FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<bool> isDeleting, [OptionalArgument] FSharpOption<bool> forMyProfile)
    {
       var builder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, AccountApi>>>();
        return new NodeRenderFragment(new AccountForms.AccountDialogs.AccountDialogComponent(user, onClose, isDeleting, forMyProfile).Invoke);
    }
    /// <summary>
    /// Every argument is optional, so a call with no arguments gives a button built entirely from
    /// None values.
    /// </summary>
    public static NodeRenderFragment EditBtn([OptionalArgument] FSharpOption<AppUser> user, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<bool> isDeleting)
    {
       var builder = new ComponentWithChildBuilder<DIComponent<Tuple<IDialogService, IShareStore>>>();
        return new NodeRenderFragment(new AccountForms.AccountDialogs.DeferredIconButton(user, icon, size, color, isDeleting).Invoke);
    }
    /// <summary>
    /// Takes a plain userId rather than an AppUser, so only the id is needed.
    /// </summary>
    public static NodeRenderFragment DeleteBtn(int userId, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<Color> color)
    {
       var builder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, AccountApi>>>();
        return new NodeRenderFragment(new AccountForms.AccountDialogs.DeferredDeleteButton(userId, icon, size, color).Invoke);
    }
    /// <summary>
    /// excludeUsers is a FSharp.Data.Adaptive ChangeableValue, a cell whose list can be replaced
    /// later. leftButton, when Some, is a function from an AppUser to a fragment.
    /// </summary>
    public static NodeRenderFragment Create(ChangeableValue<FSharpList<AppUser>> excludeUsers, FSharpOption<FSharpFunc<AppUser, NodeRenderFragment>> leftButton)
    {
       var builder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>>();
        return new NodeRenderFragment(new AccountForms.AccountDialogs.AvailableUsersRenderer(excludeUsers, leftButton).Invoke);
    }
}
