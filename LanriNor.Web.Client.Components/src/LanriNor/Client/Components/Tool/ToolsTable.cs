/*
 * Builds the columns and cells of a MudBlazor data grid of ToolBrief rows. It does this with small
 * closure classes whose Invoke writes to a RenderTreeBuilder and returns the next free sequence
 * number. Attribute renderers wrap one another: each runs its inner fragment first, then adds its
 * own attribute at the returned number, so the nesting order sets the attribute order. Column
 * builders open a PropertyColumn, run that chain from index+1, attach a CellTemplate and close the
 * component. Cell templates turn a row into a RenderFragment that runs a node fragment from
 * sequence 0, with the owner component or null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Tool;
using Fun.Blazor.I18n;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace LanriNor.Client.Components.Tool
{
    public static partial class ToolsTable
    {
        /// <summary>
        /// Renders nothing and hands back the index unchanged, so it can sit in a fragment chain
        /// without using up a sequence number.
        /// </summary>
        internal static class NoOpRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed class SpanRevisionRenderer
        {
            public FSharpRef<int> revision;

            public SpanRevisionRenderer(FSharpRef<int> revision)
            {
                this.revision = revision;
            }

            /// <summary>
            /// Reads revision.contents when the fragment runs, not when it is built, so the span
            /// shows whatever the shared ref holds at render time. For example, index 5 opens the
            /// span at 5, writes the content at 6 and returns 7.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex = index + 1;
                builder.AddContent(contentIndex, (object)revision.contents);
                builder.CloseElement();
                return contentIndex + 1;
            }
        }

        internal sealed class FlexStyleBuilder
        {
            public string value;

            public FlexStyleBuilder(string value)
            {
                this.value = value;
            }

            /// <summary>
            /// Appends the three declarations in a fixed order, each followed by "; ", and returns
            /// the same builder for further chaining. The gap is inserted verbatim, so "8px" yields
            /// "display: flex; align-items: center; gap: 8px; ".
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return sb.Append("display").Append(": ").Append("flex").Append("; ")
                    .Append("align-items").Append(": ").Append("center").Append("; ")
                    .Append("gap").Append(": ").Append(value).Append("; ");
            }
        }

        internal sealed partial class RowContext
        {
            /// <summary>
            /// The context holds FSharpRef cells rather than values, so a write through any holder
            /// of the same ref is seen by every other holder, including SpanRevisionRenderer.
            /// </summary>
            public ISystemComponent sysComp;
            public FSharpRef<int> revision;
            public FSharpRef<short> state;

            public RowContext(ISystemComponent sysComp, FSharpRef<int> revision, FSharpRef<short> state)
            {
                this.sysComp = sysComp;
                this.revision = revision;
                this.state = state;
            }
        }

        internal sealed class ComponentNodeRenderer
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public ComponentNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// Runs the node from sequence 0 because a RenderFragment has its own sequence space.
            /// DefaultArg turns a None owner into null.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        internal sealed partial class CellTemplateContext
        {
            public ISystemComponent sysComp;
            public FSharpOption<IComponent> comp;

            public CellTemplateContext(ISystemComponent sysComp, FSharpOption<IComponent> comp)
            {
                this.sysComp = sysComp;
                this.comp = comp;
            }
        }

        internal sealed class HistoryColumnBuilder
        {
            public ISystemComponent sysComp;

            public HistoryColumnBuilder(ISystemComponent sysComp)
            {
                this.sysComp = sysComp;
            }

            /// <summary>
            /// The attribute chain is nested property, then filterable, then sortable, then title,
            /// so Property is written first and Title last. Filtering and sorting are both turned
            /// off for this column. The chain starts at index+1 because OpenComponent has already
            /// used index, and CellTemplate takes the number the chain returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolBrief, FSharpOption<FSharpList<RCHistory>>>>(index);
                Expression<Func<ToolBrief, FSharpOption<FSharpList<RCHistory>>>> property = x => x.Rctools;
                var propertyAttr = new AttrRenderFragment(new PropertyAttributeRenderer(property).Invoke);
                var filterableAttr = new AttrRenderFragment(new FilterableColumnRenderer(propertyAttr, (bool?)false).Invoke);
                var sortableAttr = new AttrRenderFragment(new SortableColumnRenderer(filterableAttr, (bool?)false).Invoke);
                var titleAttr = new AttrRenderFragment(new TitleAttributeRenderer(sortableAttr).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new CellTemplateContext(sysComp, owner).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class PropertyExpressionAttribute
        {
            public Expression<Func<ToolBrief, int>> PropertyExpression;

            public PropertyExpressionAttribute(Expression<Func<ToolBrief, int>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            /// <summary>
            /// Writes the Property expression for an int column and uses exactly one sequence
            /// number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)PropertyExpression);
                return index + 1;
            }
        }

        internal sealed class TitleAttrRenderer
        {
            public AttrRenderFragment render;
            public string TitleText;

            public TitleAttrRenderer(AttrRenderFragment render, string titleText)
            {
                this.render = render;
                TitleText = titleText;
            }

            /// <summary>
            /// Calls the wrapped renderer first and places Title at the number it returns. For
            /// example, an inner call started at 3 returns 4, Title goes at 4, and this returns 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)TitleText);
                return next + 1;
            }
        }

        internal sealed class OptionalNodeRenderer
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public OptionalNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// Behaves like ComponentNodeRenderer: the node runs from sequence 0 with the owner, or
            /// null when there is none.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        internal sealed class NrCellTemplate
        {
            public bool dialogMode;
            public IComponentHook hook;
            public FSharpOption<IComponent> comp;

            public NrCellTemplate(bool dialogMode, IComponentHook hook, FSharpOption<IComponent> comp)
            {
                this.dialogMode = dialogMode;
                this.hook = hook;
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
            {
                // The number is formatted with the invariant culture, so the highlighted text does
                // not depend on the user's locale.
                NodeRenderFragment node = RenderHighlightedText(hook, ctx.Item.Nr.ToString(null, CultureInfo.InvariantCulture));
                // The tool's detail button stands before its number, as in the tool-list table's
                // # cell; outside dialog mode it opens the tool through the address.
                node = new NodeRenderFragment(new FragmentList(new[] { ToolDetail.Btn(FSharpOption<int>.Some(ctx.Item.Nr), null, null, null, null, null, FSharpOption<bool>.Some(!dialogMode)), node }).Invoke);
                // A None owner becomes null here and is then wrapped back in Some. The renderer
                // therefore always receives Some, which may hold null.
                IComponent owner = Operators.DefaultArg(comp, (IComponent)null);
                return new RenderFragment(new OptionalNodeRenderer(node, FSharpOption<IComponent>.Some(owner)).Invoke);
            }
        }

        internal sealed class ToolCountColumnBuilder
        {
            public bool dialogMode;
            public IComponentHook hook;
            public I18n Localizer;

            public ToolCountColumnBuilder(bool dialogMode, IComponentHook hook, I18n localizer)
            {
                this.dialogMode = dialogMode;
                this.hook = hook;
                Localizer = localizer;
            }

            /// <summary>
            /// Sequence numbers are taken in order: OpenComponent uses index, Property index+1,
            /// Title index+2 and CellTemplate index+3, and the method returns index+4. Starting
            /// from 0, the column uses 0 through 3 and returns 4. Unlike the history column, it
            /// sets no filterable or sortable flag.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolBrief, int>>(index);
                Expression<Func<ToolBrief, int>> property = x => x.Nr;
                var propertyAttr = new AttrRenderFragment(new PropertyExpressionAttribute(property).Invoke);
                // The title is looked up by key each time the column renders, with an empty
                // argument array, so the text follows the localizer's current state.
                string title = Localizer.tran("WT.Tool.cmtToolsNr", Array.Empty<object>());
                var titleAttr = new AttrRenderFragment(new TitleAttrRenderer(propertyAttr, title).Invoke);
                int next = titleAttr.Invoke(comp, builder, index + 1);
                var owner = FSharpOption<IComponent>.Some(comp);
                // The cell template captures dialogMode and the hook, so every row cell in this
                // column shares the same settings.
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolBrief>>(new NrCellTemplate(dialogMode, hook, owner).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class DmcPropertyAttribute
        {
            public Expression<Func<ToolBrief, float?>> FloatExpression;

            public DmcPropertyAttribute(Expression<Func<ToolBrief, float?>> floatExpression)
            {
                FloatExpression = floatExpression;
            }

            /// <summary>
            /// Writes the Property expression for a nullable float column and uses one sequence
            /// number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)FloatExpression);
                return index + 1;
            }
        }

        internal sealed class NumericTitleFragment
        {
            public AttrRenderFragment render;
            public string TitleText;

            public NumericTitleFragment(AttrRenderFragment render, string titleText)
            {
                this.render = render;
                TitleText = titleText;
            }

            /// <summary>
            /// Uses the same pattern as TitleAttrRenderer: the inner fragment runs first, and then
            /// Title goes at the returned number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)TitleText);
                return next + 1;
            }
        }

        internal sealed class ContentRenderer
        {
            public object Content;

            public ContentRenderer(object content)
            {
                Content = content;
            }

            /// <summary>
            /// Adds any object as text content at index and returns index+1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class OptionalNodeInvoker
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public OptionalNodeInvoker(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Runs the node from sequence 0 with the owner component, or null when the option
                // is None.
                render.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        internal sealed class DmcCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public DmcCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<ToolBrief> ctx)
            {
                float? dmc = ctx.Item.Dmc;
                // Boxing a float? with no value gives null, and one with a value gives a boxed
                // float. Only a present value therefore matches the IFormattable branch.
                object boxed = dmc;
                string text;
                if (boxed is IFormattable formattable)
                {
                    // A present value is formatted with the invariant culture, so 12.5 renders as
                    // "12.5" even where the culture uses a decimal comma.
                    text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                else
                {
                    // This branch is reached only for an empty nullable, whose ToString returns
                    // "", so the cell renders empty text.
                    text = dmc.ToString() ?? "";
                }
                var node = new NodeRenderFragment(new ContentRenderer(text).Invoke);
                IComponent owner = Operators.DefaultArg(comp, (IComponent)null);
                return new RenderFragment(new OptionalNodeInvoker(node, FSharpOption<IComponent>.Some(owner)).Invoke);
            }
        }
    }
}
