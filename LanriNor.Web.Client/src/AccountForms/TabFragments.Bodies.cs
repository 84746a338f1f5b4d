using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Account;

namespace AccountForms
{
  // The permission manager's lost bodies (written from the closures beside them in
  // TabFragments.cs): the roles listed beside the chosen role's tabs (system rights, users, sites, dashboards),
  // the active tab's page below the tab headers.
  internal static partial class TabFragments
  {
    /// <summary>The permission manager (the page behind the menu's permission link).</summary>
    internal static NodeRenderFragment manager => ManagerComponentRenderer.Invoke;

    internal sealed partial class RoleTabRenderer
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTabs>(index);
        builder.AddAttribute(index + 1, "ActivePanelIndex", activeTab);
        builder.AddAttribute(index + 2, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(comp, new Action<int>(new TabSelectorAdapter(setActiveTab).Invoke)));
        builder.AddAttribute(index + 3, "ChildContent", new RenderFragment(new FragmentRenderer(html.fragment(new[]
        {
          CreateTabPanel(i18n, "Settings.Rights.SystemRights"),
          CreateTabPanel(i18n, "Settings.Users.Title"),
          CreateTabPanel(i18n, "Settings.Rights.Sites"),
          CreateTabPanel(i18n, "Settings.Rights.Dashboards"),
        }), FSharpOption<IComponent>.Some(comp)).Invoke));
        builder.CloseComponent();
        NodeRenderFragment page = activeTab switch
        {
          0 => LanriNor.Client.Permission.ModifyPermission.modifyPermission(SelectedRole),
          1 => LanriNor.Client.Permission.UserPermission.userPermission(SelectedRole),
          2 => LanriNor.Client.Permission.SitePermission.sitePermission(SelectedRole),
          // the dashboard tree of the tab shows the categories once they are loaded
          _ => html.inject(FuncConvert.FromFunc<IComponentHook, NodeRenderFragment>(hook =>
          {
            LanriNor.Client.Dashboard.DashboardCategoryTree.useCategories(hook, false);
            return LanriNor.Client.Permission.DashboardPermission.dashboardPermission(SelectedRole);
          })),
        };
        builder.OpenRegion(index + 4);
        page.Invoke(comp, builder, 0);
        builder.CloseRegion();
        return index + 5;
      }
    }

    internal sealed partial class RoleTabsState
    {
      /// <summary>The role list beside the chosen role's tabs.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<ListDetail<Role>>(index);
        int next = new RoleSelectionRenderer(Selection, new ClearRoleSelection(selectedRole)).Invoke(comp, builder, index + 1);
        var listAttrs = new AttrRenderFragment(new ListWidthRenderer(new AttrRenderFragment((c, b, i) => i), FSharpOption<int>.Some(300)).Invoke);
        var withList = new AttrRenderFragment(new ListRenderer(listAttrs, LanriNor.Client.Permission.RoleList.roleList(selectedRole)).Invoke);
        next = new DetailRenderer(tabs, withList).Invoke(comp, builder, next);
        builder.AddAttribute(next, "Title", (object)FuncConvert.FromFunc<Role, NodeRenderFragment>(role => (c, b, i) =>
        {
          b.AddContent(i, RoleNameSelector.Instance.Invoke(role));
          return i + 1;
        }));
        builder.CloseComponent();
        return next + 1;
      }
    }
  }
}
