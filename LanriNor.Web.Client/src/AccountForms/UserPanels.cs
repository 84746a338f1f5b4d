using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Account;

namespace AccountForms
{
  /// <summary>
  /// The user's button in the client's bar (missing from the first commit; written from its caller
  /// UserComponent and the settings dialog of DialogComponents): a menu under the user's name with
  /// the settings dialog, the release notes and the logout.
  /// </summary>
  internal static class UserPanels
  {
    internal sealed class UserConfigButton
    {
      public FSharpOption<Variant> variant;
      public FSharpOption<Color> color;
      public FSharpOption<Size> size;
      public FSharpOption<string> icon;

      public UserConfigButton(FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<string> icon)
      {
        this.variant = variant;
        this.color = color;
        this.size = size;
        this.icon = icon;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        html.inject(FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore, IDialogService>, NodeRenderFragment>(x => menu(x.Item1, x.Item2, x.Item3, this)))
          .Invoke(comp, builder, index);
    }

    static NodeRenderFragment menu(IComponentHook hook, IShareStore store, IDialogService dialogs, UserConfigButton args)
    {
      var i18n = ShareStore.GetI18n(store).Value;
      string name;
      try { name = LanriNor.Client.Components.Stores.GetCurrentUser(store).Name; }
      catch (InvalidOperationException) { name = ""; }
      return (comp, builder, index) =>
      {
        builder.OpenComponent<MudMenu>(index);
        builder.AddAttribute(index + 1, "Label", name);
        builder.AddAttribute(index + 2, "StartIcon", Operators.DefaultArg(args.icon, Icons.Material.Filled.AccountCircle));
        builder.AddAttribute(index + 3, "Variant", Operators.DefaultArg(args.variant, Variant.Text));
        builder.AddAttribute(index + 4, "Color", Operators.DefaultArg(args.color, Color.Default));
        builder.AddAttribute(index + 5, "Size", Operators.DefaultArg(args.size, Size.Medium));
        builder.AddAttribute(index + 6, "ChildContent", (RenderFragment)(tb =>
        {
          tb.OpenComponent<MudMenuItem>(0);
          tb.AddAttribute(1, "Icon", Icons.Material.Filled.Settings);
          tb.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, () => openSettings(dialogs)));
          tb.AddAttribute(3, "ChildContent", (RenderFragment)(t => t.AddContent(0, i18n.tran("Settings.Title"))));
          tb.CloseComponent();
          tb.OpenComponent<MudMenuItem>(4);
          tb.AddAttribute(5, "Icon", Icons.Material.Filled.NewReleases);
          tb.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, () => openReleaseNotes(dialogs)));
          tb.AddAttribute(7, "ChildContent", (RenderFragment)(t => t.AddContent(0, i18n.tran("Header.ReleaseNotes"))));
          tb.CloseComponent();
          tb.OpenComponent<MudMenuItem>(8);
          tb.AddAttribute(9, "Icon", Icons.Material.Filled.Logout);
          tb.AddAttribute(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, () => logout(hook, store)));
          tb.AddAttribute(11, "ChildContent", (RenderFragment)(t => t.AddContent(0, i18n.tran("Login.Logout"))));
          tb.CloseComponent();
        }));
        builder.CloseComponent();
        return index + 7;
      };
    }

    // Both contents draw their own title and X (no title bar over it); in a MudDialog (its focus trap
    // takes the focus) the dialog hears Escape.
    static void openSettings(IDialogService dialogs) =>
      Dialogs.dialogByTemplate(dialogs, "",
        FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(props => LanriNor.Client.DialogComponents.CreateDialog(props.Close)), FSharpOption<DialogOptions>.Some(new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true, CloseOnEscapeKey = true }), null);

    /// <summary>The release notes (the docs, opened at the newest release) in a dialog.</summary>
    static void openReleaseNotes(IDialogService dialogs) =>
      Dialogs.dialogByTemplate(dialogs, "", LanriNor.Client.Docs.ReleaseDialog.dialogContent, FSharpOption<DialogOptions>.Some(new DialogOptions { FullScreen = true, CloseOnEscapeKey = true }), null);

    /// <summary>
    /// Signs out at the server (the cookie's logout path) and forgets the user, so the client shows
    /// the login view again.
    /// </summary>
    internal static async Task logout(IComponentHook hook, IShareStore store)
    {
      var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
      await http.Post("/api/logout", null, FSharpOption<bool>.Some(true), null);
      var currentUser = ((IStoreManager)store).CreateCVal<LoadingState<AccountResp>>("CurrentUser", LoadingState<AccountResp>.Loading);
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { currentUser.Value = LoadingState<AccountResp>.NotStartYet; return null; }));
    }
  }
}
