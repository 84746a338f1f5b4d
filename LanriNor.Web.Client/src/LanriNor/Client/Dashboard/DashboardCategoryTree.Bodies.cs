using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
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
using ShareDashboard = LanriNor.Share.Dashboard.Dashboard;
using ShareCategory = LanriNor.Share.Dashboard.DashboardCategory;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Dashboard
{
  // The dashboard category tree's lost bodies (written from the closures beside them in
  // DashboardCategoryTree.cs) and the loader of the categories it shows, which the first commit
  // names only by its store key "DashboardCategories": the server's dashboards with their
  // categories and items, grouped by category.
  public static partial class DashboardCategoryTree
  {
    static string text(JsonElement e, string name) =>
      e.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

    static ShareDashboard toDashboard(JsonElement d)
    {
      var items = d.TryGetProperty("Items", out var its) && its.ValueKind == JsonValueKind.Array
        ? its.EnumerateArray().Select(i => new LanriNor.Share.Dashboard.DashboardItem(i.GetProperty("Id").GetInt32(), text(i, "Name"), text(i, "Configuration"),
            i.GetProperty("WidgetGuid").GetGuid(), text(i, "WidgetConfiguration")))
        : Enumerable.Empty<LanriNor.Share.Dashboard.DashboardItem>();
      return new ShareDashboard(d.GetProperty("Id").GetInt32(), text(d, "Name"), text(d, "Description"), text(d, "Configuration"),
        d.GetProperty("Order").GetInt32(), ListModule.OfSeq(items));
    }

    /// <summary>The categories with their dashboards (and the dashboards' items), as the server keeps them.</summary>
    internal static async Task<LoadingState<FSharpList<ShareCategory>>> loadCategories(AppHttpClient http)
    {
      var result = await http.Get<JsonElement>("/api/v1/DashboardCategories?$expand=Dashboards($expand=Items)", FSharpOption<bool>.Some(true), null);
      if (result.IsError) return LoadingState<FSharpList<ShareCategory>>.NotStartYet;
      var list = result.ResultValue.GetProperty("value").EnumerateArray().Select(c =>
      {
        var defaultId = c.TryGetProperty("DefaultDashboardId", out var di) && di.ValueKind == JsonValueKind.Number ? FSharpOption<int>.Some(di.GetInt32()) : null;
        return new ShareCategory(c.GetProperty("Id").GetInt32(), text(c, "Name"), text(c, "Description"), text(c, "Color"), defaultId, c.GetProperty("Order").GetInt32(),
          ListModule.OfSeq(c.GetProperty("Dashboards").EnumerateArray().Select(toDashboard).OrderBy(x => x.Order)));
      });
      return LoadingState<FSharpList<ShareCategory>>.NewLoaded(ListModule.OfSeq(list.OrderBy(x => x.Order)));
    }

    /// <summary>Loads the categories into the share store once (or again on reload).</summary>
    internal static ChangeableValue<LoadingState<FSharpList<ShareCategory>>> useCategories(IComponentHook hook, bool reload) =>
      Share.Hooks.UseLocalData(hook, "DashboardCategories", reload, FuncConvert.FromFunc<AppHttpClient, Task<LoadingState<FSharpList<ShareCategory>>>>(loadCategories));

    internal sealed partial class ItemRenderPair
    {
      /// <summary>A dashboard of the tree that the caller selects.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudNavLink>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ItemContentRenderer(node, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed partial class DashboardItemClosure
    {
      /// <summary>
      /// A dashboard the user may read: a link to its page, or (with a selection handler) an item
      /// the caller selects; nothing for a dashboard the user may not read.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isGranted)
      {
        if (!isGranted) return AValModule.constant(new NodeRenderFragment(IdentityRenderer.Invoke));
        if (onSelect == null)
        {
          var attrs = new AttrRenderFragment(new HrefAttribute("dashboard/" + dashboard.Id).Invoke);
          var content = new NodeRenderFragment(new TextContent(dashboard.Name).Invoke);
          return AValModule.constant<NodeRenderFragment>((comp, builder, index) =>
          {
            builder.OpenComponent<MudNavLink>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new DashboardContentRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
          });
        }
        return AValModule.bind(new DashboardItemFactory(category, dashboard, onSelect.Value), selectedItem);
      }
    }

    /// <summary>One category: a group titled by its name holding its dashboards in their order.</summary>
    static NodeRenderFragment categoryGroup(CategoryListContext ctx, ShareCategory category) => (comp, builder, index) =>
    {
      builder.OpenComponent<MudNavGroup>(index);
      var title = new AttrRenderFragment(new TitleAttribute(category.Name).Invoke);
      var clickable = new AttrRenderFragment(new ClickableCategoryRenderer(ctx.onSelect, category, title).Invoke);
      int next = new ExpandableCategoryRenderer(ctx.onSelect, ctx.nav, category, clickable).Invoke(comp, builder, index + 1);
      var dashboards = category.Dashboards.OrderBy(DashboardOrderSelector.Instance.Invoke)
        // Keyed by the dashboard: the adaptive view takes its value once, so a renamed dashboard (the categories loaded again) needs a view of its own.
        .Select(d => new DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.Some(d), null, null).Run(AValModule.bind(new DashboardItemClosure(ctx.selectedItem, ctx.onSelect, category, d),
          LanriNor.Client.Components.Stores.HasPermission(ctx.store, LanriNor.Share.Permission.PermissionTarget.NewDashboard(d.Id), LanriNor.Share.Permission.Right.Read))))
        .ToArray();
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new CategoryContentRenderer(html.fragment(dashboards), comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    };

    internal sealed partial class LoadingStateMapper
    {
      /// <summary>A loader while the categories load; a notice without categories; else the tree.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<ShareCategory>> state)
      {
        var categories = state is LoadingState<FSharpList<ShareCategory>>.Loaded l ? l.Item
          : state is LoadingState<FSharpList<ShareCategory>>.Reloading r ? r.Item : null;
        if (categories == null) return AValModule.constant(Loader.linearLoader);
        if (categories.IsEmpty)
          return AValModule.constant<NodeRenderFragment>((comp, builder, index) =>
          {
            builder.OpenComponent<MudAlert>(index);
            int next = SeverityRenderer.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new CategoryContentRenderer(EmptyCategoryNotice.Invoke, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
          });
        var ctx = new CategoryListContext(selectedItem, onSelect, store, nav, categories);
        var groups = categories.OrderBy(CategoryOrderSelector.Instance.Invoke).Select(c => categoryGroup(ctx, c)).ToArray();
        return AValModule.constant<NodeRenderFragment>((comp, builder, index) =>
        {
          builder.OpenComponent<MudNavMenu>(index);
          builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new CategoryContentRenderer(html.fragment(groups), comp).Invoke));
          builder.CloseComponent();
          return index + 2;
        });
      }
    }

    /// <summary>
    /// The categories page (the menu's dashboard categories link): the tree, whose dashboards link
    /// to their pages; the edit switch above it turns it into the tree's editor.
    /// </summary>
    internal static NodeRenderFragment categoriesPage =>
      html.inject(FuncConvert.FromFunc<Tuple<IComponentHook, NavigationManager>, NodeRenderFragment>(x =>
      {
        var hook = x.Item1;
        useCategories(hook, false);
        var editing = new ChangeableValue<bool>(false);
        var view = dashboardCategoryTree(AValModule.constant<FSharpOption<ShareDashboard>>(null), null);
        var editor = DashboardTreeEditor.editor(hook, Share.Hooks.GetShareStore(hook), x.Item2);
        return DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(isEditing => (comp, builder, index) =>
        {
          builder.OpenComponent<MudIconButton>(index);
          builder.AddAttribute(index + 1, "Icon", isEditing ? Icons.Material.Filled.Done : Icons.Material.Filled.Edit);
          builder.AddAttribute(index + 2, "title", "edit");
          builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp,
            () => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { editing.Value = !isEditing; return null; }))));
          builder.CloseComponent();
          return (isEditing ? editor : view).Invoke(comp, builder, index + 4);
        }), editing));
      }));
  }
}
