/*
 * Builds the MudBlazor PropertyColumn definitions for the parts table's place and stock columns by
 * chaining small attribute-writer objects, each wrapping the previous one as an
 * AttrRenderFragment. Each wrapper first runs its inner fragment, then adds one attribute at the
 * sequence number it got back, and returns that number plus one, so attributes come out in the
 * order the chain was built, with consecutive sequence numbers. A column's Invoke opens the
 * component at the given index and runs the chain from index + 1. It then adds a CellTemplate that
 * turns each row's SitePartBrief into text through a formatter given to the sitePartCell factory,
 * and closes the component.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using LanriNor.Share.Tool;
using LanriNor.Share.SitePart;

namespace LanriNor.Client.Components.Part
{
    /// <summary>
    /// 配件表格组件
    /// </summary>
    public static partial class PartsTable
    {
        internal sealed partial class PlaceColumn
        {
            /// <summary>
            /// Writes the place column: the Place expression, a localized title, sorting off and a
            /// single "contains" filter operator. The cell text comes from PlaceFormatter through
            /// sitePartCell. Returns the first sequence number after CellTemplate, so a caller can
            /// write the next column from there.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame takes index itself, so attribute numbering starts at index +
                // 1.
                builder.OpenComponent<PropertyColumn<PartBrief, string>>(index);
                Expression<Func<PartBrief, string>> property = x => x.Place;
                var attrs = new AttrRenderFragment(new ExpressionPropertyRenderer(property).Invoke);
                string title = Localizer.tran("WT.Part.lblPlace", Array.Empty<object>());
                attrs = new AttrRenderFragment(new TitleAttributeRenderer(attrs, title).Invoke);
                attrs = new AttrRenderFragment(new SortableAttributeRenderer(attrs, false).Invoke);
                IEnumerable<string> operators = new[] { "contains" };
                attrs = new AttrRenderFragment(new OperatorsAttributeRenderer(attrs, operators).Invoke);
                // The cell function is built from the formatter before any attribute is written;
                // the table component is wrapped in Some so that each cell can render against it.
                FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> cell = sitePartCell.Invoke(PlaceFormatter.Instance);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new CellFragmentFactory2(cell, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Innermost link of the stock chain: it calls no inner fragment and writes Property at
        /// exactly the index it receives.
        /// </summary>
        internal sealed class StockProperty
        {
            public Expression<Func<PartBrief, int?>> Property;

            public StockProperty(Expression<Func<PartBrief, int?>> property)
            {
                Property = property;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", Property);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped fragment before adding Title, so the attributes of earlier links keep
        /// the lower sequence numbers.
        /// </summary>
        internal sealed class StockTitle
        {
            public AttrRenderFragment render;
            public string Title;

            public StockTitle(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        internal sealed class StockSortable
        {
            public AttrRenderFragment render;
            public bool? Sortable;

            public StockSortable(AttrRenderFragment render, bool? sortable)
            {
                this.render = render;
                Sortable = sortable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The nullable is boxed, so a null Sortable is passed as a null attribute value
                // rather than false.
                builder.AddAttribute(next, "Sortable", (object)Sortable);
                return next + 1;
            }
        }

        internal sealed class StockOperators
        {
            public AttrRenderFragment render;
            public IEnumerable<string> Operators;

            public StockOperators(AttrRenderFragment render, IEnumerable<string> operators)
            {
                this.render = render;
                Operators = operators;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The enumerable is handed to the component as is, without being copied.
                builder.AddAttribute(next, "Operators", Operators);
                return next + 1;
            }
        }

        /// <summary>
        /// A two-argument F# function built on OptimizedClosures, so the cell factory can apply
        /// part and site part in one call. The part argument is ignored. With Stock = 12 it returns
        /// "12", and with no stock it returns "-".
        /// </summary>
        internal sealed class StockFormatter : OptimizedClosures.FSharpFunc<PartBrief, SitePartBrief, string>
        {
            internal StockFormatter()
            {
            }

            public override string Invoke(PartBrief part, SitePartBrief sp)
            {
                // Invariant culture keeps the number's text the same whatever the current culture
                // is.
                if (sp.Stock.HasValue)
                    return sp.Stock.Value.ToString(CultureInfo.InvariantCulture);
                return "-";
            }

            /// <summary>
            /// Stateless, so one shared instance serves every column build.
            /// </summary>
            internal static readonly StockFormatter Instance = new StockFormatter();
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate for one cell.
        /// </summary>
        internal sealed class CellRender
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public CellRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // If comp is None (null in .NET), the renderer receives a null component.
                // Numbering starts at 0 inside the cell's own fragment.
                render.Invoke(comp?.Value, tb, 0);
            }
        }

        /// <summary>
        /// Per-row cell template: CellRenderer turns the row's CellContext into a node, which is
        /// then wrapped as a RenderFragment.
        /// </summary>
        internal sealed class CellTemplate
        {
            public FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> CellRenderer;
            public FSharpOption<IComponent> comp;

            public CellTemplate(FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> cellRenderer, FSharpOption<IComponent> comp)
            {
                CellRenderer = cellRenderer;
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<PartBrief> context)
            {
                NodeRenderFragment node = CellRenderer.Invoke(context);
                // Unwraps the stored component and wraps it again as a fresh option for this cell.
                var owner = FSharpOption<IComponent>.Some(comp?.Value);
                return new RenderFragment(new CellRender(node, owner).Invoke);
            }
        }

        /// <summary>
        /// Holds the localizer and sitePartCell. That factory takes a part/site-part formatter and
        /// returns a function from a row's CellContext to the node that renders it.
        /// </summary>
        internal sealed class StockColumn
        {
            public I18n Localizer;
            public FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell;

            public StockColumn(I18n localizer, FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell)
            {
                Localizer = localizer;
                this.sitePartCell = sitePartCell;
            }

            /// <summary>
            /// Example with index 10: the component opens at 10. The chain runs from 11: Property
            /// 11, Title 12, Sortable 13, Operators 14. next is then 15, CellTemplate goes at 15,
            /// and the method returns 16.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<PartBrief, int?>>(index);
                Expression<Func<PartBrief, int?>> property = x => x.Stock;
                var attrs = new AttrRenderFragment(new StockProperty(property).Invoke);
                string title = Localizer.tran("WT.Part.lblStock", Array.Empty<object>());
                attrs = new AttrRenderFragment(new StockTitle(attrs, title).Invoke);
                // false turns sorting off for this column.
                attrs = new AttrRenderFragment(new StockSortable(attrs, false).Invoke);
                // Numeric comparison operators for filtering stock, where the place column allows
                // only "contains".
                IEnumerable<string> operators = new[] { "<=", "=", ">=" };
                attrs = new AttrRenderFragment(new StockOperators(attrs, operators).Invoke);
                FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> cell = sitePartCell.Invoke(StockFormatter.Instance);
                // Running the outermost link drives the whole chain down to StockProperty, which
                // writes first at index + 1.
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(new CellTemplate(cell, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Same shape as StockProperty: writes the int? Property expression at the given index and
        /// returns index + 1, calling no inner fragment.
        /// </summary>
        internal sealed class StockSelector
        {
            public Expression<Func<PartBrief, int?>> Property;

            public StockSelector(Expression<Func<PartBrief, int?>> property)
            {
                Property = property;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", Property);
                return index + 1;
            }
        }

        /// <summary>
        /// General Title link with the same behaviour as StockTitle: it runs the inner fragment,
        /// then writes Title at the number that fragment returns.
        /// </summary>
        internal sealed class TitleAttribute
        {
            public AttrRenderFragment render;
            public string Title;

            public TitleAttribute(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", Title);
                return next + 1;
            }
        }

        /// <summary>
        /// General Sortable link; the nullable is boxed the same way as in StockSortable.
        /// </summary>
        internal sealed class SortableAttribute
        {
            public AttrRenderFragment render;
            public bool? Sortable;

            public SortableAttribute(AttrRenderFragment render, bool? sortable)
            {
                this.render = render;
                Sortable = sortable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Sortable", (object)Sortable);
                return next + 1;
            }
        }

        /// <summary>
        /// General Operators link; it writes the given operator list after the inner fragment's
        /// attributes.
        /// </summary>
        internal sealed class OperatorsAttribute
        {
            public AttrRenderFragment render;
            public IEnumerable<string> Operators;

            public OperatorsAttribute(AttrRenderFragment render, IEnumerable<string> operators)
            {
                this.render = render;
                Operators = operators;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Operators", Operators);
                return next + 1;
            }
        }

        /// <summary>
        /// Formats the site part's Available value the way StockFormatter formats Stock: digits in
        /// invariant culture when present, "-" when absent. The part argument is ignored.
        /// </summary>
        internal sealed class AvailableFormatter : OptimizedClosures.FSharpFunc<PartBrief, SitePartBrief, string>
        {
            internal AvailableFormatter()
            {
            }

            public override string Invoke(PartBrief part, SitePartBrief sp)
            {
                if (sp.Available.HasValue)
                    return sp.Available.Value.ToString(CultureInfo.InvariantCulture);
                return "-";
            }

            /// <summary>
            /// Shared stateless instance, like StockFormatter.Instance.
            /// </summary>
            internal static readonly AvailableFormatter Instance = new AvailableFormatter();
        }

        internal sealed partial class CellFragment
        {
            /// <summary>
            /// The same two pieces of state as CellRender: the node fragment and the optional
            /// component it renders against.
            /// </summary>
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public CellFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }
        }
    }
}
