/*
 * Renders one check box per given system right of a role and sends a grant or revoke to the
 * account API when a box changes. Invoke mounts a keyed dependency-injecting component whose
 * render function builds the panel from the injected hook, store and API. The panel follows the
 * adaptive loading state of all app rights to find each right's id. After a successful change it
 * awaits onChanged, so the caller can supply fresh currentRights.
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
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Account;

namespace AccountForms
{
  /// <summary>
  /// The check boxes of the permission manager (missing from the first commit; written from their
  /// callers SystemRightsCheckers and ModifyPermission, and the server's PUT Roles/{id}/Rights):
  /// one per system right, checked when the role holds it; a change grants or takes the right at
  /// the server, then the caller reloads the role's rights.
  /// </summary>
  internal static partial class RightsBuilders
  {
    internal sealed class RightsPanelComponent<T> where T : Task<Unit>
    {
      public int roleId;
      public IEnumerable<AppUserRights> currentRights;
      public IEnumerable<SystemRight> rightsPairs;
      public FSharpFunc<Unit, T> onChanged;
      public FSharpOption<string> prefix;
      public FSharpOption<Color> color;
      public Tuple<int, IEnumerable<AppUserRights>, int> key;

      public RightsPanelComponent(int roleId, IEnumerable<AppUserRights> currentRights, IEnumerable<SystemRight> rightsPairs, FSharpFunc<Unit, T> onChanged, FSharpOption<string> prefix, FSharpOption<Color> color, Tuple<int, IEnumerable<AppUserRights>, int> key)
      {
        this.roleId = roleId;
        this.currentRights = currentRights;
        this.rightsPairs = rightsPairs;
        this.onChanged = onChanged;
        this.prefix = prefix;
        this.color = color;
        this.key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, AccountApi>>>(index);
        // SetKey applies to the component just opened, so it comes before that component's
        // attributes. A different key makes Blazor replace the component instead of updating it.
        builder.SetKey(key);
        builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore, AccountApi>, Task<NodeRenderFragment>>(x => Task.FromResult(panel(x.Item1, x.Item2, x.Item3))));
        builder.AddAttribute(index + 2, "IsStatic", true);
        builder.CloseComponent();
        return index + 3;
      }

      NodeRenderFragment panel(IComponentHook hook, IShareStore store, AccountApi api)
      {
        var i18n = ShareStore.GetI18n(store).Value;
        // Only right ids come from allRights; the checked state comes from currentRights.
        var allRights = Hooks_AppBasic.AppUserRightsHook(hook, null);
        bool canEdit = Stores.HasRights(store, SystemRight.Admin);
        return DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<LoadingState<FSharpList<AppUserRights>>, NodeRenderFragment>(state =>
        {
          // Both Loaded and Reloading carry a list, so boxes keep their ids during a reload. Any
          // other state gives an empty list, which leaves every box disabled.
          var known = state is LoadingState<FSharpList<AppUserRights>>.Loaded l ? l.Item
            : state is LoadingState<FSharpList<AppUserRights>>.Reloading r ? r.Item : FSharpList<AppUserRights>.Empty;
          return html.fragment(rightsPairs.Select(right => checkBox(api, i18n, known, right, canEdit)).ToArray());
        }), allRights));
      }

      NodeRenderFragment checkBox(AccountApi api, Fun.Blazor.I18n.I18n i18n, FSharpList<AppUserRights> known, SystemRight right, bool canEdit)
      {
        string name = RightsUtil.storedName(right);
        // Names match the right's stored name case-insensitively, both for the checked state and
        // for the id lookup.
        bool granted = currentRights.Any(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        var target = known.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        string label = i18n.tran("Settings.Rights." + (prefix == null ? "" : prefix.Value) + name, Array.Empty<object>());
        return (comp, builder, index) =>
        {
          builder.OpenComponent<MudCheckBox<bool>>(index);
          // Value is fixed from currentRights when the fragment is built, so it changes only when
          // the caller passes new rights.
          builder.AddAttribute(index + 1, "Value", granted);
          builder.AddAttribute(index + 2, "Label", label);
          builder.AddAttribute(index + 3, "Color", Operators.DefaultArg(color, Color.Primary));
          // A right with no loaded entry stays disabled, which keeps target non-null inside the
          // handler below.
          builder.AddAttribute(index + 4, "Disabled", !canEdit || target == null);
          builder.AddAttribute(index + 5, "ValueChanged", EventCallback.Factory.Create<bool>(comp, async (bool check) =>
          {
            var ids = FSharpList<int>.Cons(target.AppRightId, FSharpList<int>.Empty);
            // Checking puts the single id in the payload's first list; unchecking puts it in the
            // second.
            var payload = check ? new RoleRightsChangePayload(ids, FSharpList<int>.Empty) : new RoleRightsChangePayload(FSharpList<int>.Empty, ids);
            var result = await api.UpdateRoleRights(roleId, payload);
            // onChanged runs only on an Ok result; on an error nothing is reloaded.
            if (result.IsOk) await onChanged.Invoke(null);
          }));
          builder.CloseComponent();
          return index + 6;
        };
      }
    }
  }
}
