using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using PermissionEntry = LanriNor.Share.Permission.Permission;

namespace LanriNor.Client.Permission
{
  // The bodies DashboardPermission lost (written from the closures beside them): the list/detail
  // layout (the dashboard tree on the left, the chosen item's name as title, its rights on the
  // right) and the detail, the category's or dashboard's rights selector over the permission list
  // of the share store (as the login fills it and the rights chooser reloads it).
  public static partial class DashboardPermission
  {
    internal sealed partial class PermissionViewState
    {
      public ListDetailBuilder<PermissionType> bqu;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<ListDetail<PermissionType>>(index);
        AttrRenderFragment attrs = new AttrRenderFragment(new SelectionAttributes(selectedD, new ClearSelectionAction(selectedDashboard)).Invoke);
        attrs = new AttrRenderFragment(new ListWidthAttributes(attrs, FSharpOption<int>.Some(300)).Invoke);
        attrs = new AttrRenderFragment(new ListAttributes(listView, attrs).Invoke);
        attrs = new AttrRenderFragment(new DetailAttributes(detailView, attrs).Invoke);
        int next = attrs.Invoke(comp, builder, index + 1);
        next = bqu.TitleStr((c, b, i) => i, PermissionItemName.Instance).Invoke(comp, builder, next);
        builder.CloseComponent();
        return next;
      }
    }

    internal sealed partial class DashboardDetailViewFactory
    {
      public override NodeRenderFragment Invoke(PermissionType item)
      {
        var permissions = ((IStoreManager)store).CreateCVal("Permissions", FSharpList<PermissionEntry>.Empty);
        FSharpFunc<FSharpList<PermissionEntry>, IAdaptiveValue<NodeRenderFragment>> rights = item is PermissionType.Dashboard dashboard
          ? new DashboardRightsSelector(role, i18n, dashboard.item)
          : new CategoryRightsSelector(role, i18n, ((PermissionType.Category)item).item);
        return DslAdaptive.adapt.Run(AValModule.bind(rights, permissions));
      }
    }
  }
}
