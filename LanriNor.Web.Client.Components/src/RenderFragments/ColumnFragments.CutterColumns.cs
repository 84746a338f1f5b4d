/*
 * Builds three MudBlazor PropertyColumn components for a grid of ToolParts: a main-arc column that
 * shows a nullable double as text, and two columns that show nullable flags through an indicator.
 * Each column builder opens a column at the sequence number it is given and lets a chain of
 * attribute fragments fill in its attributes. It then adds its own CellTemplate, closes the column
 * and returns the next free sequence number so the caller can keep numbering. Cell templates read
 * the row from CellContext and carry the builder's component as an F# option, which is unwrapped
 * to the component or null when a cell renders.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Tool;

namespace RenderFragments
{
    internal static partial class ColumnFragments
    {
        /// <summary>
        /// Per-cell renderer for the main-arc column, created once per column build and holding the
        /// component that was passed to that build.
        /// </summary>
        internal sealed class MainArcCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public MainArcCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<ToolParts> ctx)
            {
                double? value = ctx.Item.partBrief.CmainArc;
                // Boxing a nullable that has a value gives a boxed double, which is IFormattable;
                // a null nullable boxes to null and falls through to the else branch.
                object boxed = value;
                string text;
                if (boxed is IFormattable formattable)
                {
                    // Invariant culture keeps the decimal separator fixed, so 2.5 renders as "2.5"
                    // even under a UI culture that would write "2,5".
                    text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                else
                {
                    // Reached only when CmainArc is null; Nullable.ToString then returns an empty
                    // string, so the cell stays blank.
                    text = value.ToString() ?? "";
                }
                NodeRenderFragment content = new NodeRenderFragment(new RadiusContentFragmentAlt(text).Invoke);
                // DefaultArg yields the wrapped component, or null when the option is None; the
                // value is wrapped again with Some on the next line.
                IComponent component = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new RadiusNodeRendererAlt(content, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class MainArcColumnBuilder
        {
            public Fun.Blazor.I18n.I18n Translator;

            public MainArcColumnBuilder(Fun.Blazor.I18n.I18n translator)
            {
                this.Translator = translator;
            }

            /// <summary>
            /// Opens the column at index, lets the titled fragment chain write attributes from
            /// index + 1, and puts CellTemplate at the number that chain returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolParts, double?>>(index);
                Expression<Func<ToolParts, double?>> property = x => x.partBrief.CmainArc;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new RadiusPropertyBindingAlt(property).Invoke);
                string title = Translator.tran("WT.DXSearch.Part.CMainArc", Array.Empty<object>());
                AttrRenderFragment titledAttr = new AttrRenderFragment(new RadiusTitledFragmentAlt(propertyAttr, title).Invoke);
                int next = titledAttr.Invoke(comp, builder, index + 1);
                // CellTemplate replaces the column's default cell content; each build makes a new
                // template object that captures comp.
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolParts>>(new MainArcCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                // Attributes are only valid between OpenComponent and CloseComponent, so every
                // attribute fragment above must run before this call.
                builder.CloseComponent();
                // The slot at next was used by CellTemplate, so the caller continues at next + 1.
                return next + 1;
            }
        }

        /// <summary>
        /// Attribute fragment that passes the stored expression to the column's Property parameter
        /// and uses exactly one sequence number.
        /// </summary>
        internal sealed class ActiveProperty
        {
            public Expression<Func<ToolParts, bool?>> PropertyExpression;

            public ActiveProperty(Expression<Func<ToolParts, bool?>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps another attribute fragment: it runs that fragment first, then writes Title at the
        /// number it returns, so the title always comes after the wrapped attributes.
        /// </summary>
        internal sealed class ActiveTitleRender
        {
            public AttrRenderFragment render;
            public string Title;

            public ActiveTitleRender(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                // Title used one slot, so the next free number is one past it.
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment, which takes a component, builder and start number, to the
        /// single-argument RenderFragment shape that cell content needs.
        /// </summary>
        internal sealed class ActiveIndicatorRender
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public ActiveIndicatorRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering restarts at 0 because each RenderFragment has its own sequence space;
                // the count the node returns is not needed here.
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Per-cell renderer for the active column; it builds a fresh indicator for each row.
        /// </summary>
        internal sealed class ActiveCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public ActiveCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<ToolParts> x)
            {
                // Uactiv is bool? on the part; an unset value shows as false.
                NodeRenderFragment indicator = LanriNor.Client.Share.BasicControls.boolIndicator(x.Item.partBrief.Uactiv.GetValueOrDefault());
                // When comp is None, this unwrap and the Some below give Some(null);
                // ActiveIndicatorRender unwraps it again, so the indicator receives either the
                // component or null.
                IComponent component = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new ActiveIndicatorRender(indicator, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        /// <summary>
        /// Builds the active-flag column from the property fragment, the title wrapper and the cell
        /// template above.
        /// </summary>
        internal sealed class ActiveColumnBuilder
        {
            public Fun.Blazor.I18n.I18n Translator;

            public ActiveColumnBuilder(Fun.Blazor.I18n.I18n translator)
            {
                this.Translator = translator;
            }

            /// <summary>
            /// With index 10, the column opens at 10, Property is written at 11, Title at 12 and
            /// CellTemplate at 13, and the method returns 14.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolParts, bool?>>(index);
                // Property takes an Expression rather than a compiled delegate, so the member
                // access is kept as an expression tree for the column.
                Expression<Func<ToolParts, bool?>> property = x => x.partBrief.Uactiv;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new ActiveProperty(property).Invoke);
                // The localized header is looked up once per column build, with no format
                // arguments.
                string title = Translator.tran("WT.Part.lblUActiv", Array.Empty<object>());
                AttrRenderFragment titledAttr = new AttrRenderFragment(new ActiveTitleRender(propertyAttr, title).Invoke);
                // The chain runs ActiveProperty first and then adds Title, so next is the slot
                // after Title.
                int next = titledAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolParts>>(new ActiveCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Same one-slot Property fragment as ActiveProperty, used for the cutter column.
        /// </summary>
        internal sealed class CutterProperty
        {
            public Expression<Func<ToolParts, bool?>> PropertyExpression;

            public CutterProperty(Expression<Func<ToolParts, bool?>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Same wrapper as ActiveTitleRender: it runs the wrapped fragment, then writes Title at
        /// the returned number.
        /// </summary>
        internal sealed class CutterTitleRender
        {
            public AttrRenderFragment render;
            public string Title;

            public CutterTitleRender(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Same adapter as ActiveIndicatorRender, used for cutter cells, and it also starts
        /// numbering at 0.
        /// </summary>
        internal sealed class CutterIndicatorRender
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public CutterIndicatorRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class CutterCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public CutterCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Builds a fresh indicator for each row from the cutter flag.
            /// </summary>
            internal RenderFragment Invoke(CellContext<ToolParts> x)
            {
                // Cutter is bool? on the part; an unset value shows as false.
                NodeRenderFragment indicator = LanriNor.Client.Share.BasicControls.boolIndicator(x.Item.partBrief.Cutter.GetValueOrDefault());
                // Unwrap and rewrap as in ActiveCellTemplate, so CutterIndicatorRender passes the
                // component or null.
                IComponent component = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new CutterIndicatorRender(indicator, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

        internal sealed class CutterColumnBuilder
        {
            public Fun.Blazor.I18n.I18n Translator;

            public CutterColumnBuilder(Fun.Blazor.I18n.I18n translator)
            {
                this.Translator = translator;
            }

            /// <summary>
            /// Uses the same numbering as the active column: with index 0, the column is at 0,
            /// Property 1, Title 2, CellTemplate 3, and the method returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolParts, bool?>>(index);
                Expression<Func<ToolParts, bool?>> property = x => x.partBrief.Cutter;
                AttrRenderFragment propertyAttr = new AttrRenderFragment(new CutterProperty(property).Invoke);
                string title = Translator.tran("WT.DXSearch.Part.Cutter", Array.Empty<object>());
                AttrRenderFragment titledAttr = new AttrRenderFragment(new CutterTitleRender(propertyAttr, title).Invoke);
                int next = titledAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<ToolParts>>(new CutterCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Returning next + 1 lets a caller place another column directly after this one
                // without reusing a sequence number.
                return next + 1;
            }
        }
    }
}
