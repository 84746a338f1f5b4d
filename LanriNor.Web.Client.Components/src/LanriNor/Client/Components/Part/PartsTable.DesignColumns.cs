/*
 * Builds MudBlazor PropertyColumn components for a PartBrief table directly on a
 * RenderTreeBuilder, with one column class each for the Mid, Design and Descript fields. Each
 * column's Invoke opens a PropertyColumn at the given sequence number. It then chains small
 * attribute writers, each adding one attribute and returning the next free number, so numbers run
 * consecutively and are never reused. The Design and Descript cell templates build a node from the
 * row's text with RenderHighlight and the shared hook, then wrap it as a RenderFragment. The
 * nullable-double and content writers follow the same rule: take an index, return the next one.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Part;

public static partial class PartsTable
{
    internal sealed partial class MidColumn
    {
        /// <summary>
        /// Writes the Mid column. The property and title writers are nested so the title writer
        /// runs the property writer first. CellTemplate takes the number they return. Callers must
        /// continue numbering from the returned value.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, string>>(index);
            Expression<Func<PartBrief, string>> property = x => x.Mid;
            var propertyAttr = new AttrRenderFragment(new MidPropertyFragment(property).Invoke);
            string title = i18n.tran("WTR.Commissions.txtMID", Array.Empty<object>());
            var titledAttr = new AttrRenderFragment(new MidTitledFragment(propertyAttr, title).Invoke);
            // Starts at index + 1 because OpenComponent already used index.
            int next = titledAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate",
                new RenderFragment<CellContext<PartBrief>>(new MidCellTemplateBuilder(hook, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            // CloseComponent uses no sequence number, so the next free one is just past
            // CellTemplate.
            return next + 1;
        }
    }

    /// <summary>
    /// Adds the column's Property expression as a single attribute, which PropertyColumn uses to
    /// read each PartBrief's value.
    /// </summary>
    internal sealed class ExpressionPropertyAttr
    {
        public Expression<Func<PartBrief, string>> property;

        public ExpressionPropertyAttr(Expression<Func<PartBrief, string>> property)
        {
            this.property = property;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", property);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute writer: it runs that writer first, then adds Title at the number it
    /// returned, so Title always comes after the wrapped attributes.
    /// </summary>
    internal sealed class TitledFragment
    {
        public AttrRenderFragment render;
        public string title;

        public TitledFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", title);
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment, which takes a component, a builder and an index, to the
    /// builder-only RenderFragment shape.
    /// </summary>
    internal sealed class NodeRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public NodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder)
        {
            // comp?.Value gives null when the option itself is null (None). Numbering starts at 0
            // because the fragment is rendered as its own region with separate sequence numbers.
            render.Invoke(comp?.Value, builder, 0);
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
        /// The grid calls this for each row. The node is rebuilt from that row's Design text on
        /// every call.
        /// </summary>
        internal RenderFragment Invoke(CellContext<PartBrief> context)
        {
            NodeRenderFragment content = RenderHighlight(hook, context.Item.Design);
            // The option is rebuilt from comp?.Value, so a None input becomes Some(null) rather
            // than None.
            return new RenderFragment(new NodeRenderer(content, FSharpOption<IComponent>.Some(comp?.Value)).Invoke);
        }
    }

    internal sealed class DesignColumn
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;

        public DesignColumn(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        /// <summary>
        /// Worked example with index 10: PropertyColumn opens at 10, Property goes at 11, Title at
        /// 12 and CellTemplate at 13, and 14 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, string>>(index);
            Expression<Func<PartBrief, string>> property = x => x.Design;
            var propertyAttr = new AttrRenderFragment(new ExpressionPropertyAttr(property).Invoke);
            // The header text is looked up from the translation key with no format arguments each
            // time the column renders.
            string title = i18n.tran("WT.Tool.cmtDesign", Array.Empty<object>());
            var titledAttr = new AttrRenderFragment(new TitledFragment(propertyAttr, title).Invoke);
            int next = titledAttr.Invoke(comp, builder, index + 1);
            // Some(comp) carries the owning component into each cell so the node renderer can pass
            // it on.
            builder.AddAttribute(next, "CellTemplate",
                new RenderFragment<CellContext<PartBrief>>(new DesignCellTemplate(hook, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Has the same contract as ExpressionPropertyAttr. DescriptColumn uses it for the Descript
    /// expression.
    /// </summary>
    internal sealed class DesignPropertyAttr
    {
        public Expression<Func<PartBrief, string>> property;

        public DesignPropertyAttr(Expression<Func<PartBrief, string>> property)
        {
            this.property = property;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", property);
            return index + 1;
        }
    }

    /// <summary>
    /// Behaves exactly like TitledFragment: it runs the wrapped writer, then adds Title at the next
    /// number.
    /// </summary>
    internal sealed class DesignTitledFragment
    {
        public AttrRenderFragment render;
        public string title;

        public DesignTitledFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", title);
            return next + 1;
        }
    }

    /// <summary>
    /// Behaves like NodeRenderer and is used by DescriptCellTemplate.
    /// </summary>
    internal sealed class DesignNodeRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public DesignNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder)
        {
            render.Invoke(comp?.Value, builder, 0);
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

        internal RenderFragment Invoke(CellContext<PartBrief> context)
        {
            // Builds the node from this row's Descript text instead of Design. Everything else
            // matches DesignCellTemplate.
            NodeRenderFragment content = RenderHighlight(hook, context.Item.Descript);
            return new RenderFragment(new DesignNodeRenderer(content, FSharpOption<IComponent>.Some(comp?.Value)).Invoke);
        }
    }

    internal sealed class DescriptColumn
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;

        public DescriptColumn(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        /// <summary>
        /// Mirrors DesignColumn for Descript. With index 0 the attributes use 1, 2 and 3, and 4 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<PartBrief, string>>(index);
            Expression<Func<PartBrief, string>> property = x => x.Descript;
            var propertyAttr = new AttrRenderFragment(new DesignPropertyAttr(property).Invoke);
            string title = i18n.tran("WT.Part.txtDescript", Array.Empty<object>());
            var titledAttr = new AttrRenderFragment(new DesignTitledFragment(propertyAttr, title).Invoke);
            int next = titledAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate",
                new RenderFragment<CellContext<PartBrief>>(new DescriptCellTemplate(hook, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// A property writer for a PropertyColumn whose value type is double?. The expression's type
    /// has to match that column type for the Property attribute to bind.
    /// </summary>
    internal sealed class NullableDoublePropertyAttr
    {
        public Expression<Func<PartBrief, double?>> property;

        public NullableDoublePropertyAttr(Expression<Func<PartBrief, double?>> property)
        {
            this.property = property;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", property);
            return index + 1;
        }
    }

    /// <summary>
    /// The title decorator used together with NullableDoublePropertyAttr. Title lands one number
    /// after whatever the wrapped writer used.
    /// </summary>
    internal sealed class NullableDoubleTitledFragment
    {
        public AttrRenderFragment render;
        public string title;

        public NullableDoubleTitledFragment(AttrRenderFragment render, string title)
        {
            this.render = render;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", title);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes a single content frame, one sequence number wide, for use inside a chain of
    /// index-returning writers.
    /// </summary>
    internal sealed class ContentFragment
    {
        public object content;

        public ContentFragment(object content)
        {
            this.content = content;
        }

        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            // Because content is typed object, the object overload of AddContent is chosen, which
            // adds the value as text.
            builder.AddContent(index, content);
            return index + 1;
        }
    }
}
