using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Permission;
using PermissionEntry = LanriNor.Share.Permission.Permission;

namespace AccountForms
{
  // The right chooser of a dashboard or category for one role (PermissionCheckers; missing from
  // the first commit, written from its caller DashboardPermission): one radio per offered right,
  // the current level chosen; a choice writes the role's level for the target at the server
  // (PUT api/Permissions) and reloads the permission list the views and the rights checks read
  // (the share store's "Permissions", as the login fills it).
  internal static partial class RightsBuilders
  {
    internal sealed class KeyedRightComponentFragment
    {
      public PermissionTarget target;
      public int roleId;
      public int currentRight;
      public IEnumerable<Tuple<Right, string>> rightsPairs;
      public FSharpOption<Color> color;
      public Tuple<PermissionTarget, int, int> key;

      public KeyedRightComponentFragment(PermissionTarget target, int roleId, int currentRight, IEnumerable<Tuple<Right, string>> rightsPairs, FSharpOption<Color> color, Tuple<PermissionTarget, int, int> key)
      {
        this.target = target;
        this.roleId = roleId;
        this.currentRight = currentRight;
        this.rightsPairs = rightsPairs;
        this.color = color;
        this.key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IShareStore, AppHttpClientExtensions.AppHttpClient>>>(index);
        builder.SetKey(key);
        builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<Tuple<IShareStore, AppHttpClientExtensions.AppHttpClient>, Task<NodeRenderFragment>>(x => Task.FromResult(group(x.Item1, x.Item2))));
        builder.AddAttribute(index + 2, "IsStatic", true);
        builder.CloseComponent();
        return index + 3;
      }

      /// <summary>The offered right the stored level reaches (the highest at or below it).</summary>
      int chosen() =>
        rightsPairs.Select(x => x.Item1.Priority).Where(p => p <= currentRight).DefaultIfEmpty(0).Max();

      async Task save(IShareStore store, AppHttpClientExtensions.AppHttpClient http, int level)
      {
        var written = await http.Put<PermissionEntry, Unit>("/api/Permissions", new PermissionEntry(level, roleId, target), null, null);
        if (!written.IsOk) return;
        var permissions = await http.Get<FSharpList<PermissionEntry>>("/api/Permissions", FSharpOption<bool>.Some(true), null);
        if (permissions.IsOk)
          TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
          {
            ((IStoreManager)store).CreateCVal("Permissions", FSharpList<PermissionEntry>.Empty).Value = permissions.ResultValue;
            return null;
          }));
      }

      NodeRenderFragment group(IShareStore store, AppHttpClientExtensions.AppHttpClient http) => (comp, builder, index) =>
      {
        builder.OpenComponent<MudRadioGroup<int>>(index);
        builder.AddAttribute(index + 1, "Value", chosen());
        builder.AddAttribute(index + 2, "ValueChanged", EventCallback.Factory.Create<int>(comp, (int level) => save(store, http, level)));
        builder.AddAttribute(index + 3, "ChildContent", (RenderFragment)(tb =>
        {
          int i = 0;
          foreach (var pair in rightsPairs)
          {
            tb.OpenComponent<MudRadio<int>>(i);
            tb.AddAttribute(i + 1, "Value", pair.Item1.Priority);
            tb.AddAttribute(i + 2, "Color", Operators.DefaultArg(color, Color.Primary));
            tb.AddAttribute(i + 3, "ChildContent", (RenderFragment)(t => t.AddContent(0, pair.Item2)));
            tb.CloseComponent();
            i += 4;
          }
        }));
        builder.CloseComponent();
        return index + 4;
      };
    }
  }
}
