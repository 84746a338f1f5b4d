/*
 * Builds MudBlazor PropertyColumn columns for a grid of LocationPlaceDuplo rows, each showing one
 * nullable float (CRadius, CmainArc or CArc) read through ToolDuploOrDefault.toolNrNavigation. A
 * column builder opens the column component and chains small writers, each of which adds one
 * attribute and returns the next free sequence number. It then attaches a CellTemplate and closes
 * the component. Cell renderers turn the row's value into invariant-culture text and emit it
 * through a node fragment whose sequence numbers start at 0.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments2
    {
        internal sealed partial class CRadiusColumnBuilder
        {
            /// <summary>
            /// Uses four sequence numbers and returns the next free one. With index 10:
            /// OpenComponent at 10, Property at 11, Title at 12, CellTemplate at 13, and 14 is
            /// returned. The title comes from the Translator member.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, float?>>(index);
                // Passed as an expression tree rather than a compiled delegate, because
                // PropertyColumn takes the Property attribute in this form.
                Expression<Func<LocationPlaceDuplo, float?>> property = place => place.ToolDuploOrDefault.toolNrNavigation.CRadius;
                var propertyFragment = new AttrRenderFragment(new MainArcPropertyWriter(property).Invoke);
                string title = Translator.tran("WT.Tool.cmtCRadius", Array.Empty<object>());
                var titledFragment = new AttrRenderFragment(new MainArcTitledRenderer(propertyFragment, title).Invoke);
                // Starts at index + 1 because OpenComponent already used index. The returned value
                // is where the CellTemplate attribute must go.
                int next = titledFragment.Invoke(comp, builder, index + 1);
                // Wrapped as an option so the cell template can later unwrap it with DefaultArg,
                // which yields null when no component is present.
                var component = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<LocationPlaceDuplo>>(new CRadiusCellTemplate(component).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Attribute writer that adds only the column's Property expression and advances the
        /// sequence by one.
        /// </summary>
        internal sealed class PropertyExpressionWriter
        {
            public Expression<Func<LocationPlaceDuplo, float?>> PropertyExpression;

            public PropertyExpressionWriter(Expression<Func<LocationPlaceDuplo, float?>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped fragment first and then adds Title at the number that fragment
        /// returned, so the two attributes never share a sequence number.
        /// </summary>
        internal sealed class TitledColumnRenderer
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledColumnRenderer(AttrRenderFragment render, string title)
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
        /// Writes a single content node and ignores the component argument.
        /// </summary>
        internal sealed class ContentWriter
        {
            public object Content;

            public ContentWriter(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment, which needs a component and a start index, into a plain
        /// RenderFragment over a RenderTreeBuilder.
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
                // Starts at 0 because each RenderFragment gets its own sequence numbering. A None
                // component is passed on as null.
                render.Invoke(Operators.DefaultArg(comp, null), tb, 0);
            }
        }

        internal sealed class MainArcCellRenderer
        {
            public FSharpOption<IComponent> comp;

            public MainArcCellRenderer(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Called once per row. It reads the value when the cell is rendered, not when the
            /// column is built.
            /// </summary>
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                float? mainArc = ctx.Item.ToolDuploOrDefault.toolNrNavigation.CmainArc;
                // The invariant culture keeps the decimal point fixed, so 2.5f shows as "2.5"
                // under any UI locale. A null value shows as an empty cell.
                string text = mainArc.HasValue ? mainArc.Value.ToString(CultureInfo.InvariantCulture) : "";
                var contentFragment = new NodeRenderFragment(new ContentWriter(text).Invoke);
                // Unwraps to null and rewraps as Some, so a None becomes Some(null) before it
                // reaches the node renderer.
                var component = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null));
                return new RenderFragment(new ComponentNodeRenderer(contentFragment, component).Invoke);
            }
        }

        internal sealed class MainArcColumnBuilder
        {
            /// <summary>
            /// Used only to look up the localized column title each time Invoke runs.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            public MainArcColumnBuilder(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Same layout as the CRadius builder: OpenComponent at index, then Property, Title and
            /// CellTemplate, returning index + 4. This one uses PropertyExpressionWriter and
            /// TitledColumnRenderer.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, float?>>(index);
                Expression<Func<LocationPlaceDuplo, float?>> property = place => place.ToolDuploOrDefault.toolNrNavigation.CmainArc;
                var propertyFragment = new AttrRenderFragment(new PropertyExpressionWriter(property).Invoke);
                string title = i18n.tran("WT.Tool.cmtCMainArc", Array.Empty<object>());
                var titledFragment = new AttrRenderFragment(new TitledColumnRenderer(propertyFragment, title).Invoke);
                int next = titledFragment.Invoke(comp, builder, index + 1);
                var component = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<LocationPlaceDuplo>>(new MainArcCellRenderer(component).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Used by the CRadius builder. It adds the Property attribute at the given index and
        /// returns index + 1.
        /// </summary>
        internal sealed class MainArcPropertyWriter
        {
            public Expression<Func<LocationPlaceDuplo, float?>> PropertyExpression;

            public MainArcPropertyWriter(Expression<Func<LocationPlaceDuplo, float?>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Used by the CRadius builder. It runs the inner fragment and then places Title at the
        /// number that fragment returned.
        /// </summary>
        internal sealed class MainArcTitledRenderer
        {
            public AttrRenderFragment render;
            public string Title;

            public MainArcTitledRenderer(AttrRenderFragment render, string title)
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
        /// Emits the CArc cell text as one content node.
        /// </summary>
        internal sealed class ArcContentWriter
        {
            public object Content;

            public ArcContentWriter(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the CArc content fragment from sequence 0, with a None component passed on as null.
        /// </summary>
        internal sealed class ArcNodeRenderer
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public ArcNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg(comp, null), tb, 0);
            }
        }

        internal sealed class ArcCellRenderer
        {
            public FSharpOption<IComponent> comp;

            public ArcCellRenderer(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Mirrors the main-arc cell renderer but reads CArc instead.
            /// </summary>
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                float? arc = ctx.Item.ToolDuploOrDefault.toolNrNavigation.CArc;
                // For example, a CArc of 90f becomes "90" and null becomes "", so empty cells
                // render no text.
                string text = arc.HasValue ? arc.Value.ToString(CultureInfo.InvariantCulture) : "";
                var contentFragment = new NodeRenderFragment(new ArcContentWriter(text).Invoke);
                var component = FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null));
                return new RenderFragment(new ArcNodeRenderer(contentFragment, component).Invoke);
            }
        }

        internal sealed partial class ArcColumnRenderer
        {
            /// <summary>
            /// Translator passed in through the constructor and kept for building the arc column.
            /// </summary>
            public Fun.Blazor.I18n.I18n Translator;

            public ArcColumnRenderer(Fun.Blazor.I18n.I18n translator)
            {
                Translator = translator;
            }
        }
    }
}
