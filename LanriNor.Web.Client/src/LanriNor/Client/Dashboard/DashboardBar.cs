/*
 * Renders a dashboard page's top bar from small render helpers. Each helper writes one component
 * starting at a given sequence index and returns the next free index, so `sequence` can chain
 * them. `dashboardBar` takes the hook and watches four adaptive inputs: the share store's i18n,
 * the update right on the opened dashboard, the form's editing flag and the selected widget. It
 * builds the bar again through `bar` whenever any of them changes. Outside edit mode the bar
 * offers refresh and edit; in edit mode every button acts on the form. Save writes the form to the
 * server and, on success, leaves edit mode. Every change to a changeable value goes through `set`.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Client.Widget;
using LanriNor.Share.Dashboard;
using LanriNor.Share.Permission;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.Dashboard;

/// <summary>
/// The dashboard's bar (missing from the first commit, where only the slots of
/// g.n.Client.Dashboard.DashboardBar and the 50px the layouts leave above the widgets name it):
/// the dashboard's name, refresh, and for a user who may change the dashboard the edit switch. In
/// edit mode: the name and description, the page mode switch, add a widget (the widget picker),
/// configure or remove the selected widget (the widget editor), save (the dashboard with its
/// widgets, to the server's dashboard) and cancel.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class DashboardBar
{
    /// <summary>
    /// Uses sequence numbers index to index+4 and returns index+5, so the next fragment starts
    /// after its last attribute. OnClick is bound to `comp`, so that component renders again after
    /// the click.
    /// </summary>
    static NodeRenderFragment iconButton(string icon, string title, bool disabled, Action onClick) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudIconButton>(index);
        builder.AddAttribute(index + 1, "Icon", icon);
        builder.AddAttribute(index + 2, "title", title);
        builder.AddAttribute(index + 3, "Disabled", disabled);
        builder.AddAttribute(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
        builder.CloseComponent();
        return index + 5;
    };

    /// <summary>
    /// Uses index to index+5 and returns index+6; the caption goes in as ChildContent.
    /// </summary>
    static NodeRenderFragment button(string text, Color color, Action onClick) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudButton>(index);
        builder.AddAttribute(index + 1, "Variant", Variant.Filled);
        builder.AddAttribute(index + 2, "Color", color);
        builder.AddAttribute(index + 3, "Size", Size.Small);
        builder.AddAttribute(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
        builder.AddAttribute(index + 5, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, text)));
        builder.CloseComponent();
        return index + 6;
    };

    /// <summary>
    /// The tuple is a two-way binding from the form: Item1 is the current value and Item2 the
    /// setter, which runs on every ValueChanged.
    /// </summary>
    static NodeRenderFragment textField(string label, Tuple<string, FSharpFunc<string, Unit>> field) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudTextField<string>>(index);
        builder.AddAttribute(index + 1, "Label", label);
        builder.AddAttribute(index + 2, "Value", field.Item1);
        builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<string>(comp, v => field.Item2.Invoke(v)));
        builder.AddAttribute(index + 4, "Margin", Margin.Dense);
        builder.AddAttribute(index + 5, "style", "max-width: 220px; ");
        builder.CloseComponent();
        return index + 6;
    };

    /// <summary>An adaptive view keyed by its name, so the name view and the edit fields (both first in the bar) are not taken for each other.</summary>
    static DslAdaptive.AdaptiviewBuilder keyed(string key) => new DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.Some(key), null, null);

    /// <summary>
    /// Threads the index through the fragments from left to right, each one starting where the last
    /// stopped. Example: three iconButtons from index 3 end at 18. With no fragments it writes
    /// nothing and returns the index unchanged, which makes `sequence()` an empty placeholder.
    /// </summary>
    internal static NodeRenderFragment sequence(params NodeRenderFragment[] nodes) => (comp, builder, index) =>
        nodes.Aggregate(index, (next, node) => node.Invoke(comp, builder, next));

    /// <summary>
    /// FSharp.Data.Adaptive only accepts changes to a changeable value inside a transaction, and
    /// the transaction also marks the views that depend on it as out of date.
    /// </summary>
    internal static void set<T>(ChangeableValue<T> cval, T value) =>
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { cval.Value = value; return null; }));

    /// <summary>Every widget of the form is built again (its refresh counter goes up).</summary>
    static void refresh(IShareStore store, DashboardPageForm form)
    {
        // The store's map from widget id to counter; the new map replaces it as a whole.
        var keys = Stores.WidgetRefreshKeysValue(store);
        // Each item of the form gets its count plus one, starting from 0 when it has none.
        // Example: {1→2} with items 1 and 5 becomes {1→3, 5→1}. Ids no longer in the form keep
        // their counts.
        var map = form.Form.GetValue().DashboardItems.Aggregate(keys.Value, (m, item) =>
            MapModule.Add(item.Id, (MapModule.TryFind(item.Id, m)?.Value ?? 0) + 1, m));
        set(keys, map);
    }

    /// <summary>The dashboard as the form holds it, saved at the server; then the categories are read again.</summary>
    internal static async Task<bool> save(IComponentHook hook, DashboardPageForm form)
    {
        // Reads the form once, so edits made while the request runs are not sent.
        var d = form.Form.GetValue();
        // The category comes from the one the page was opened with, not from the form.
        var input = new DashboardCuo(d.Name, d.Description, d.Configuration, d.Order, d.DashboardItems) { CategoryId = form.OriginalCategory.Id };
        var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
        // PUT to the dashboard's id; only success or failure of the reply is used.
        var result = await http.Put<DashboardCuo, int>("/api/v1/Dashboards/" + d.Id, input, null, null);
        // GetService can return null, so both messages use `?.`.
        var snackbar = hook.ServiceProvider.GetService<ISnackbar>();
        var i18n = ShareStore.GetI18n(Share.Hooks.GetShareStore(hook)).Value;
        // On failure edit mode stays on with the form untouched, so the user can try again.
        if (result.IsError)
        {
            snackbar?.Add(i18n.tran("Common.SaveFailed", Array.Empty<object>()), Severity.Error);
            return false;
        }
        snackbar?.Add(i18n.tran("Common.SaveSuccess", Array.Empty<object>()), Severity.Success);
        set(form.IsEditing, false);
        // Reloads the categories so the tree shows the saved name.
        DashboardCategoryTree.useCategories(hook, true);
        return true;
    }

    /// <summary>
    /// Shared by the widget picker and the widget editor: a wide dialog that closes on Escape.
    /// </summary>
    static void openDialog(IComponentHook hook, FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment> render) =>
        Dialogs.ShowDialog(hook, new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, CloseOnEscapeKey = true }, render);

    /// <summary>The bar of the dashboard the form holds.</summary>
    public static NodeRenderFragment dashboardBar(DashboardPageForm form) =>
        html.inject(FuncConvert.FromFunc<IComponentHook, NodeRenderFragment>(hook =>
        {
            var store = Share.Hooks.GetShareStore(hook);
            // An adaptive flag for the Update right on the dashboard the page was opened with.
            var canWrite = Components.Stores.HasPermission(store, PermissionTarget.NewDashboard(form.OriginalDashboard.Id), Right.Update);
            // Binds i18n, then the right, then the editing flag, then maps the selected widget; a
            // change in any one of them calls `bar` again and yields a new fragment.
            var full = AValModule.bind(FuncConvert.FromFunc<I18n, IAdaptiveValue<NodeRenderFragment>>(i18n =>
                AValModule.bind(FuncConvert.FromFunc<bool, IAdaptiveValue<NodeRenderFragment>>(mayWrite =>
                AValModule.bind(FuncConvert.FromFunc<bool, IAdaptiveValue<NodeRenderFragment>>(isEditing =>
                AValModule.map(FuncConvert.FromFunc<FSharpOption<int>, NodeRenderFragment>(selected => bar(hook, store, form, i18n, mayWrite, isEditing, selected)),
                    form.SelectedDashboardItem)), form.IsEditing)), canWrite)), ShareStore.GetI18n(store));
            // Turns the adaptive fragment into a view that renders again each time it changes.
            return DslAdaptive.adapt.Run(full);
        }));

    static NodeRenderFragment bar(IComponentHook hook, IShareStore store, DashboardPageForm form, I18n i18n, bool mayWrite, bool isEditing, FSharpOption<int> selected)
    {
        string t(string key) => i18n.tran(key, Array.Empty<object>());
        NodeRenderFragment content;
        if (!isEditing)
        {
            // Follows the form's Name field live and shows it as an h6, using three sequence
            // numbers.
            var name = keyed("name").Run(AValModule.map(FuncConvert.FromFunc<string, NodeRenderFragment>(n => (comp, builder, index) =>
            {
                builder.OpenComponent<MudText>(index);
                builder.AddAttribute(index + 1, "Typo", Typo.h6);
                builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, n)));
                builder.CloseComponent();
                return index + 3;
            }), form.Form.UseFieldValue(x => x.Name)));
            // The spacer pushes the buttons to the right edge. Without the right, an empty
            // sequence stands where the edit button would be.
            content = sequence(name, (comp, builder, index) => { builder.OpenComponent<MudSpacer>(index); builder.CloseComponent(); return index + 1; },
                iconButton(Icons.Material.Filled.Refresh, t("Common.BtnRefresh"), false, () => refresh(store, form)),
                mayWrite ? iconButton(Icons.Material.Filled.Edit, "edit", false, () => set(form.IsEditing, true)) : sequence());
        }
        else
        {
            // Binds the Name field and then the Description field, so both text fields are built
            // again when either one changes.
            var fields = keyed("fields").Run(AValModule.bind(FuncConvert.FromFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>(n =>
                AValModule.map(FuncConvert.FromFunc<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(d => sequence(textField(t("Common.Name"), n), textField(t("Common.Remark"), d))),
                    form.Form.UseField(x => x.Description))), form.Form.UseField(x => x.Name)));
            // Bound to the form's page mode through the same value/setter pair as the text fields.
            var pageMode = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(p => (comp, builder, index) =>
            {
                builder.OpenComponent<MudSwitch<bool>>(index);
                builder.AddAttribute(index + 1, "Value", p.Item1);
                builder.AddAttribute(index + 2, "ValueChanged", EventCallback.Factory.Create<bool>(comp, v => p.Item2.Invoke(v)));
                builder.AddAttribute(index + 3, "Label", "PageMode");
                builder.AddAttribute(index + 4, "Color", Color.Primary);
                builder.CloseComponent();
                return index + 5;
            }), form.UsePageMode()));
            // `selected` holds a widget id. `item` is null when nothing is selected or when the id
            // is not among the form's items, and that null disables configure and delete. The item
            // is looked up from the form as it stands when the bar is built.
            var item = selected == null ? null : form.Form.GetValue().DashboardItems.FirstOrDefault(x => x.Id == selected.Value);
            content = sequence(fields, pageMode,
                iconButton(Icons.Material.Filled.Add, t("Common.BtnAdd"), false, () => openDialog(hook, FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(props =>
                    WidgetDialogs.selector(props.Close, FuncConvert.FromFunc<WidgetSelection<string, string, WidgetDef>, Unit>(s =>
                    {
                        // Adds the picked widget with the title and configuration chosen in the
                        // picker.
                        form.AddWidget(s.Widget.Id, s.Title, FSharpOption<string>.Some(s.Config));
                        return null;
                    }))))),
                iconButton(Icons.Material.Filled.Settings, "configure", item == null, () => openDialog(hook, FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(props =>
                    WidgetDialogs.configure(item, props.Close, FuncConvert.FromFunc<ConfigValuePair<string, string>, Unit>(p =>
                    {
                        // Uses the item captured when the bar was built; the button is disabled
                        // when it is null.
                        form.UpdateWidgetConfig(item.Id, p.Title, p.Config);
                        return null;
                    }))))),
                iconButton(Icons.Material.Filled.Delete, t("Common.BtnDelete"), item == null, () => form.DeleteWidget(item.Id)),
                (comp, builder, index) => { builder.OpenComponent<MudSpacer>(index); builder.CloseComponent(); return index + 1; },
                button(t("Common.BtnSave"), Color.Primary, () => _ = save(hook, form)),
                button(t("Common.BtnCancel"), Color.Default, () => form.Cancel()));
        }
        // The wrapper is 50px high, absolutely positioned at the top and at z-index 200 so it sits
        // above the widgets. The content starts at index+3, after the div and its two attributes,
        // and the index it returns becomes the bar's own.
        return (comp, builder, index) =>
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "class", "dashboard-bar");
            builder.AddAttribute(index + 2, "style", "position: absolute; top: 0px; left: 0px; right: 0px; height: 50px; z-index: 200; display: flex; align-items: center; gap: 6px; padding: 0px 10px; background-color: var(--mud-palette-surface); ");
            int next = content.Invoke(comp, builder, index + 3);
            builder.CloseElement();
            return next;
        };
    }
}
