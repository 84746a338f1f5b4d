using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Account;

namespace AccountForms
{
  // The bodies of the user list's closures that the first commit lost (written from the closures
  // beside them in AccountDialogs.UserList.cs and UserRights.cs): the users not excluded, sorted by name,
  // one row each (the caller's left button, the name, edit and delete), under the add button.
  internal static partial class AccountDialogs
  {
    internal sealed partial class DeleteUserAction
    {
      /// <summary>Deletes the user at the server, then loads the users again.</summary>
      public override async Task<Unit> Invoke(Unit unitVar0)
      {
        var result = await accountApi.DeleteUser(userId);
        if (result.IsOk) LanriNor.Client.Components.Hooks_AppBasic.AppUsersHook(hook, FSharpOption<bool>.Some(true));
        return null;
      }
    }

    internal sealed partial class ExcludeUserPredicate
    {
      public override bool Invoke(AppUser user) => !excludeUsers.Any(x => x.AppUserId == user.AppUserId);
    }

    internal sealed partial class LoadingStateRenderer
    {
      /// <summary>A loading bar while the users load.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<AppUser>> state) =>
        AValModule.constant(state.IsLoading || state.IsReloading ? LanriNor.Client.Share.Loader.linearLoader : new NodeRenderFragment(NoOpRenderer.Invoke));
    }

    internal sealed partial class FragmentCollection
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(nodes).Invoke(comp, builder, index);
    }

    internal sealed partial class NodesFragment
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(nodes).Invoke(comp, builder, index);
    }

    internal sealed partial class UserRowFragment
    {
      /// <summary>One user: the caller's button, the name, and the edit and delete buttons.</summary>
      public override NodeRenderFragment Invoke(AppUser user) => (comp, builder, index) =>
      {
        builder.OpenElement(index, "div");
        builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; padding: 2px 8px; ");
        builder.AddContent(index + 2, (RenderFragment)(tb =>
        {
          int n = leftButton == null ? 0 : leftButton.Value.Invoke(user).Invoke(comp, tb, 0);
          tb.OpenElement(n, "div");
          tb.AddAttribute(n + 1, "style", "flex: 1; ");
          int m = new ContentFragment(user.Name).Invoke(comp, tb, n + 2);
          tb.CloseElement();
          UserButtonsFactory.Instance.Invoke(user).Invoke(comp, tb, m);
        }));
        builder.CloseElement();
        return index + 3;
      };
    }

    internal sealed partial class AvailableUsersFactory
    {
      /// <summary>The add button, the loading bar and the rows of the users not excluded.</summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> services)
      {
        var hook = services.Item1;
        var usersState = LanriNor.Client.Components.Hooks_AppBasic.AppUsersHook(hook, null);
        var loading = DslAdaptive.adapt.Run(AValModule.bind(LoadingStateRenderer.Instance, usersState));
        var rowOf = new UserRowFragment(leftButton);
        var rows = DslAdaptive.adapt.Run(AValModule.map(
          FuncConvert.FromFunc<FSharpList<AppUser>, NodeRenderFragment>(users => new NodesFragment(users.Select(u => rowOf.Invoke(u)).ToArray()).Invoke),
          AValModule.bind(new ExcludedUsersMapper(hook), excludeUsers)));
        NodeRenderFragment view = (comp, builder, index) =>
        {
          builder.OpenElement(index, "div");
          var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
          try { builder.AddAttribute(index + 1, "style", BackgroundStyle.Invoke(sb).ToString()); }
          finally { Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb); }
          builder.AddContent(index + 2, (RenderFragment)(tb =>
            html.fragment(new NodeRenderFragment[] { MarginDivRenderer.Invoke, loading, rows }).Invoke(comp, tb, 0)));
          builder.CloseElement();
          return index + 3;
        };
        return Task.FromResult(view);
      }
    }
  }
}
