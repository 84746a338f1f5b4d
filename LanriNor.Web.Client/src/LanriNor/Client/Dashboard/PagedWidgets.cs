/*
 * Renders a dashboard page as a MudBlazor grid of cards, one card per item in the page form's item
 * list. pagedWidgets gets the share store through a DI component and passes it to DashboardGrid.
 * DashboardGrid adaptively maps the form's items to WidgetItem fragments placed one after another.
 * Each WidgetItem looks up its widget definition and builds the view again when the page refresh
 * key or that item's entry in the data-updated counter table changes. Every fragment takes a
 * starting sequence number and returns the next free one, so sibling fragments chain without
 * overlapping numbers.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using MudBlazor;

using FSharp.Data.Adaptive;

using Fun.Blazor;

using LanriNor.Share.Dashboard;
using LanriNor.Client.Components;
using static LanriNor.Client.Components.Widgets;

namespace LanriNor.Client.Dashboard
{
    public static class PagedWidgets
    {
        private const string CardStyle =
            "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; " +
            "border-radius: 4px; border-style: solid; border-color: var(--mud-palette-background-grey); border-width: 1px; ";

        private const string CardContentStyle =
            "display: flex; align-items: center; justify-content: center; padding: 5px; ";

        /// <summary>
        /// Adds no attributes and returns the index it was given, so Component puts ChildContent
        /// directly after the opened component.
        /// </summary>
        private static readonly AttrRenderFragment NoAttrs =
            new AttrRenderFragment((comp, builder, index) => index);

        public static NodeRenderFragment pagedWidgets(DashboardPageForm dasboardForm)
        {
            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<IShareStore>>(index);
                // Keying by the form makes Blazor replace this component when a different form
                // object is passed, which builds the grid again from a new store call.
                builder.SetKey(dasboardForm);
                builder.AddAttribute(index + 1, "RenderFn",
                    FuncConvert.FromFunc<IShareStore, Task<NodeRenderFragment>>(
                        store => Task.FromResult(DashboardGrid(store, dasboardForm))));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                // The component and its two attributes use three sequence numbers.
                return index + 3;
            });
        }

        private static NodeRenderFragment DashboardGrid(IShareStore store, DashboardPageForm dasboardForm)
        {
            // The items follow the form, so a widget added, changed or removed while editing shows at once.
            var items = Adaptive(AValModule.map(FuncConvert.FromFunc<FSharpList<DashboardItem>, NodeRenderFragment>(dashboardItems => (comp, builder, index) =>
            {
                var next = index;
                foreach (var item in dashboardItems)
                {
                    // Each item starts at the number the previous item returned. A WidgetItem uses
                    // four numbers: MudItem, two attributes and ChildContent. With index 0, the
                    // first item takes 0 to 3 and the second starts at 4.
                    next = WidgetItem(store, item).Invoke(comp, builder, next);
                }
                return next;
            }), dasboardForm.Form.UseFieldValue(x => x.DashboardItems)));

            return Component<MudPaper>(NoAttrs, Component<MudGrid>(NoAttrs, items));
        }

        private static NodeRenderFragment WidgetItem(IShareStore store, DashboardItem item)
        {
            // ListModule.Find throws KeyNotFoundException when no definition's Id equals the
            // item's WidgetGuid.
            var widgetDef = ListModule.Find(
                FuncConvert.FromFunc<WidgetDef, bool>(x => x.Id == item.WidgetGuid),
                LanriNor.Client.Widget.Widgets.widgets);

            var itemAttrs = new AttrRenderFragment((comp, builder, index) =>
            {
                // A whole row per widget: the item holds its widget within the page's width.
                builder.AddAttribute(index, "Breakpoint", Breakpoint.MdAndUp);
                builder.AddAttribute(index + 1, "xs", 12);
                return index + 2;
            });

            var cardAttrs = new AttrRenderFragment((comp, builder, index) =>
            {
                builder.AddAttribute(index, "style", CardStyle);
                builder.AddAttribute(index + 1, "Elevation", 1);
                return index + 2;
            });

            var contentAttrs = new AttrRenderFragment((comp, builder, index) =>
            {
                builder.AddAttribute(index, "style", CardContentStyle);
                builder.AddAttribute(index + 1, "Elevation", 2);
                return index + 2;
            });

            var refreshKey = store.UseElementRefreshKeyByPage(item.Id);
            // The refresh key's value is never read below. A change to it only re-runs the inner
            // function, which subscribes to the counter table again.
            var widgetView = AValModule.bind(
                FuncConvert.FromFunc<int, IAdaptiveValue<NodeRenderFragment>>(key =>
                {
                    var table = store.UseWidgetDataUpdatedCounter();
                    // Picks out only this item's entry, giving None when the table has no entry
                    // for the item's Id.
                    var countWithKey = AValModule.map(
                        FuncConvert.FromFunc<FSharpMap<int, int>, FSharpOption<int>>(t => MapModule.TryFind(item.Id, t)),
                        table);
                    return AValModule.bind(
                        FuncConvert.FromFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>(
                            countOp => AValModule.constant(WidgetView(item, widgetDef, countOp))),
                        countWithKey);
                }),
                refreshKey);

            return Component<MudItem>(itemAttrs,
                Component<MudCard>(cardAttrs,
                    Component<MudCardContent>(contentAttrs, Adaptive(widgetView))));
        }

        private static NodeRenderFragment WidgetView(DashboardItem item, WidgetDef widgetDef, FSharpOption<int> refreshKey)
        {
            // Blazor replaces the keyed component when the id, the configuration or the counter
            // differs, so the widget view is built again instead of being updated in place.
            var key = Tuple.Create(item.Id, item.WidgetConfiguration, refreshKey);
            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<Unit>>(index);
                builder.SetKey(key);
                builder.AddAttribute(index + 1, "RenderFn",
                    FuncConvert.FromFunc<Unit, Task<NodeRenderFragment>>(
                        _ => Task.FromResult(widgetDef.View.Invoke(new WidgetViewProp(item.WidgetConfiguration)))));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            });
        }

        /// <summary>
        /// Renders the adaptive value's current fragment and updates it when the value changes.
        /// </summary>
        private static NodeRenderFragment Adaptive(IAdaptiveValue<NodeRenderFragment> fragment)
        {
            return DslAdaptive.adapt.Run(fragment);
        }

        private static NodeRenderFragment Component<TComponent>(AttrRenderFragment attrs, NodeRenderFragment child)
            where TComponent : IComponent
        {
            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<TComponent>(index);
                // Attributes start right after the component's own number, and ChildContent takes
                // the next one. With itemAttrs and index 5, the component takes 5, the attributes
                // 6 and 7, and ChildContent 8, so 9 is returned.
                var next = attrs.Invoke(comp, builder, index + 1);
                // The child is rendered with its own builder, so its numbering restarts at 0.
                builder.AddAttribute(next, "ChildContent", (RenderFragment)(tb => child.Invoke(comp, tb, 0)));
                builder.CloseComponent();
                return next + 1;
            });
        }
    }
}
