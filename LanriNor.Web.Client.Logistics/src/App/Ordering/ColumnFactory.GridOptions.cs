/*
 * Builds Blazor render-tree pieces for a grid of SitePartMinStockBrief rows as small classes, each
 * holding captured values and exposing an Invoke method that is wrapped in an AttrRenderFragment,
 * NodeRenderFragment or RenderFragment delegate. Attribute fragments form a chain: each runs the
 * fragment it wraps, writes one attribute at the sequence number that fragment returned, and
 * returns the next free number. DynamicColumnBuilder and StockColumnBuilder open a column
 * component, run such a chain for its attributes and close it. The cell template path goes from
 * CellTemplateBuilder through PartRowRenderer to ComponentNodeRenderer, which renders one part row
 * per cell.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.Analysis;
using static LanriNor.Client.Share.Table;
using LanriNor.Share.Tool;

namespace App.Ordering;

internal static partial class ColumnFactory
{
    /// <summary>
    /// Appends Bordered = true after the wrapped attributes. The grid-option classes down to
    /// ColumnResizeFragment all follow the same pattern, each with a different attribute name and
    /// fixed value.
    /// </summary>
    internal sealed class BorderedFragment
    {
        public AttrRenderFragment render;

        public BorderedFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// The wrapped fragment goes first and its return value becomes this attribute's sequence
        /// number. For example, if it starts at 5 and writes two attributes, it returns 7, this
        /// attribute goes at 7, and 8 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Bordered", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends FixedHeader = true after the wrapped attributes.
    /// </summary>
    internal sealed class FixedHeaderFragment
    {
        public AttrRenderFragment render;

        public FixedHeaderFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "FixedHeader", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Breakpoint = Breakpoint.None after the wrapped attributes.
    /// </summary>
    internal sealed class BreakpointFragment
    {
        public AttrRenderFragment render;

        public BreakpointFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Breakpoint", MudBlazor.Breakpoint.None);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends SortMode = SortMode.Single.
    /// </summary>
    internal sealed class SortModeFragment
    {
        public AttrRenderFragment render;

        public SortModeFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "SortMode", MudBlazor.SortMode.Single);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends FilterMode = DataGridFilterMode.ColumnFilterRow.
    /// </summary>
    internal sealed class FilterModeFragment
    {
        public AttrRenderFragment render;

        public FilterModeFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "FilterMode", MudBlazor.DataGridFilterMode.ColumnFilterRow);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends ColumnsPanelReordering = true.
    /// </summary>
    internal sealed class ColumnsReorderingFragment
    {
        public AttrRenderFragment render;

        public ColumnsReorderingFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ColumnsPanelReordering", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends ColumnResizeMode = ResizeMode.Column.
    /// </summary>
    internal sealed class ColumnResizeFragment
    {
        public AttrRenderFragment render;

        public ColumnResizeFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ColumnResizeMode", MudBlazor.ResizeMode.Column);
            return next + 1;
        }
    }

    /// <summary>
    /// The base of a chain, since it wraps no other fragment: it writes Field = "Image" and
    /// Hideable from its own index.
    /// </summary>
    internal sealed class ImageHideableFragment
    {
        public bool? HideableValue;

        public ImageHideableFragment(bool? hideableValue)
        {
            HideableValue = hideableValue;
        }

        /// <summary>
        /// Uses two sequence numbers, index and index + 1, and returns index + 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", "Image");
            int next = index + 1;
            // Boxing a bool? gives a boxed bool when it has a value and null when it is empty.
            builder.AddAttribute(next, "Hideable", (object)HideableValue);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Filterable, taken from a nullable bool, after the wrapped attributes.
    /// </summary>
    internal sealed class FilterableFragment
    {
        public AttrRenderFragment render;
        public bool? FilterableValue;

        public FilterableFragment(AttrRenderFragment render, bool? filterableValue)
        {
            this.render = render;
            FilterableValue = filterableValue;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Filterable", (object)FilterableValue);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Sortable, taken from a nullable bool, after the wrapped attributes.
    /// </summary>
    internal sealed class SortableFragment
    {
        public AttrRenderFragment render;
        public bool? SortableValue;

        public SortableFragment(AttrRenderFragment render, bool? sortableValue)
        {
            this.render = render;
            SortableValue = sortableValue;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Sortable", (object)SortableValue);
            return next + 1;
        }
    }

    internal sealed partial class PartRowRenderer
    {
        /// <summary>
        /// Holds the component and the part row that a cell renders. CellTemplateBuilder creates
        /// one of these for each cell.
        /// </summary>
        public ISystemComponent coreComp;
        public PartBrief row;

        public PartRowRenderer(ISystemComponent coreComp, PartBrief row)
        {
            this.coreComp = coreComp;
            this.row = row;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment, which needs a component and a start sequence, to the
    /// single-argument form that a RenderFragment delegate takes.
    /// </summary>
    internal sealed class ComponentNodeRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public ComponentNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // An empty option becomes a null component. Rendering always starts at sequence 0
            // because each RenderFragment builds its own sequence space, and the returned count is
            // not needed.
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Produces the per-cell RenderFragment used as a column's CellTemplate.
    /// </summary>
    internal sealed class CellTemplateBuilder
    {
        public ISystemComponent coreComp;
        public FSharpOption<IComponent> comp;

        public CellTemplateBuilder(ISystemComponent coreComp, FSharpOption<IComponent> comp)
        {
            this.coreComp = coreComp;
            this.comp = comp;
        }

        /// <summary>
        /// Called once per cell context. The returned fragment captures this cell's partBrief, so
        /// every cell renders its own row.
        /// </summary>
        internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<SitePartMinStockBrief> ctx)
        {
            PartBrief partBrief = ctx.Item.partBrief;
            NodeRenderFragment rowFragment = new NodeRenderFragment(new PartRowRenderer(coreComp, partBrief).Invoke);
            // Unwraps the option to a component or null, then rewraps it. A None input therefore
            // becomes Some(null), which ComponentNodeRenderer unwraps back to null.
            IComponent current = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
            FSharpOption<IComponent> currentOption = FSharpOption<IComponent>.Some(current);
            return new Microsoft.AspNetCore.Components.RenderFragment(new ComponentNodeRenderer(rowFragment, currentOption).Invoke);
        }
    }

    /// <summary>
    /// Renders a DynamicColumn for SitePartMinStockBrief whose cells show part rows.
    /// </summary>
    internal sealed class DynamicColumnBuilder
    {
        public ISystemComponent coreComp;

        public DynamicColumnBuilder(ISystemComponent coreComp)
        {
            this.coreComp = coreComp;
        }

        /// <summary>
        /// Sequence numbers run from index upward. Tracing from 0: the component opens at 0, Field
        /// at 1, Hideable at 2, Filterable at 3, Sortable at 4, CellTemplate at 5, and 6 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DynamicColumn<SitePartMinStockBrief>>(index);

            // Built inside out, so the attributes are emitted in the order Field/Hideable, then
            // Filterable, then Sortable, all false.
            AttrRenderFragment imageAttrs = new AttrRenderFragment(new ImageHideableFragment(false).Invoke);
            AttrRenderFragment filterAttrs = new AttrRenderFragment(new FilterableFragment(imageAttrs, false).Invoke);
            AttrRenderFragment sortAttrs = new AttrRenderFragment(new SortableFragment(filterAttrs, false).Invoke);

            // Starts at index + 1 because index is already used by OpenComponent.
            int next = sortAttrs.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> compOption = FSharpOption<IComponent>.Some(comp);
            // The cell template receives the same component this column renders under, wrapped as
            // Some.
            builder.AddAttribute(next, "CellTemplate",
                new RenderFragment<CellContext<SitePartMinStockBrief>>(new CellTemplateBuilder(coreComp, compOption).Invoke));

            // Must be called after every attribute has been added. Any attribute written after
            // CloseComponent would not belong to this column.
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the int property selector as the Property attribute, using exactly one sequence
    /// number.
    /// </summary>
    internal sealed class IntPropertyFragment
    {
        public Expression<Func<SitePartMinStockBrief, int>> IntExpression;

        public IntPropertyFragment(Expression<Func<SitePartMinStockBrief, int>> intExpression)
        {
            IntExpression = intExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", IntExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Renders a PropertyColumn bound to Stock, with a translated title.
    /// </summary>
    internal sealed class StockColumnBuilder
    {
        public Fun.Blazor.I18n.I18n i18n;

        public StockColumnBuilder(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Tracing from index 10: the component opens at 10, Property at 11, Title at 12, and 13 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, int>>(index);

            // Kept as an expression tree rather than a compiled delegate because the Property
            // attribute is given an Expression, not a Func.
            Expression<Func<SitePartMinStockBrief, int>> stockProperty = x => x.Stock;
            AttrRenderFragment propertyAttrs = new AttrRenderFragment(new IntPropertyFragment(stockProperty).Invoke);
            // Looks up the title by translation key with no format arguments, each time the column
            // is rendered.
            string title = i18n.tran("WT.Part.lblStock", Array.Empty<object>());

            int next = propertyAttrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", title);

            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Nullable-int counterpart of IntPropertyFragment: it writes a SitePartMinStockBrief to int?
    /// selector as Property.
    /// </summary>
    internal sealed class ExpressionFragment
    {
        public Expression<Func<SitePartMinStockBrief, int?>> NullableIntExpression;

        public ExpressionFragment(Expression<Func<SitePartMinStockBrief, int?>> nullableIntExpression)
        {
            NullableIntExpression = nullableIntExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", NullableIntExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Appends a Title attribute holding fixed text after the wrapped attributes, for columns whose
    /// title is already resolved.
    /// </summary>
    internal sealed class TitleFragment
    {
        public AttrRenderFragment render;
        public string TitleText;

        public TitleFragment(AttrRenderFragment render, string titleText)
        {
            this.render = render;
            TitleText = titleText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", TitleText);
            return next + 1;
        }
    }

    internal sealed partial class I18nHolder
    {
        /// <summary>
        /// The translation service captured by this holder.
        /// </summary>
        public Fun.Blazor.I18n.I18n i18n;

        public I18nHolder(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }
    }
}
