/*
 * Builds the Blazor render fragments for per-user actions and the user list. The edit path starts
 * with DeferredIconButton, which opens a DIComponent under a fresh key and hands it
 * IconButtonFactory. Given the injected dialog service and share store, the factory fills in
 * defaults and returns IconButtonRenderer, which draws a MudIconButton whose click shows a dialog
 * through UserDialogOpener and DialogRenderer. Deletion follows the same route through
 * DeferredDeleteButton, DeleteButtonFactory and DeleteBtn.Create, and both buttons are disabled
 * unless the store grants EditUser. The list side maps the users' loading state to a filtered,
 * name-sorted list and supplies a name search predicate and a name renderer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace AccountForms {
  static partial class AccountDialogs {
    internal sealed partial class DialogRenderer : global::Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, Fun.Blazor.NodeRenderFragment> {
      /// <summary>
      /// Holds the user and deleting flag from the click that created it, so the dialog body
      /// renders with those values rather than any later state.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DialogRenderer(FSharpOption<LanriNor.Share.Account.AppUser> user, FSharpOption<bool> isDeleting) {
        this.user = user;
        this.isDeleting = isDeleting;
      }

      /// <summary>
      /// Builds the dialog body from the dialog context: ctx.Close is passed on so the form can
      /// dismiss its own dialog. A missing deleting flag becomes Some(false), so the form always
      /// receives a defined value; the user option passes through unchanged, None included.
      /// </summary>
      public override global::Fun.Blazor.NodeRenderFragment Invoke(global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx) {
        return LanriNor.Client.Permission.UserList.Dialog(user, ctx.Close, FSharpOption<bool>.Some(global::Microsoft.FSharp.Core.Operators.DefaultArg<bool>(isDeleting, false)), null);
      }
    }
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class UserDialogOpener {
      /// <summary>
      /// Option values copied from IconButtonRenderer when the click handler is built; a None user
      /// is passed on to the dialog as is.
      /// </summary>
      public FSharpOption<LanriNor.Share.Account.AppUser> user;

      public FSharpOption<bool> isDeleting;

      public global::MudBlazor.IDialogService dialog;

      public UserDialogOpener(FSharpOption<LanriNor.Share.Account.AppUser> user, FSharpOption<bool> isDeleting, global::MudBlazor.IDialogService dialog) {
        this.user = user;
        this.isDeleting = isDeleting;
        this.dialog = dialog;
      }

      /// <summary>
      /// Runs on each click of the icon button. The mouse event arguments are not used; the dialog
      /// depends only on the captured user, flag and service.
      /// </summary>
      internal void Invoke(MouseEventArgs args) {
        global::MudBlazor.IDialogService service = dialog;
        // The dialog is capped at the Small maximum width and stretched to fill it; no title bar:
        // the user form draws its own title with its close button.
        global::MudBlazor.DialogOptions options = new global::MudBlazor.DialogOptions {
          MaxWidth = new Nullable<global::MudBlazor.MaxWidth>(global::MudBlazor.MaxWidth.Small),
          FullWidth = new Nullable<bool>(true),
          NoHeader = new Nullable<bool>(true)
        };
        // A new DialogRenderer is created per click, so each opened dialog has its own copy of the
        // user and flag.
        LanriNor.Client.Share.Dialogs.ShowFunDialog(service, options, new AccountDialogs.DialogRenderer(user, isDeleting));
      }
    }
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class IconButtonRenderer {
      public FSharpOption<LanriNor.Share.Account.AppUser> user;

      public FSharpOption<bool> isDeleting;

      public global::MudBlazor.IDialogService dialog;

      public global::Fun.Blazor.IShareStore store;

      public string Icon;

      public global::MudBlazor.Size Size;

      public global::MudBlazor.Color Color;

      public IconButtonRenderer(FSharpOption<LanriNor.Share.Account.AppUser> user, FSharpOption<bool> isDeleting, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.IShareStore store, string icon, global::MudBlazor.Size size, global::MudBlazor.Color color) {
        this.user = user;
        this.isDeleting = isDeleting;
        this.dialog = dialog;
        this.store = store;
        this.Icon = icon;
        this.Size = size;
        this.Color = color;
      }

      /// <summary>
      /// Emits one MudIconButton and returns the next free sequence number. The component takes
      /// index and the five attributes take index+1 to index+5, so the return value is index+6; for
      /// index 0, attributes use 1 to 5 and 6 is returned. The caller must continue from this value
      /// so that sequence numbers stay unique and in order.
      /// </summary>
      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::MudBlazor.MudIconButton>(index);
        int next;
        int onClickSeq = index + 1;
        // The button is shown but disabled when the share store lacks the EditUser right. The
        // check runs on every render, so a rights change takes effect the next time this fragment
        // renders.
        bool disabled = !LanriNor.Client.Components.Stores.HasRights(store, new global::LanriNor.Share.SystemRight[] { global::LanriNor.Share.SystemRight.EditUser });
        // The click callback is bound to comp, so after a click Blazor treats that component as
        // the event receiver. A new UserDialogOpener holding the current user, flag and dialog
        // service is created on each render.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(onClickSeq, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new AccountDialogs.UserDialogOpener(user, isDeleting, dialog).Invoke)));
        int colorSeq;
        int sizeSeq;
        int iconSeq = onClickSeq + 1;
        builder.AddAttribute(iconSeq, "Icon", this.Icon);
        sizeSeq = iconSeq + 1;
        builder.AddAttribute(sizeSeq, "Size", this.Size);
        colorSeq = sizeSeq + 1;
        builder.AddAttribute(colorSeq, "Color", this.Color);
        next = colorSeq + 1;
        builder.AddAttribute(next, "Disabled", disabled);
        next = next + 1;
        builder.CloseComponent();
        // next is colorSeq+2 at this point: one slot for Disabled, plus the slot returned to the
        // caller.
        return next;
      }
    }
    [global::System.Serializable]
    internal sealed class IconButtonFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::MudBlazor.IDialogService, global::Fun.Blazor.IShareStore>, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>> {
      public FSharpOption<LanriNor.Share.Account.AppUser> user;

      public FSharpOption<string> icon;

      public FSharpOption<global::MudBlazor.Size> size;

      public FSharpOption<global::MudBlazor.Color> color;

      public FSharpOption<bool> isDeleting;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IconButtonFactory(FSharpOption<LanriNor.Share.Account.AppUser> user, FSharpOption<string> icon, FSharpOption<global::MudBlazor.Size> size, FSharpOption<global::MudBlazor.Color> color, FSharpOption<bool> isDeleting) {
        this.user = user;
        this.icon = icon;
        this.size = size;
        this.color = color;
        this.isDeleting = isDeleting;
      }

      /// <summary>
      /// Receives the dialog service and share store as one tuple from the DIComponent and turns
      /// the optional settings into concrete values. The task is already completed, because no
      /// asynchronous work is done.
      /// </summary>
      public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::MudBlazor.IDialogService, global::Fun.Blazor.IShareStore> x) {
        global::MudBlazor.IDialogService dialogService = x.Item1;
        global::Fun.Blazor.IShareStore shareStore = x.Item2;
        // A missing icon falls back to this built-in SVG markup, a missing size to Small and a
        // missing colour to Default. A supplied icon is used verbatim.
        string iconPath = global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
        global::MudBlazor.Size buttonSize = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::MudBlazor.Size>(size, global::MudBlazor.Size.Small);
        global::MudBlazor.Color buttonColor = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::MudBlazor.Color>(color, global::MudBlazor.Color.Default);
        // The resolved values are fixed in the IconButtonRenderer now. The button therefore
        // reflects the settings as they were when this factory ran.
        return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new AccountDialogs.IconButtonRenderer(user, isDeleting, dialogService, shareStore, iconPath, buttonSize, buttonColor).Invoke));
      }
    }
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class DeferredIconButton {
      public FSharpOption<LanriNor.Share.Account.AppUser> user;

      public FSharpOption<string> icon;

      public FSharpOption<global::MudBlazor.Size> size;

      public FSharpOption<global::MudBlazor.Color> color;

      public FSharpOption<bool> isDeleting;

      public DeferredIconButton(FSharpOption<LanriNor.Share.Account.AppUser> user, FSharpOption<string> icon, FSharpOption<global::MudBlazor.Size> size, FSharpOption<global::MudBlazor.Color> color, FSharpOption<bool> isDeleting) {
        this.user = user;
        this.icon = icon;
        this.size = size;
        this.color = color;
        this.isDeleting = isDeleting;
      }

      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Opens the dependency-injecting component that will call IconButtonFactory with the
        // services it resolves. The DIComponent itself uses sequence index.
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::System.Tuple<global::MudBlazor.IDialogService, global::Fun.Blazor.IShareStore>>>(index);
        int next;
        int keySeq = index + 1;
        string prefix = "DIComponent-";
        global::Fun.Blazor.AttrRenderFragment keyFragment;
        string key;
        // A new GUID is generated each time this fragment runs, so the key never matches the
        // previous render. Blazor therefore sets up the DIComponent again instead of reusing the
        // old instance.
        global::System.Guid id = global::System.Guid.NewGuid();
        key = prefix + id.ToString();
        keyFragment = new global::Fun.Blazor.AttrRenderFragment(new AccountDialogs.KeyRenderer(key).Invoke);
        // The key fragment starts at index+1, and its returned sequence is where the remaining
        // attributes continue.
        int renderFnSeq = keyFragment.Invoke(comp, builder, keySeq);
        // RenderFn takes the factory with the current user, icon, size, colour and flag, so
        // changed options reach the button through a new factory on each render.
        builder.AddAttribute(renderFnSeq, "RenderFn", new AccountDialogs.IconButtonFactory(user, icon, size, color, isDeleting));
        int isStaticSeq = renderFnSeq + 1;
        builder.AddAttribute(isStaticSeq, "IsStatic", false);
        next = isStaticSeq + 1;
        builder.CloseComponent();
        return next;
      }
    }
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class KeyedRenderer {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;

      public KeyedRenderer(string key) {
        this.Key = key;
      }

      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // SetKey uses no sequence slot, so index is returned unchanged for the next attribute.
        builder.SetKey(this.Key);
        return index;
      }
    }
    [global::System.Serializable]
    internal sealed partial class DeleteUserAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// Captured for the delete action: the id of the user to remove, the component hook and the
      /// account API resolved by the DIComponent.
      /// </summary>
      public int userId;

      public global::Fun.Blazor.IComponentHook hook;

      public global::LanriNor.Client.Components.AccountApi accountApi;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DeleteUserAction(int userId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.AccountApi accountApi) {
        this.userId = userId;
        this.hook = hook;
        this.accountApi = accountApi;
      }
    }
    [global::System.Serializable]
    internal sealed class DeleteButtonFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::Fun.Blazor.IShareStore, global::LanriNor.Client.Components.AccountApi>, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>> {
      public int userId;

      public FSharpOption<string> icon;

      public FSharpOption<global::MudBlazor.Size> size;

      public FSharpOption<global::MudBlazor.Color> color;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DeleteButtonFactory(int userId, FSharpOption<string> icon, FSharpOption<global::MudBlazor.Size> size, FSharpOption<global::MudBlazor.Color> color) {
        this.userId = userId;
        this.icon = icon;
        this.size = size;
        this.color = color;
      }

      /// <summary>
      /// Unpacks the hook, store and API injected as one tuple, applies the same defaults as the
      /// edit button (built-in icon markup, Small, Default) and returns an already-completed task.
      /// </summary>
      public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::Fun.Blazor.IComponentHook, global::Fun.Blazor.IShareStore, global::LanriNor.Client.Components.AccountApi> x) {
        global::Fun.Blazor.IComponentHook componentHook = x.Item1;
        global::Fun.Blazor.IShareStore shareStore = x.Item2;
        global::LanriNor.Client.Components.AccountApi api = x.Item3;
        string iconPath = global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(this.icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
        global::MudBlazor.Size buttonSize = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::MudBlazor.Size>(size, global::MudBlazor.Size.Small);
        global::MudBlazor.Color buttonColor = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::MudBlazor.Color>(color, global::MudBlazor.Color.Default);
        // The disabled flag is the negation of the EditUser check, as for the edit button. The
        // resolved size, colour and icon are wrapped back into Some, so DeleteBtn.Create always
        // receives a value for them. The action gets the user id together with the hook and API
        // for this render.
        return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(global::LanriNor.Client.Components.DeleteBtn.Create(new AccountDialogs.DeleteUserAction(this.userId, componentHook, api), null, FSharpOption<global::MudBlazor.Size>.Some(buttonSize), FSharpOption<bool>.Some(!LanriNor.Client.Components.Stores.HasRights(shareStore, new global::LanriNor.Share.SystemRight[] { global::LanriNor.Share.SystemRight.EditUser })), FSharpOption<bool>.Some(true), FSharpOption<global::MudBlazor.Color>.Some(buttonColor), FSharpOption<string>.Some(iconPath), null, null, null, null));
      }
    }
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class DeferredDeleteButton {
      public int userId;

      public FSharpOption<string> icon;

      public FSharpOption<global::MudBlazor.Size> size;

      public FSharpOption<global::MudBlazor.Color> color;

      public DeferredDeleteButton(int userId, FSharpOption<string> icon, FSharpOption<global::MudBlazor.Size> size, FSharpOption<global::MudBlazor.Color> color) {
        this.userId = userId;
        this.icon = icon;
        this.size = size;
        this.color = color;
      }

      internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Opens the dependency-injecting component that will resolve hook, store and account API
        // and pass them to DeleteButtonFactory.
        builder.OpenComponent<global::Fun.Blazor.DIComponent<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::Fun.Blazor.IShareStore, global::LanriNor.Client.Components.AccountApi>>>(index);
        int next;
        int keySeq = index + 1;
        string prefix = "DIComponent-";
        global::Fun.Blazor.AttrRenderFragment keyFragment;
        string key;
        global::System.Guid id = global::System.Guid.NewGuid();
        key = prefix + id.ToString();
        // As in the edit path, a new GUID key is made on every run, so each render sets up a fresh
        // DIComponent; KeyedRenderer sets the key without taking a sequence number.
        keyFragment = new global::Fun.Blazor.AttrRenderFragment(new AccountDialogs.KeyedRenderer(key).Invoke);
        int renderFnSeq = keyFragment.Invoke(comp, builder, keySeq);
        // Only the user id is captured here; the hook, store and API come from injection when the
        // factory is invoked.
        builder.AddAttribute(renderFnSeq, "RenderFn", new AccountDialogs.DeleteButtonFactory(userId, icon, size, color));
        int isStaticSeq = renderFnSeq + 1;
        builder.AddAttribute(isStaticSeq, "IsStatic", false);
        next = isStaticSeq + 1;
        builder.CloseComponent();
        return next;
      }
    }
    [global::System.Serializable]
    internal sealed class UserNameSelector : FSharpFunc<LanriNor.Share.Account.AppUser, string> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UserNameSelector() {
      }

      public override string Invoke(LanriNor.Share.Account.AppUser x) {
        // The sort key for the user list. Sorting uses the string comparison that SeqModule.SortBy
        // applies to the Name values.
        return x.Name;
      }

      /// <summary>
      /// The selector holds no state, so this single shared instance is reused for every sort.
      /// </summary>
      internal static readonly AccountDialogs.UserNameSelector Instance = new AccountDialogs.UserNameSelector();
    }
    [global::System.Serializable]
    internal sealed partial class ExcludeUserPredicate : FSharpFunc<LanriNor.Share.Account.AppUser, bool> {
      /// <summary>
      /// The list given to the predicate when filtering loaded users.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Account.AppUser> excludeUsers;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExcludeUserPredicate(global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Account.AppUser> excludeUsers) {
        this.excludeUsers = excludeUsers;
      }
    }
    [global::System.Serializable]
    internal sealed class UsersStateMapper : FSharpFunc<LoadingState<FSharpList<LanriNor.Share.Account.AppUser>>, FSharpList<LanriNor.Share.Account.AppUser>> {
      public FSharpList<LanriNor.Share.Account.AppUser> excludeUsers;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UsersStateMapper(FSharpList<LanriNor.Share.Account.AppUser> excludeUsers) {
        this.excludeUsers = excludeUsers;
      }

      /// <summary>
      /// Turns the current loading state into the list to display. Reloading still yields the
      /// previous data, so the list stays visible during a refresh; Loaded yields its data; any
      /// other state yields an empty list.
      /// </summary>
      public override FSharpList<LanriNor.Share.Account.AppUser> Invoke(LoadingState<FSharpList<LanriNor.Share.Account.AppUser>> usersState) {
        AccountDialogs.UserNameSelector byName = AccountDialogs.UserNameSelector.Instance;
        FSharpOption<FSharpList<LanriNor.Share.Account.AppUser>> loadedUsers;
        // Matching on Tag picks the case; each branch casts to its case type to read Item.
        switch (usersState.Tag) {
          case LoadingState<FSharpList<LanriNor.Share.Account.AppUser>>.Tags.Reloading:
          {
            loadedUsers = FSharpOption<FSharpList<LanriNor.Share.Account.AppUser>>.Some(((LoadingState<FSharpList<LanriNor.Share.Account.AppUser>>.Reloading) usersState).Item);
            break;
          }

          case LoadingState<FSharpList<LanriNor.Share.Account.AppUser>>.Tags.Loaded:
          {
            loadedUsers = FSharpOption<FSharpList<LanriNor.Share.Account.AppUser>>.Some(((LoadingState<FSharpList<LanriNor.Share.Account.AppUser>>.Loaded) usersState).Item);
            break;
          }

          // States without data fall through to None, which becomes the empty list below and is
          // never an error.
          default:
          {
            loadedUsers = null;
            break;
          }
        }
        FSharpList<LanriNor.Share.Account.AppUser> emptyUsers = FSharpList<LanriNor.Share.Account.AppUser>.Empty;
        // A null option is how None is represented here, so the check against null picks the empty
        // list.
        FSharpList<LanriNor.Share.Account.AppUser> users = loadedUsers == null ? emptyUsers : loadedUsers.Value;

        // Filters first, then sorts by Name and materialises the result as an F# list. With three
        // loaded users and one excluded, two remain, ordered by name.
        return SeqModule.ToList<LanriNor.Share.Account.AppUser>(global::Microsoft.FSharp.Collections.SeqModule.SortBy<LanriNor.Share.Account.AppUser, string>(byName, SeqModule.Filter<LanriNor.Share.Account.AppUser>(new AccountDialogs.ExcludeUserPredicate(excludeUsers), users)));
      }
    }
    [global::System.Serializable]
    internal sealed class ExcludedUsersMapper : FSharpFunc<FSharpList<LanriNor.Share.Account.AppUser>, IAdaptiveValue<FSharpList<LanriNor.Share.Account.AppUser>>> {
      public IComponentHook hook;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExcludedUsersMapper(IComponentHook hook) {
        this.hook = hook;
      }

      public override IAdaptiveValue<FSharpList<LanriNor.Share.Account.AppUser>> Invoke(FSharpList<LanriNor.Share.Account.AppUser> excludeUsers) {
        // Builds an adaptive value from the app-users hook for this component hook. Whenever the
        // loading state changes, UsersStateMapper runs again with the excludeUsers list given
        // here.
        return AValModule.map<LoadingState<FSharpList<LanriNor.Share.Account.AppUser>>, FSharpList<LanriNor.Share.Account.AppUser>>(new AccountDialogs.UsersStateMapper(excludeUsers), LanriNor.Client.Components.Hooks_AppBasic.AppUsersHook(hook, null));
      }
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class NoOpRenderer {
      /// <summary>
      /// Renders nothing and uses no sequence, so the caller continues numbering from index.
      /// </summary>
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        return index;
      }
    }
    [global::System.Serializable]
    internal sealed partial class LoadingStateRenderer : FSharpFunc<LoadingState<FSharpList<LanriNor.Share.Account.AppUser>>, IAdaptiveValue<NodeRenderFragment>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LoadingStateRenderer() {
      }

      /// <summary>
      /// The renderer holds no state, so one shared instance serves all uses.
      /// </summary>
      internal static readonly AccountDialogs.LoadingStateRenderer Instance = new AccountDialogs.LoadingStateRenderer();
    }
    [global::System.Serializable]
    internal sealed class NameSearchPredicate : OptimizedClosures.FSharpFunc<string, LanriNor.Share.Account.AppUser, bool> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NameSearchPredicate() {
      }

      public override bool Invoke(string q, LanriNor.Share.Account.AppUser item) {
        // An empty or null query matches every user, so the full list shows before anything is
        // typed.
        if (string.IsNullOrEmpty(q)) {
          return true;
        }
        // Ordinal, case-insensitive substring test; for example the query "ann" matches "Joanna"
        // and "ANNE".
        return item.Name.Contains(q, global::System.StringComparison.OrdinalIgnoreCase);
      }

      internal static readonly AccountDialogs.NameSearchPredicate Instance = new AccountDialogs.NameSearchPredicate();
    }
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ContentRenderer {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;

      public ContentRenderer(object content) {
        this.Content = content;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // Adds the content as one node at index, so the next free sequence is index+1.
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }
    [global::System.Serializable]
    internal sealed class UserNameRenderer : FSharpFunc<LanriNor.Share.Account.AppUser, NodeRenderFragment> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UserNameRenderer() {
      }

      public override global::Fun.Blazor.NodeRenderFragment Invoke(LanriNor.Share.Account.AppUser user) {
        // The name is stored as object because the content renderer takes any value and passes it
        // to AddContent.
        object name = user.Name;
        return new global::Fun.Blazor.NodeRenderFragment(new AccountDialogs.ContentRenderer(name).Invoke);
      }

      internal static readonly AccountDialogs.UserNameRenderer Instance = new AccountDialogs.UserNameRenderer();
    }
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed partial class FragmentCollection {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;

      public FragmentCollection(IEnumerable<NodeRenderFragment> nodes) {
        this.nodes = nodes;
      }
    }
    [global::System.Serializable]
    internal sealed partial class UserButtonsFactory : FSharpFunc<LanriNor.Share.Account.AppUser, NodeRenderFragment> {
      /// <summary>
      /// The factory holds no state; it is built with no captured values.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UserButtonsFactory() {
      }
    }
  }
}
