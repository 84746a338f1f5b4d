/*
 * Edits the tree of dashboard categories and dashboards: a left column with a new-category button
 * and the tree, and a right column with the form for the selected item. The selection is a single
 * changeable value made by each `editor` call; tree clicks, the add buttons and successful writes
 * are what change it. `itemForm` builds the form from the selected item: a name field, save (POST
 * for a new item, PUT for an existing one), and for an existing item delete plus add-dashboard or
 * open. Every write goes through `afterWrite`, which on success clears the selection and reloads
 * the categories.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Dashboard;
using I18n = Fun.Blazor.I18n.I18n;
using ShareDashboard = LanriNor.Share.Dashboard.Dashboard;

namespace LanriNor.Client.Dashboard;

/// <summary>
/// The dashboard tree's editor (missing from the first commit, where only the slots of
/// g.n.Client.Dashboard.DashboardTreeEditor name it, over the share store, the hook and the
/// navigation, and the tree's AndOrEditItem: a category or a category's dashboard, None for a new
/// one): the tree selects the item, whose name is edited and saved (a new category from
/// DashboardCategoryCuo, a new dashboard from DashboardCuo in its category), deleted, or (a
/// dashboard) opened; a category adds a new dashboard. After each write the categories load again.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class DashboardTreeEditor
{
    /// <summary>
    /// Uses index to index+6 and returns index+7; the icon goes in as StartIcon.
    /// </summary>
    static NodeRenderFragment button(string text, string icon, Color color, Action onClick) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudButton>(index);
        builder.AddAttribute(index + 1, "Variant", Variant.Filled);
        builder.AddAttribute(index + 2, "Color", color);
        builder.AddAttribute(index + 3, "Size", Size.Small);
        builder.AddAttribute(index + 4, "StartIcon", icon);
        builder.AddAttribute(index + 5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
        builder.AddAttribute(index + 6, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, text)));
        builder.CloseComponent();
        return index + 7;
    };

    /// <summary>The category (its order kept, or the next one for a new category) under the given name.</summary>
    static DashboardCategoryCuo categoryInput(FSharpOption<DashboardCategory> category, string name, int count) => category == null
        ? new DashboardCategoryCuo(name, "", "", null, count)
        : new DashboardCategoryCuo(name, category.Value.Description, category.Value.Color, category.Value.DefaultDashboardId, category.Value.Order);

    /// <summary>The dashboard (with its widgets, or a new empty one after the category's last) under the given name.</summary>
    static DashboardCuo dashboardInput(DashboardCategory category, FSharpOption<ShareDashboard> dashboard, string name) => dashboard == null
        ? new DashboardCuo(name, "", "", category.Dashboards.Length, FSharpList<DashboardItem>.Empty) { CategoryId = category.Id }
        : new DashboardCuo(name, dashboard.Value.Description, dashboard.Value.Configuration, dashboard.Value.Order, dashboard.Value.DashboardItems) { CategoryId = category.Id };

    /// <summary>The write's answer: on success the selection goes and the categories load again.</summary>
    static async Task<Unit> afterWrite<T>(IComponentHook hook, ChangeableValue<FSharpOption<AndOrEditItem>> selected, Task<FSharpResult<T, AppHttpClientExtensions.HttpError>> write)
    {
        // On an error result nothing changes here: the selection and the typed name stay.
        var result = await write;
        if (result.IsOk)
        {
            // Clearing the selection empties the right column.
            DashboardBar.set(selected, null);
            DashboardCategoryTree.useCategories(hook, true);
        }
        return null;
    }

    /// <summary>The form of the selected item: its name, save, and delete / new dashboard / open.</summary>
    static NodeRenderFragment itemForm(IComponentHook hook, NavigationManager nav, I18n i18n, FSharpList<DashboardCategory> categories, ChangeableValue<FSharpOption<AndOrEditItem>> selected, AndOrEditItem item)
    {
        string t(string key) => i18n.tran(key, Array.Empty<object>());
        var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
        // The item is one of two cases; exactly one of these casts is non-null.
        var categoryItem = item as AndOrEditItem.Category;
        var dashboardItem = item as AndOrEditItem.Dashboard;
        // A category item carries its own option, None for a new category. A dashboard item's
        // category is looked up by id among the loaded categories, and `First` throws if it is not
        // among them.
        var category = categoryItem != null ? categoryItem.Item : FSharpOption<DashboardCategory>.Some(categories.First(c => c.Id == dashboardItem.categoryId));
        var dashboard = dashboardItem?.Item2;
        // An item is new when its case carries None: no category, or no dashboard.
        var isNew = categoryItem != null ? category == null : dashboard == null;
        // Holds the name being typed, starting empty for a new item.
        var name = new ChangeableValue<string>(isNew ? "" : categoryItem != null ? category.Value.Name : dashboard.Value.Name);
        // Picks one of four requests from the case and from isNew. `name.Value` is read at click
        // time, so the latest typed text is sent.
        Action save = () => _ = categoryItem != null
            ? afterWrite(hook, selected, isNew
                ? http.Post<DashboardCategoryCuo, int>("/api/v1/DashboardCategories", categoryInput(null, name.Value, categories.Length), null, null)
                : http.Put<DashboardCategoryCuo, int>("/api/v1/DashboardCategories/" + category.Value.Id, categoryInput(category, name.Value, 0), null, null))
            : afterWrite(hook, selected, isNew
                ? http.Post<DashboardCuo, int>("/api/v1/Dashboards", dashboardInput(category.Value, null, name.Value), null, null)
                : http.Put<DashboardCuo, int>("/api/v1/Dashboards/" + dashboard.Value.Id, dashboardInput(category.Value, dashboard, name.Value), null, null));
        // Null for new items, which get no delete button.
        var deleteUrl = isNew ? null : categoryItem != null ? "/api/v1/DashboardCategories/" + category.Value.Id : "/api/v1/Dashboards/" + dashboard.Value.Id;
        // New items get no actions. On a category, add selects a new dashboard (None) inside that
        // category; on a dashboard, open navigates to dashboard/{id}.
        var actions = isNew ? DashboardBar.sequence() : DashboardBar.sequence(
            DeleteBtn.Create(FuncConvert.FromFunc<Unit, Task<Unit>>(_ => afterWrite(hook, selected, http.Delete(deleteUrl, null, null))), null, FSharpOption<Size>.Some(Size.Small),
                null, null, FSharpOption<Color>.Some(Color.Error), null, FSharpOption<Variant>.Some(Variant.Filled), null, null, FSharpOption<string>.Some(t("Common.BtnDelete"))),
            categoryItem != null
                ? button(t("Common.BtnAdd"), Icons.Material.Filled.Add, Color.Default, () => DashboardBar.set(selected, FSharpOption<AndOrEditItem>.Some(AndOrEditItem.NewDashboard(category.Value.Id, null))))
                : button("Open", Icons.Material.Filled.OpenInNew, Color.Default, () => nav.NavigateTo("dashboard/" + dashboard.Value.Id, false, false)));
        // Keyed anew: the adaptive view takes its value once, and each selection has its own form.
        return new DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.Some(new object()), null, null).Run(AValModule.map(FuncConvert.FromFunc<string, NodeRenderFragment>(n => (comp, builder, index) =>
        {
            // Immediate with ValueChanged writes each keystroke into `name`, so save always sees
            // the current text.
            builder.OpenComponent<MudTextField<string>>(index);
            builder.AddAttribute(index + 1, "Label", t("Common.Name"));
            builder.AddAttribute(index + 2, "Value", n);
            builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<string>(comp, v => DashboardBar.set(name, v)));
            builder.AddAttribute(index + 4, "Immediate", true);
            builder.CloseComponent();
            // The buttons follow in a flex row whose content starts at index+7.
            builder.OpenElement(index + 5, "div");
            builder.AddAttribute(index + 6, "style", "display: flex; gap: 8px; margin-top: 12px; ");
            int next = DashboardBar.sequence(button(t("Common.BtnSave"), Icons.Material.Filled.Save, Color.Primary, save), actions).Invoke(comp, builder, index + 7);
            builder.CloseElement();
            return next;
        }), name));
    }

    /// <summary>The editor: the new category button and the tree, beside the selected item's form.</summary>
    internal static NodeRenderFragment editor(IComponentHook hook, IShareStore store, NavigationManager nav)
    {
        // Each editor call gets its own selection, starting with nothing selected.
        var selected = new ChangeableValue<FSharpOption<AndOrEditItem>>(null);
        // The tree only receives a dashboard selection; a category selection or no selection
        // passes None.
        var selectedDashboard = AValModule.map(FuncConvert.FromFunc<FSharpOption<AndOrEditItem>, FSharpOption<ShareDashboard>>(x =>
            x != null && x.Value is AndOrEditItem.Dashboard d ? d.Item2 : null), selected);
        var onSelect = FuncConvert.FromFunc<AndOrEditItem, Unit>(x => { DashboardBar.set(selected, FSharpOption<AndOrEditItem>.Some(x)); return null; });
        var tree = DashboardCategoryTree.dashboardCategoryTree(selectedDashboard, FSharpOption<FSharpFunc<AndOrEditItem, Unit>>.Some(onSelect));
        // Builds the right column again when i18n, the categories' loading state or the selection
        // changes.
        var form = DslAdaptive.adapt.Run(AValModule.bind(FuncConvert.FromFunc<I18n, IAdaptiveValue<NodeRenderFragment>>(i18n =>
            AValModule.bind(FuncConvert.FromFunc<LoadingState<FSharpList<DashboardCategory>>, IAdaptiveValue<NodeRenderFragment>>(state =>
                AValModule.map(FuncConvert.FromFunc<FSharpOption<AndOrEditItem>, NodeRenderFragment>(item =>
                {
                    // While the categories are not loaded, or nothing is selected, the right
                    // column is empty.
                    var categories = state is LoadingState<FSharpList<DashboardCategory>>.Loaded l ? l.Item : null;
                    if (item == null || categories == null) return DashboardBar.sequence();
                    return itemForm(hook, nav, i18n, categories, selected, item.Value);
                }), selected)), Stores.CategoriesStateValue(store))), ShareStore.GetI18n((IStoreManager)store)));
        // Splits the page 4/8 in a MudGrid; the nested fragments number their own sequence from 0,
        // and the outer fragment returns index+2.
        return (comp, builder, index) =>
        {
            builder.OpenComponent<MudGrid>(index);
            builder.AddAttribute(index + 1, "ChildContent", (RenderFragment)(tb =>
            {
                tb.OpenComponent<MudItem>(0);
                tb.AddAttribute(1, "xs", 4);
                // The button caption is read from i18n once, when the left column renders.
                tb.AddAttribute(2, "ChildContent", (RenderFragment)(tb2 => DashboardBar.sequence(
                    button(ShareStore.GetI18n((IStoreManager)store).Value.tran("Common.BtnAdd", Array.Empty<object>()), Icons.Material.Filled.CreateNewFolder, Color.Primary,
                        () => DashboardBar.set(selected, FSharpOption<AndOrEditItem>.Some(AndOrEditItem.NewCategory(null)))),
                    tree).Invoke(comp, tb2, 0)));
                tb.CloseComponent();
                tb.OpenComponent<MudItem>(3);
                tb.AddAttribute(4, "xs", 8);
                tb.AddAttribute(5, "ChildContent", (RenderFragment)(tb2 => form.Invoke(comp, tb2, 0)));
                tb.CloseComponent();
            }));
            builder.CloseComponent();
            return index + 2;
        };
    }
}
