/*
 * Builds the nullable-float columns of a MudBlazor table over ToolBrief rows: each column builder
 * opens a PropertyColumn component, writes its Property and localized Title attributes through
 * chained attribute fragments, and then adds a CellTemplate. For each row, the cell templates turn
 * a nullable float into invariant-culture text, or an empty string when it has no value. They wrap
 * that text in a node fragment and adapt it to a plain RenderFragment. The fragments pass
 * render-tree sequence numbers along: each Invoke takes the index to write at and returns the next
 * free one, which the caller must use for its next frame. Here LCollColumn only stores its
 * localizer; its cell template is LCollCellTemplate.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Tool
{
    public static partial class ToolsTable
    {
        internal sealed partial class ObjectContentHolder
        {
            /// <summary>
            /// Writes the held value as one content frame at the given sequence and reserves that
            /// one slot, so the caller continues at index + 1.
            /// </summary>
            internal int Invoke(IComponent owner, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a Fun.Blazor node fragment to a RenderFragment (RenderTreeBuilder → void), which
        /// is the shape a CellTemplate must return.
        /// </summary>
        internal sealed class ComponentNodeRenderer2
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public ComponentNodeRenderer2(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The option is unwrapped with a null fallback, so a None owner reaches the
                // fragment as null. The sequence starts at 0 because this fragment is rendered as
                // its own block, apart from the column's numbering.
                render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        internal sealed class CLengthCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public CLengthCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Runs once per row. For example, CLength = 2.5f becomes "2.5" under any UI culture,
            /// because the invariant culture keeps "." as the decimal mark. A null CLength renders
            /// an empty cell, not "0".
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
            {
                float? length = ctx.Item.CLength;
                object text = length.HasValue ? length.Value.ToString(null, CultureInfo.InvariantCulture) : "";
                NodeRenderFragment content = new NodeRenderFragment(new ObjectContentHolder(text).Invoke);
                // Rewrapping in Some always yields a Some, so a None captured here becomes
                // Some(null) further down the chain.
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null));
                return new RenderFragment(new ComponentNodeRenderer2(content, owner).Invoke);
            }
        }

        internal sealed class CLengthColumnBuilder
        {
            public Fun.Blazor.I18n.I18n Localizer;

            public CLengthColumnBuilder(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }

            /// <summary>
            /// The column component takes the given index, and its attributes start at index + 1.
            /// The CellTemplate goes at whatever index the title fragment returns, and the method
            /// returns one past that, so sibling content placed after the column cannot reuse a
            /// sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
                // Passed as an expression tree, not a compiled delegate, so the column receives
                // x.CLength as an expression tree it can inspect as well as evaluate.
                Expression<Func<ToolBrief, float?>> property = x => x.CLength;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new NullableFloatProperty(property).Invoke);
                // The title is resolved once, when the column is built, with no format arguments,
                // so it does not track later culture changes until the table renders again.
                string title = Localizer.tran("WT.Tool.cmtCLength", Array.Empty<object>());
                AttrRenderFragment titled = new AttrRenderFragment(new FloatTitledFragment(propertyAttr, title).Invoke);
                int next = titled.Invoke(comp, builder, index + 1);
                // The component in use at build time is captured for the cell template, so each
                // cell's fragment gets this owner and not the component that renders the cell.
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new CLengthCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class PropertyExpressionWriter
        {
            public Expression<Func<ToolBrief, float?>> PropertyExpression;

            public PropertyExpressionWriter(Expression<Func<ToolBrief, float?>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }

            /// <summary>
            /// Emits the "Property" attribute at the given sequence number and uses one slot.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)PropertyExpression);
                return index + 1;
            }
        }

        internal sealed class TitledAttrRenderer
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledAttrRenderer(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            /// <summary>
            /// Runs the wrapped attribute fragment first, then puts "Title" at the index it
            /// returns. The order matters because that index is only known after the inner fragment
            /// has written.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                return next + 1;
            }
        }

        internal sealed class ValueContentWriter
        {
            public object Content;

            public ValueContentWriter(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent owner, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class DefaultComponentNodeRenderer
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public DefaultComponentNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Same adapter as ComponentNodeRenderer2. A None owner is passed on as null, and
                // the numbering restarts at 0 inside the cell fragment.
                render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        internal sealed class RCollCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public RCollCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Formats RColl in the same way as the CLength template. For example, 0.75f gives
            /// "0.75", and null gives an empty cell.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
            {
                float? rColl = ctx.Item.RColl;
                object text = rColl.HasValue ? rColl.Value.ToString(null, CultureInfo.InvariantCulture) : "";
                NodeRenderFragment content = new NodeRenderFragment(new ValueContentWriter(text).Invoke);
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null));
                return new RenderFragment(new DefaultComponentNodeRenderer(content, owner).Invoke);
            }
        }

        internal sealed class RCollColumnBuilder
        {
            public Fun.Blazor.I18n.I18n Localizer;

            public RCollColumnBuilder(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }

            /// <summary>
            /// Trace with index = 0: PropertyColumn opens at 0, PropertyExpressionWriter writes
            /// Property at 1 and returns 2, TitledAttrRenderer writes Title at 2 and returns 3,
            /// CellTemplate goes at 3, and the method returns 4 for the caller's next frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolBrief, float?>>(index);
                Expression<Func<ToolBrief, float?>> property = x => x.RColl;
                // The property and title attributes are built as two nested AttrRenderFragments,
                // so the title wrapper decides where Title goes from the index the property writer
                // returns.
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new PropertyExpressionWriter(property).Invoke);
                string title = Localizer.tran("WT.Tool.cmtRColl", Array.Empty<object>());
                AttrRenderFragment titled = new AttrRenderFragment(new TitledAttrRenderer(propertyAttr, title).Invoke);
                int next = titled.Invoke(comp, builder, index + 1);
                // CloseComponent must follow every attribute of the column, because the render
                // tree builder accepts attributes only right after the frame they belong to is
                // opened.
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new RCollCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class RCollPropertyWriter
        {
            public Expression<Func<ToolBrief, float?>> PropertyExpression;

            public RCollPropertyWriter(Expression<Func<ToolBrief, float?>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }

            /// <summary>
            /// Writes the "Property" attribute at the given index and returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)PropertyExpression);
                return index + 1;
            }
        }

        internal sealed class RCollTitledRenderer
        {
            public AttrRenderFragment render;
            public string Title;

            public RCollTitledRenderer(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            /// <summary>
            /// Calls the inner attribute fragment first and places "Title" at the index it returns,
            /// then hands back the next index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                return next + 1;
            }
        }

        internal sealed class TextContentWriter
        {
            public object Content;

            public TextContentWriter(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent owner, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class FallbackComponentNodeRenderer
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public FallbackComponentNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Unwraps the owner option with null as the fallback and starts the nested
                // fragment's numbering at 0.
                render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        internal sealed class LCollCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public LCollCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Turns a row's LColl into invariant-culture text, or an empty string when it is null.
            /// It then wraps that text through TextContentWriter and FallbackComponentNodeRenderer
            /// to produce the cell's RenderFragment.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
            {
                float? lColl = ctx.Item.LColl;
                object text = lColl.HasValue ? lColl.Value.ToString(null, CultureInfo.InvariantCulture) : "";
                NodeRenderFragment content = new NodeRenderFragment(new TextContentWriter(text).Invoke);
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, (IComponent)null));
                return new RenderFragment(new FallbackComponentNodeRenderer(content, owner).Invoke);
            }
        }

        internal sealed partial class LCollColumn
        {
            public Fun.Blazor.I18n.I18n Localizer;

            public LCollColumn(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }
        }
    }
}
