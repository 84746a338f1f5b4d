/*
 * Builds two MudBlazor data-grid PropertyColumn entries for ToolBrief rows, one showing CArc and
 * one showing P, out of small closure classes whose Invoke methods are wrapped in Fun.Blazor
 * delegates. A column builder opens the component and runs a chained attribute fragment. In that
 * chain the title wrapper first calls the property-expression writer and then adds the title. The
 * builder then attaches a cell template and closes the component. Each writer takes a sequence
 * index, emits one frame and returns the next free index, so numbers keep rising through the
 * chain; the cell template formats the row's value with the invariant culture and renders it as
 * text through a node fragment.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Globalization;
using System.Linq.Expressions;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Tool;

public static partial class ToolsTable
{
    /// <summary>
    /// Writes the PropertyColumn's Property parameter from a stored lambda over ToolBrief, which
    /// tells the column which value the row exposes.
    /// </summary>
    internal sealed class ArcExpressionAttribute
    {
        public Expression<Func<ToolBrief, float?>> Selector;

        public ArcExpressionAttribute(Expression<Func<ToolBrief, float?>> selector)
        {
            Selector = selector;
        }

        /// <summary>
        /// Emits one attribute frame at the given sequence and returns index + 1 so the next writer
        /// continues from there; comp is not read.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute fragment and appends a Title attribute after whatever that fragment
    /// wrote.
    /// </summary>
    internal sealed class ArcTitledFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public ArcTitledFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The inner fragment runs first and reports where it stopped, so the title takes the
            // next free number; starting at 1, Property takes 1, Title takes 2, and 3 is returned.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Holds one value and writes it as a single content frame, returning the following sequence
    /// number.
    /// </summary>
    internal sealed class ArcContentFragment
    {
        public object Content;

        public ArcContentFragment(object content)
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
    /// Adapts a NodeRenderFragment to the plain RenderFragment shape Blazor invokes, carrying the
    /// optional owning component along.
    /// </summary>
    internal sealed class ArcNodeFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public ArcNodeFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Rendering starts at sequence 0 because each RenderFragment has its own sequence
            // space; a None component is passed on as null.
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Produces the per-row cell fragment for the CArc column.
    /// </summary>
    internal sealed class ArcCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public ArcCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
        {
            float? value = ctx.Item.CArc;
            // A null float? boxes to null, so the pattern fails and Nullable ToString gives an
            // empty string; a value such as 1.5 boxes to float and prints "1.5" in every UI
            // culture rather than "1,5".
            string text = value is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                : value.ToString();
            var content = new NodeRenderFragment(new ArcContentFragment(text).Invoke);
            // Re-wrapping with Some turns a None owner into Some(null), which ArcNodeFragment's
            // DefaultArg unwraps back to null.
            var owner = FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new ArcNodeFragment(content, owner).Invoke);
        }
    }

    /// <summary>
    /// Builds the CArc column; the localizer is captured once and consulted whenever the column
    /// renders.
    /// </summary>
    internal sealed class ArcColumnBuilder
    {
        public Fun.Blazor.I18n.I18n Localizer;

        public ArcColumnBuilder(Fun.Blazor.I18n.I18n localizer)
        {
            Localizer = localizer;
        }

        /// <summary>
        /// Frame layout for a start index n: component at n, Property at n+1, Title at n+2,
        /// CellTemplate at n+3, and n+4 returned for the caller's next frame; with n = 0 this
        /// returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
            Expression<Func<ToolBrief, float?>> selector = tool => tool.CArc;
            var property = new AttrRenderFragment(new ArcExpressionAttribute(selector).Invoke);
            // The title comes from the "WT.Tool.cmtCArc" key with no format arguments, looked up
            // on each render rather than stored.
            string title = Localizer.tran("WT.Tool.cmtCArc", Array.Empty<object>());
            var attributes = new AttrRenderFragment(new ArcTitledFragment(property, title).Invoke);
            // Attribute frames must sit between OpenComponent and CloseComponent, which is why the
            // chain starts at index + 1.
            int next = attributes.Invoke(comp, builder, index + 1);
            var owner = FSharpOption<IComponent>.Some(comp);
            // The rendering component is passed to the template as its owner so each cell's
            // content fragment is invoked with it.
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new ArcCellTemplate(owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Same Property writer shape as the CArc one, used for the P column.
    /// </summary>
    internal sealed class PExpressionAttribute
    {
        public Expression<Func<ToolBrief, float?>> Selector;

        public PExpressionAttribute(Expression<Func<ToolBrief, float?>> selector)
        {
            Selector = selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Appends the P column's Title after the wrapped Property writer, taking the sequence that
    /// writer returns.
    /// </summary>
    internal sealed class PTitledFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public PTitledFragment(AttrRenderFragment render, string title)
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

    internal sealed class PContentFragment
    {
        public object Content;

        public PContentFragment(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed class PNodeFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public PNodeFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Cell template for P, formatted like CArc: null shows as empty text and numbers use the
    /// invariant culture.
    /// </summary>
    internal sealed class PCellTemplate
    {
        public FSharpOption<IComponent> comp;

        public PCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
        {
            float? value = ctx.Item.P;
            string text = value is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                : value.ToString();
            var content = new NodeRenderFragment(new PContentFragment(text).Invoke);
            var owner = FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null));
            return new RenderFragment(new PNodeFragment(content, owner).Invoke);
        }
    }

    /// <summary>
    /// Builds the P column with the same frame layout as the CArc builder (n, n+1, n+2, n+3,
    /// returning n+4), titled from the "WT.Tool.cmtP" key.
    /// </summary>
    internal sealed class PColumnBuilder
    {
        public Fun.Blazor.I18n.I18n Localizer;

        public PColumnBuilder(Fun.Blazor.I18n.I18n localizer)
        {
            Localizer = localizer;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
            Expression<Func<ToolBrief, float?>> selector = tool => tool.P;
            var property = new AttrRenderFragment(new PExpressionAttribute(selector).Invoke);
            string title = Localizer.tran("WT.Tool.cmtP", Array.Empty<object>());
            var attributes = new AttrRenderFragment(new PTitledFragment(property, title).Invoke);
            int next = attributes.Invoke(comp, builder, index + 1);
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new PCellTemplate(owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Property writer with the same shape as the column-specific ones, not tied to either column's
    /// name.
    /// </summary>
    internal sealed class ExpressionAttributeWriter
    {
        public Expression<Func<ToolBrief, float?>> Selector;

        public ExpressionAttributeWriter(Expression<Func<ToolBrief, float?>> selector)
        {
            Selector = selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Title-appending wrapper matching the column-specific ones: inner fragment first, then Title
    /// at the returned sequence.
    /// </summary>
    internal sealed class TitledFragment2
    {
        public AttrRenderFragment render;
        public string Title;

        public TitledFragment2(AttrRenderFragment render, string title)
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
    /// Writes one content frame and returns the next sequence, like the per-column content
    /// fragments.
    /// </summary>
    internal sealed class ContentWriter
    {
        public object Content;

        public ContentWriter(object content)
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
    /// RenderFragment adapter matching the per-column node fragments, starting its content at
    /// sequence 0 and passing a None owner as null.
    /// </summary>
    internal sealed class NodeWriter
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public NodeWriter(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class ComponentHolder2
    {
        /// <summary>
        /// Optional owning component, in the same F# option form the cell templates and node
        /// writers carry and unwrap with DefaultArg.
        /// </summary>
        public FSharpOption<IComponent> comp;
    }
}
