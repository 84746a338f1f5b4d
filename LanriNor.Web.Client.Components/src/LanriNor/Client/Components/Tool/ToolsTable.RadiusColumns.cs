/*
 * Builds three MudBlazor PropertyColumn definitions for a ToolBrief table, bound to LColl, CRadius
 * and CmainArc, each with a localized title and a cell template that prints the value as text.
 * Each column's Invoke opens the column component and passes index + 1 to a title fragment. The
 * title fragment first runs a property-binding fragment, then adds Title. Invoke then adds
 * CellTemplate and closes the component. Every fragment takes the next sequence number and returns
 * the one after its last attribute, so attributes get consecutive numbers. The cell templates
 * carry the owning component in an FSharpOption and unwrap it when the cell renders.
 */
namespace LanriNor.Client.Components.Tool {

using System;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;

/// <summary>
/// ## 刀具列表
///
/// 刀具的列表。
/// </summary>
public static partial class ToolsTable
{
    internal sealed partial class LCollColumn
    {
        /// <summary>
        /// Emits the LColl column and returns the next free sequence number, which is four past
        /// index if the title fragment consumes two numbers as the shown title fragments do.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
            Expression<Func<ToolBrief, float?>> property = tool => tool.LColl;
            AttrRenderFragment propertyAttr = new AttrRenderFragment(new RCollPropertyWriter(property).Invoke);
            // Localizer is a member of the partial class not defined here; its result becomes the
            // column header text.
            string cmtLColl = Localizer.tran("WT.Tool.cmtLColl", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new RCollTitledRenderer(propertyAttr, cmtLColl).Invoke);
            // Property and Title are written through this chain, starting at index + 1, because
            // index itself was used by OpenComponent.
            int next = titleAttr.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            // The component is wrapped in Some so the cell template can hand it back to child
            // fragments when each row renders.
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new LCollCellTemplate(owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Attribute fragment that passes the column's value selector to PropertyColumn as its Property
    /// parameter.
    /// </summary>
    internal sealed class LCollPropertyBinding
    {
        public Expression<Func<ToolBrief, float?>> Expression;

        public LCollPropertyBinding(Expression<Func<ToolBrief, float?>> expression)
        {
            Expression = expression;
        }

        /// <summary>
        /// Uses one sequence number and returns the next one.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Expression);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute fragment and adds a Title attribute at the sequence number that
    /// fragment returns. This keeps the order Property, then Title.
    /// </summary>
    internal sealed class LCollTitledFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public LCollTitledFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            Title = title;
        }

        /// <summary>
        /// Example: index 11 gives Property at 11 and Title at 12, and the method returns 13.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Node fragment that writes one value as text content.
    /// </summary>
    internal sealed class RadiusContent
    {
        public object Content;

        public RadiusContent(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain Blazor RenderFragment for a single cell.
    /// </summary>
    internal sealed class RadiusCellRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public RadiusCellRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // A RenderFragment starts its own sequence numbering, so 0 is used. DefaultArg gives
            // null when the option is None.
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    internal sealed class RadiusCell
    {
        public FSharpOption<IComponent> comp;

        public RadiusCell(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Builds the fragment for one row from the CRadius value of the row's item.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
        {
            float? radius = ctx.Item.CRadius;
            // A null float? boxes to null, so the pattern test fails and Nullable.ToString returns
            // "". A value such as 2.5 is formatted with the invariant culture as "2.5" on any
            // server culture.
            string text = radius is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                : radius.ToString() ?? "";
            NodeRenderFragment content = new NodeRenderFragment(new RadiusContent(text).Invoke);
            // The stored option is unwrapped and wrapped again as Some, so the renderer always
            // gets Some, holding null if comp was None.
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null));
            return new RenderFragment(new RadiusCellRenderer(content, owner).Invoke);
        }
    }

    /// <summary>
    /// Column for CRadius. It uses the LColl-named binding and title classes, which have the same
    /// bodies as the CRadius-named ones.
    /// </summary>
    internal sealed class CRadiusColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public CRadiusColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Example: index 10 opens the column at 10, writes Property at 11, Title at 12 and
        /// CellTemplate at 13, and returns 14.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
            Expression<Func<ToolBrief, float?>> property = tool => tool.CRadius;
            AttrRenderFragment propertyAttr = new AttrRenderFragment(new LCollPropertyBinding(property).Invoke);
            string cmtCRadius = i18n.tran("WT.Tool.cmtCRadius", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new LCollTitledFragment(propertyAttr, cmtCRadius).Invoke);
            int next = titleAttr.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            // MudBlazor calls this template once per row with a CellContext that holds the row's
            // ToolBrief.
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new RadiusCell(owner).Invoke));
            builder.CloseComponent();
            // Returns one past CellTemplate so the caller's next element does not reuse a sequence
            // number.
            return next + 1;
        }
    }

    /// <summary>
    /// Same role as LCollPropertyBinding. It is used by the CmainArc column.
    /// </summary>
    internal sealed class CRadiusPropertyBinding
    {
        public Expression<Func<ToolBrief, float?>> Expression;

        public CRadiusPropertyBinding(Expression<Func<ToolBrief, float?>> expression)
        {
            Expression = expression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Expression);
            return index + 1;
        }
    }

    /// <summary>
    /// Same role as LCollTitledFragment. It is used by the CmainArc column.
    /// </summary>
    internal sealed class CRadiusTitledFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public CRadiusTitledFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the formatted CmainArc text as cell content.
    /// </summary>
    internal sealed class MainArcContent
    {
        public object Content;

        public MainArcContent(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed class MainArcCellRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public MainArcCellRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// Renders the wrapped node at sequence 0 inside the fragment's own builder scope.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    internal sealed class MainArcCell
    {
        public FSharpOption<IComponent> comp;

        public MainArcCell(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Same formatting as the CRadius cell: null becomes "" and other values use invariant
        /// formatting.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
        {
            float? mainArc = ctx.Item.CmainArc;
            string text = mainArc is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                : mainArc.ToString() ?? "";
            NodeRenderFragment content = new NodeRenderFragment(new MainArcContent(text).Invoke);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null));
            return new RenderFragment(new MainArcCellRenderer(content, owner).Invoke);
        }
    }

    /// <summary>
    /// Column for CmainArc. Its header text comes from the injected i18n service under key
    /// WT.Tool.cmtCMainArc.
    /// </summary>
    internal sealed class MainArcColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public MainArcColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
            Expression<Func<ToolBrief, float?>> property = tool => tool.CmainArc;
            AttrRenderFragment propertyAttr = new AttrRenderFragment(new CRadiusPropertyBinding(property).Invoke);
            string cmtCMainArc = i18n.tran("WT.Tool.cmtCMainArc", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new CRadiusTitledFragment(propertyAttr, cmtCMainArc).Invoke);
            // The returned number is where CellTemplate is written.
            int next = titleAttr.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            // The owner passed here is the component given to this Invoke call, captured for the
            // per-row renderer.
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new MainArcCell(owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }
}
}
