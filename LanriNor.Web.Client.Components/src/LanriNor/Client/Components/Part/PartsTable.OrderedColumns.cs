/*
 * Builds two columns of the parts data grid and the small renderers they are made of. The
 * Available column is a PropertyColumn over PartBrief.Available with per-site cell text. The
 * Ordered column is a DynamicColumn whose cells read a shared map of ordered counts. Each
 * attribute renderer calls the renderer it wraps first, writes its own attribute at the sequence
 * number that call returned, and hands back the next number. So the innermost attribute is written
 * first and numbers only grow. Cell templates capture the owning component and render their node
 * fragment at sequence 0 in each cell's own fragment, and the Ordered cells follow changes to the
 * map stored under "part-SitePartsOrdered".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.Table;
using LanriNor.Share.SitePart;
using LanriNor.Share.Tool;
using FSharpOperators = Microsoft.FSharp.Core.Operators;


namespace LanriNor.Client.Components.Part{

    public static partial class PartsTable
    {
        internal sealed partial class CellFragment {
            /// <summary>
            /// Sequence numbering restarts at 0 because this runs as a separate RenderFragment;
            /// when comp is None the fragment receives a null component.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                render.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Adapts a per-cell node renderer to MudBlazor's CellTemplate shape: for each CellContext
        /// it asks CellRender for the cell's fragment and wraps it with the captured component.
        /// </summary>
        internal sealed class CellFragmentFactory3 {
            public FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> CellRender;
            public FSharpOption<IComponent> comp;

            public CellFragmentFactory3(FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> cellRender
             , FSharpOption<IComponent> comp) {
                this.CellRender = cellRender;
                this.comp = comp;
            }

            /// <summary>
            /// Runs once per rendered cell, so CellRender is evaluated with each row's own context
            /// rather than once when the column is built.
            /// </summary>
            internal RenderFragment Invoke(CellContext<PartBrief> x) {
                var render = CellRender.Invoke(x);
                var component = FSharpOperators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new CellFragment(render, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        /// <summary>
        /// Builder for the Available column; sitePartCell is given a (part, site part) to text
        /// formatter and returns the per-cell renderer used as CellTemplate.
        /// </summary>
        internal sealed class SitePartColumnBuilder {
            public I18n i18n;
            public FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell;

            public SitePartColumnBuilder(I18n i18n
             , FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell) {
                this.i18n = i18n;
                this.sitePartCell = sitePartCell;
            }

            /// <summary>
            /// Writes the column at index and its attributes from index + 1 onward, with
            /// CellTemplate last, then returns the number after CellTemplate for the next sibling.
            /// The chain runs from StockSelector outward to OperatorsAttribute; with index 10 the
            /// component takes 10 and the chain starts at 11.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<PropertyColumn<PartBrief, int?>>(index);
                var index2 =  index + 1;
                Expression<Func<PartBrief, int?>> property = x => x.Available;
                var render2 = new AttrRenderFragment(new StockSelector(property).Invoke);
                var loc = i18n.tran("WT.Part.lblAvailable");
                var render1 = new AttrRenderFragment(new TitleAttribute(render2, loc).Invoke);
                var render0 = new AttrRenderFragment(new SortableAttribute(render1, false).Invoke);
                // The three comparison operators handed to OperatorsAttribute, in this order.
                IEnumerable<string> operators = new[] { "<=", "=", ">=" };
                var render = new AttrRenderFragment(new OperatorsAttribute(render0, operators).Invoke);
                // The formatter is the shared AvailableFormatter instance, so every Available cell
                // uses the same text rule.
                var arg00 = sitePartCell.Invoke(AvailableFormatter.Instance);
                var index0x = render.Invoke(comp, builder, index2);
                // CellTemplate must take the number the chain returned; adding it earlier would
                // reuse a number already written by the chain.
                builder.AddAttribute(index0x, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new CellFragmentFactory3(arg00, FSharpOption<IComponent>.Some(comp)).Invoke));
                var nextIndex = index0x + 1;
                builder.CloseComponent();
                return nextIndex;
            }
        }

        /// <summary>
        /// Innermost link of the Ordered column's chain: it wraps nothing, so it writes Field at
        /// the given index, Filterable right after, and returns index + 2.
        /// </summary>
        internal sealed class OrderedColumnAttributes {
            public bool? Filterable;

            public OrderedColumnAttributes(bool? filterable) {
                this.Filterable = filterable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Field", "Domain.Part.Ordered");
                var index2 = index + 1;
                builder.AddAttribute(index2, "Filterable", Filterable);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Adds Sortable after whatever the wrapped renderer wrote.
        /// </summary>
        internal sealed class SortableAttributeWrapper {
            public AttrRenderFragment render;
            public bool? Sortable;

            public SortableAttributeWrapper(AttrRenderFragment render, bool? sortable) {
                this.render = render;
                this.Sortable = sortable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                var index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Sortable", Sortable);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Adds Title after whatever the wrapped renderer wrote.
        /// </summary>
        internal sealed class OrderedTitleWrapper {
            public AttrRenderFragment render;
            public string Title;

            public OrderedTitleWrapper(AttrRenderFragment render, string title) {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                var index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Title", Title);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Text for one site part in an Ordered cell, keyed by (Id of ctx.Item, sp.SiteNr); the
        /// part argument is not read. E.g. with the map holding (12, 3) → 5, site 3 of part 12
        /// shows "5" and site 4 shows "-".
        /// </summary>
        internal sealed class OrderedValueFormatter : OptimizedClosures.FSharpFunc<PartBrief, SitePartBrief, string> {
            public CellContext<PartBrief> ctx;
            public FSharpMap<Tuple<int, int>, int> ordered;

            internal OrderedValueFormatter(CellContext<PartBrief> ctx, FSharpMap<Tuple<int, int>, int> ordered) {
                this.ctx = ctx;
                this.ordered = ordered;
            }

            public override string Invoke(PartBrief part, SitePartBrief sp) {
                // TryFind gives null for a missing key, because F# represents None as null.
                var found = MapModule.TryFind(new Tuple<int, int>(ctx.Item.Id, sp.SiteNr), ordered);
                if (found != null) {
                    // Invariant culture keeps the text the same whatever the browser culture is.
                    return found.Value.ToString(CultureInfo.InvariantCulture);
                }
                return "-";
            }
        }

        /// <summary>
        /// Bind step over the shared ordered map: every new map value builds a fresh cell fragment
        /// for the same context, wrapped as a constant adaptive value.
        /// </summary>
        internal sealed class OrderedAdaptiveSelector : FSharpFunc<FSharpMap<Tuple<int, int>, int>, IAdaptiveValue<NodeRenderFragment>> {
            public CellContext<PartBrief> ctx;

            internal OrderedAdaptiveSelector(CellContext<PartBrief> ctx) {
                this.ctx = ctx;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpMap<Tuple<int, int>, int> ordered) {
                return AValModule.constant(RenderPartCell(new OrderedValueFormatter(ctx, ordered), ctx));
            }
        }

        internal sealed class CellRootFragment {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public CellRootFragment(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// Same as the other cell roots: sequence 0, null component when comp is None.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                render.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class OrderedCellRenderer {
            public IComponentHook hook;
            public FSharpOption<IComponent> comp;

            public OrderedCellRenderer(IComponentHook hook, FSharpOption<IComponent> comp) {
                this.hook = hook;
                this.comp = comp;
            }

            /// <summary>
            /// Runs per cell. It fetches the store's changeable value under "part-SitePartsOrdered"
            /// with an empty map as the initial value. It binds that value through
            /// OrderedAdaptiveSelector, and adapt.Run turns the result into a node that follows map
            /// changes. With the empty map every site shows "-".
            /// </summary>
            internal RenderFragment Invoke(CellContext<PartBrief> ctx) {
                IAdaptiveValue<FSharpMap<Tuple<int, int>, int>> ordered = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal(
                    "part-SitePartsOrdered"
                    , MapModule.Empty<Tuple<int, int>, int>());
                var render = DslAdaptive.adapt.Run(AValModule.bind<FSharpMap<Tuple<int, int>, int>, NodeRenderFragment>(new OrderedAdaptiveSelector(ctx), ordered));
                var component = FSharpOperators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new CellRootFragment(render, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class OrderedColumnBuilder {
            public IComponentHook hook;
            public I18n i18n;

            public OrderedColumnBuilder(IComponentHook hook, I18n i18n) {
                this.hook = hook;
                this.i18n = i18n;
            }

            /// <summary>
            /// Sequence example with index 0: the column takes 0, Field 1, Filterable 2, Sortable
            /// 3, Title 4 and CellTemplate 5, and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<DynamicColumn<PartBrief>>(index);
                var index2 =  index + 1;
                // Filterable and Sortable are both false, so the column offers neither.
                var r2 = new AttrRenderFragment(new OrderedColumnAttributes(false).Invoke);
                var r1 = new AttrRenderFragment(new SortableAttributeWrapper(r2, false).Invoke);
                var loc = i18n.tran("WT.Part.lblOrdered");
                var r = new AttrRenderFragment(new OrderedTitleWrapper(r1, loc).Invoke);
                var index0x = r.Invoke(comp, builder, index2);
                builder.AddAttribute(index0x, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new OrderedCellRenderer(hook, FSharpOption<IComponent>.Some(comp)).Invoke));
                var nextIndex = index0x + 1;
                builder.CloseComponent();
                return nextIndex;
            }
        }

        /// <summary>
        /// Chain start for a double? property: writes Property at index and returns index + 1, with
        /// no inner renderer to call.
        /// </summary>
        internal sealed class PropertyExpressionWrapper {
            public Expression<Func<PartBrief, double?>> Expression;

            public PropertyExpressionWrapper(Expression<Func<PartBrief, double?>> expression) {
                this.Expression = expression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Property", Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds Title after the wrapped renderer and returns the next free number.
        /// </summary>
        internal sealed class TitleWrapper {
            public AttrRenderFragment render;
            public string Title;

            public TitleWrapper(AttrRenderFragment render, string title) {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                var index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Title", Title);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Adds Sortable after the wrapped renderer and returns the next free number.
        /// </summary>
        internal sealed class SortableWrapper {
            public AttrRenderFragment render;
            public bool? Sortable;

            public SortableWrapper(AttrRenderFragment render, bool? sortable) {
                this.render = render;
                this.Sortable = sortable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                var index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Sortable", Sortable);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Adds Filterable after the wrapped renderer and returns the next free number.
        /// </summary>
        internal sealed class FilterableWrapper {
            public AttrRenderFragment render;
            public bool? Filterable;

            public FilterableWrapper(AttrRenderFragment render, bool? filterable) {
                this.render = render;
                this.Filterable = filterable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                var index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Filterable", Filterable);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Price text for a site-part cell. It is the price in invariant culture, so the text does
        /// not follow the browser culture, or "-" when there is no price. The class holds no state,
        /// so the single Instance is shared.
        /// </summary>
        internal sealed class PriceFormatter : OptimizedClosures.FSharpFunc<PartBrief, SitePartBrief, string> {
            internal PriceFormatter() {
            }

            public override string Invoke(PartBrief part, SitePartBrief sp) {
                if (sp.Price.HasValue) {
                    return sp.Price.Value.ToString(CultureInfo.InvariantCulture);
                }
                return "-";
            }

            internal static readonly PriceFormatter Instance = new PriceFormatter();
        }

        internal sealed partial class FragmentRenderer {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public FragmentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp) {
                this.render = render;
                this.comp = comp;
            }
        }
    }
}
