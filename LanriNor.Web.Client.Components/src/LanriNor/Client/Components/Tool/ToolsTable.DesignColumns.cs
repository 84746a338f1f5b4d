/*
 * Builds MudBlazor PropertyColumn entries for a ToolBrief table: a nullable-float Dmc column and
 * string columns for Descript and Design, plus property and title helpers for a string column.
 * Each column fragment opens a PropertyColumn and chains attribute fragments. Each fragment adds
 * one attribute and returns the next free render-tree sequence number. The column then adds a
 * CellTemplate and closes. Cell templates pass each row's text through RenderHighlightedText with
 * the captured hook and wrap the resulting node in a RenderFragment. The int-returning Invoke
 * methods must run between OpenComponent and CloseComponent, because they only add attributes to
 * the open component.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Tool;

public static partial class ToolsTable
{
    /// <summary>
    /// Emits the Dmc column; the header text comes from the "WT.Tool.cmtDMC" translation key,
    /// resolved on every render.
    /// </summary>
    internal sealed class NumericColumnFragment
    {
        public Fun.Blazor.I18n.I18n i18n;

        public NumericColumnFragment(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Takes the open sequence number and returns one past the last number it used, so a caller
        /// can place the next sibling column directly after it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
            // The selector stays an expression tree rather than a compiled delegate because
            // PropertyColumn reads the member from it.
            Expression<Func<ToolBrief, float?>> selector = x => x.Dmc;
            var property = new AttrRenderFragment(new DmcPropertyAttribute(selector).Invoke);
            string title = i18n.tran("WT.Tool.cmtDMC", Array.Empty<object>());
            var titled = new AttrRenderFragment(new NumericTitleFragment(property, title).Invoke);
            // The attribute chain starts at index + 1 because index is already taken by
            // OpenComponent.
            int next = titled.Invoke(comp, builder, index + 1);
            // The component is wrapped in Some so the cell template can pass it on to the node
            // renderer for each row.
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<ToolBrief>>(new DmcCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Adds the Descript selector as the column's "Property" parameter, using exactly one sequence
    /// number.
    /// </summary>
    internal sealed class DescriptPropertyFragment
    {
        public Expression<Func<ToolBrief, string>> Selector;

        public DescriptPropertyFragment(Expression<Func<ToolBrief, string>> selector)
        {
            Selector = selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Decorator that runs the wrapped attribute fragment first and then adds "Title" at the number
    /// it returns, so the sequence numbers of the two attributes keep increasing.
    /// </summary>
    internal sealed class DescriptTitleFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public DescriptTitleFragment(AttrRenderFragment render, string title)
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
    /// Adapts a NodeRenderFragment to the RenderFragment shape that a cell template must return.
    /// </summary>
    internal sealed class DescriptNodeFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public DescriptNodeFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg yields null when comp is None. The node starts at sequence 0 because it
            // writes into its own fragment.
            render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class DescriptCellTemplate
    {
        public IComponentHook hook;
        public FSharpOption<IComponent> comp;

        public DescriptCellTemplate(IComponentHook hook, FSharpOption<IComponent> comp)
        {
            this.hook = hook;
            this.comp = comp;
        }

        /// <summary>
        /// The grid calls this once per row with that row's context. Only Item.Descript is read. If
        /// comp was None, the rewrapped option holds null.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolBrief> x)
        {
            NodeRenderFragment node = RenderHighlightedText(hook, x.Item.Descript);
            IComponent component = Operators.DefaultArg<IComponent>(comp, null);
            return new RenderFragment(new DescriptNodeFragment(node, FSharpOption<IComponent>.Some(component)).Invoke);
        }
    }

    internal sealed class DescriptColumnFragment
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;

        public DescriptColumnFragment(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        /// <summary>
        /// Traced with index 5: OpenComponent 5, Property 6, Title 7, CellTemplate 8, and the
        /// method returns 9.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, string>>(index);
            Expression<Func<ToolBrief, string>> selector = x => x.Descript;
            var property = new AttrRenderFragment(new DescriptPropertyFragment(selector).Invoke);
            string title = i18n.tran("WT.Tool.cmtDescript", Array.Empty<object>());
            var titled = new AttrRenderFragment(new DescriptTitleFragment(property, title).Invoke);
            int next = titled.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<ToolBrief>>(new DescriptCellTemplate(hook, FSharpOption<IComponent>.Some(comp)).Invoke));
            // Every attribute must already be added at this point, since the builder accepts
            // attributes only on the frame that is still open.
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Same role as the Descript property fragment, but carries the Design selector.
    /// </summary>
    internal sealed class DesignPropertyFragment
    {
        public Expression<Func<ToolBrief, string>> Selector;

        public DesignPropertyFragment(Expression<Func<ToolBrief, string>> selector)
        {
            Selector = selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps an attribute fragment and adds "Title" one number past it, the same way as the
    /// Descript title fragment.
    /// </summary>
    internal sealed class DesignTitleFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public DesignTitleFragment(AttrRenderFragment render, string title)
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

    internal sealed class DesignNodeFragment
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public DesignNodeFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// Runs the highlighted node from sequence 0 and passes null in place of a component when
        /// comp is None.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class DesignCellTemplate
    {
        public IComponentHook hook;
        public FSharpOption<IComponent> comp;

        public DesignCellTemplate(IComponentHook hook, FSharpOption<IComponent> comp)
        {
            this.hook = hook;
            this.comp = comp;
        }

        /// <summary>
        /// Builds the cell for one row from Item.Design, passing the same hook that every row of
        /// this column shares.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolBrief> x)
        {
            NodeRenderFragment node = RenderHighlightedText(hook, x.Item.Design);
            IComponent component = Operators.DefaultArg<IComponent>(comp, null);
            return new RenderFragment(new DesignNodeFragment(node, FSharpOption<IComponent>.Some(component)).Invoke);
        }
    }

    internal sealed class DesignColumnFragment
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;

        public DesignColumnFragment(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        /// <summary>
        /// Uses the same layout as the Descript column: open at index, Property at index + 1, Title
        /// at index + 2, CellTemplate at index + 3, and the method returns index + 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolBrief, string>>(index);
            Expression<Func<ToolBrief, string>> selector = x => x.Design;
            var property = new AttrRenderFragment(new DesignPropertyFragment(selector).Invoke);
            // The Design header comes from its own translation key, so each column's title can be
            // translated separately.
            string title = i18n.tran("WT.Tool.cmtDesign", Array.Empty<object>());
            var titled = new AttrRenderFragment(new DesignTitleFragment(property, title).Invoke);
            int next = titled.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<ToolBrief>>(new DesignCellTemplate(hook, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Adds an arbitrary string selector of ToolBrief as "Property" and returns index + 1.
    /// </summary>
    internal sealed class TextPropertyFragment
    {
        public Expression<Func<ToolBrief, string>> Selector;

        public TextPropertyFragment(Expression<Func<ToolBrief, string>> selector)
        {
            Selector = selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Stacks "Title" on top of whatever fragment it wraps. Chaining it after a property fragment
    /// takes two consecutive sequence numbers.
    /// </summary>
    internal sealed class TextTitleFragment
    {
        public AttrRenderFragment render;
        public string Title;

        public TextTitleFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The wrapped fragment must run first. Its return value is the only way this fragment
            // learns which sequence number is still free.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
        }
    }
}
