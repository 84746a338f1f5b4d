/*
 * Builds three MudBlazor PropertyColumn definitions for a grid of SitePartMinStockBrief rows: two
 * nullable-boolean columns and one nullable-date column. Each is written into a RenderTreeBuilder
 * through Fun.Blazor-style delegates. Each column builder opens the column and turns a serialized
 * F# quotation into a LINQ expression for its Property parameter. It then wraps that property
 * fragment in a fragment that adds a localized Title, attaches a per-row CellTemplate, and closes
 * the component. The small closure classes hold captured values (an expression, a title, an
 * optional owning component, a rendered node) and expose Invoke methods with the fragment shape:
 * they take a component, a builder and a sequence number, write frames, and return the next free
 * sequence number.
 */
namespace App.Ordering
{
    using System;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using Fun.Blazor;
    using Fun.Blazor.I18n;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Linq.RuntimeHelpers;
    using Microsoft.FSharp.Quotations;
    using MudBlazor;
    using LanriNor.Client.Logistics.Analysis;
    using LanriNor.Client.Share;
    using LanriNor.Share.Tool;

    internal static partial class ColumnFactory
    {
        internal sealed partial class ActivColumnBuilder
        {
            /// <summary>
            /// Writes the whole column in one call, in the order the builder requires: open the
            /// component, add attributes, then close it. For index 5, the component opens at 5, the
            /// Property attribute goes at 6 and Title at 7, CellTemplate takes 8, and 9 is returned
            /// for the caller's next frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The column is typed on the row type and bool?, so the expression built below
                // must have exactly that Func shape or the cast and conversion will not match.
                builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, bool?>>(index);
                int next;
                // Attribute sequence numbers start one past the component's own frame, because the
                // OpenComponent frame already used index.
                int start = index + 1;
                AttrRenderFragment titled;
                AttrRenderFragment property;
                // The byte blob is a serialized quotation that is read against the type array
                // passed beside it, so the two must change together. The result is cast to the
                // typed Func and converted to a LINQ expression tree, because PropertyColumn's
                // Property parameter takes an expression rather than a plain delegate.
                Expression<Func<SitePartMinStockBrief, bool?>> expression = LeafExpressionConverter.QuotationToLambdaExpression<Func<SitePartMinStockBrief, bool?>>(
                    FSharpExpr.Cast<Func<SitePartMinStockBrief, bool?>>(
                        FSharpExpr.Deserialize40(
                            typeof(ColumnFactory),
                            new Type[] { typeof(SitePartMinStockBrief), typeof(PartBrief), typeof(Func<,>), typeof(Nullable<>), typeof(bool), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) },
                            Array.Empty<Type>(),
                            Array.Empty<FSharpExpr>(),
                            new byte[]
                            {
                                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49,
                                1, 6, 85, 97, 99, 116, 105, 118,
                                1, 4, 80, 97, 114, 116, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56,
                                1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                                1, 103,
                                67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
                                67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
                                80, 114, 111, 100, 117, 99, 116, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92,
                                65, 110, 97, 108, 121, 115, 105, 115, 92,
                                83, 105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116, 111, 99, 107, 84, 97, 98, 108, 101, 46, 102, 115,
                                0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0,
                                1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0,
                                1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
                                1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0,
                                1, 0, 12, 13, 1, 1, 2, 10, 1, 0, 0, 0,
                                1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
                                1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0,
                                1, 0, 20, 128, 217, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 40, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 128, 217, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 64, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
                            })));
                // The property fragment only knows how to add the Property attribute; wrapping it
                // next lets the Title be appended right after it in one chained call.
                property = new AttrRenderFragment(new ColumnFactory.ActiveSelector(expression).Invoke);
                // The column header text is looked up by localization key through the static
                // localizer, unlike the other two builders, which use their captured i18n field.
                string title = Localizer.tran("WT.Part.lblUActiv", Array.Empty<object>());
                titled = new AttrRenderFragment(new ColumnFactory.TitledFragment(property, title).Invoke);
                // Running the titled fragment writes both Property and Title starting at start,
                // and its return value is the first sequence number still unused.
                int afterTitle = titled.Invoke(comp, builder, start);
                RenderTreeBuilder target = builder;
                int sequence = afterTitle;
                string attributeName = "CellTemplate";
                // The rendering component is wrapped as an option so the cell template can later
                // pass it, or null, into the node fragments it renders.
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                // The template is a RenderFragment over CellContext, so the grid calls it once per
                // row to produce that row's cell content.
                target.AddAttribute(sequence, attributeName, new RenderFragment<CellContext<SitePartMinStockBrief>>(new ColumnFactory.ActiveIndicatorCell(owner).Invoke));
                // The value returned is one past the CellTemplate frame; the closing frame takes
                // no sequence number of its own.
                next = afterTitle + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Holds a bool? property expression and writes it as the column's Property attribute when
        /// invoked, using one sequence number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NullableBoolPropertyExpression
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<SitePartMinStockBrief, bool?>> Expression;

            public NullableBoolPropertyExpression(Expression<Func<SitePartMinStockBrief, bool?>> x)
            {
                this.Expression = x;
            }

            /// <summary>
            /// Adds the stored expression under the "Property" name at index and returns index + 1,
            /// so a following fragment can continue without overlapping.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", this.Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Chains an inner attribute fragment with a Title attribute, so one call produces both
        /// attributes with consecutive sequence numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitledRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Title;

            public TitledRenderFragment(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Title = x;
            }

            /// <summary>
            /// The inner fragment runs first and the Title goes at the number it returns. For
            /// example, starting at 6 with the property fragment, Property lands at 6, Title at 7,
            /// and 8 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", this.Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment, which needs a component and a starting sequence number,
        /// into the plain RenderFragment signature that Blazor content expects.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class BoolIndicatorRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            /// <summary>
            /// Owning component as an F# option; None is represented as null, which is why the
            /// static get_IsSome check is used rather than an instance call.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public BoolIndicatorRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// The node fragment starts at 0 because it writes into the fragment's own builder. The
            /// number it returns is not needed, since nothing else is written after it.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // When the option is None, or is Some wrapping null, the node fragment receives a
                // null component.
                int next = this.render.Invoke(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null, tb, 0);
            }
        }

        /// <summary>
        /// Per-row cell template for the CutterColumnBuilder column: it turns a row into a boolean
        /// indicator fragment bound to the owning component.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CutterCellTemplate
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public CutterCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Called by the grid for each row. It reads the flag from the row's partBrief
            /// directly, so every row's partBrief must be set.
            /// </summary>
            internal RenderFragment Invoke(CellContext<SitePartMinStockBrief> x)
            {
                // GetValueOrDefault maps a missing value to false, so a row whose flag is null
                // shows the same indicator as one that is explicitly false.
                NodeRenderFragment indicator = BasicControls.boolIndicator(x.Item.partBrief.Cutter.GetValueOrDefault());
                // Unwraps and re-wraps the owner as Some, which keeps a null owner as null once
                // the renderer unwraps it again.
                IComponent owner = FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null;
                FSharpOption<IComponent> ownerOption = FSharpOption<IComponent>.Some(owner);
                // A fresh renderer is created for every row, so rows share no rendering state.
                return new RenderFragment(new ColumnFactory.BoolIndicatorRenderer(indicator, ownerOption).Invoke);
            }
        }

        /// <summary>
        /// Builds the second nullable-boolean column. It has the same structure as
        /// ActivColumnBuilder but uses the captured i18n for its title and its own closure classes
        /// for Property, Title and the cell.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CutterColumnBuilder
        {
            /// <summary>
            /// Localizer captured when the builder is created; it is used for the column header
            /// each time the column renders.
            /// </summary>
            public I18n i18n;

            public CutterColumnBuilder(I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Same sequence-number layout as the first builder: the component at index, Property
            /// at index + 1, Title at index + 2 and CellTemplate at index + 3, returning index + 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, bool?>>(index);
                int next;
                int start = index + 1;
                AttrRenderFragment titled;
                AttrRenderFragment property;
                // Same deserialize-cast-convert pipeline as the first column, with its own blob;
                // the type array must stay aligned with that blob.
                Expression<Func<SitePartMinStockBrief, bool?>> expression = LeafExpressionConverter.QuotationToLambdaExpression<Func<SitePartMinStockBrief, bool?>>(
                    FSharpExpr.Cast<Func<SitePartMinStockBrief, bool?>>(
                        FSharpExpr.Deserialize40(
                            typeof(ColumnFactory),
                            new Type[] { typeof(SitePartMinStockBrief), typeof(PartBrief), typeof(Func<,>), typeof(Nullable<>), typeof(bool), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) },
                            Array.Empty<Type>(),
                            Array.Empty<FSharpExpr>(),
                            new byte[]
                            {
                                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49,
                                1, 6, 67, 117, 116, 116, 101, 114,
                                1, 4, 80, 97, 114, 116, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56,
                                1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                                1, 103,
                                67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
                                67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
                                80, 114, 111, 100, 117, 99, 116, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92,
                                65, 110, 97, 108, 121, 115, 105, 115, 92,
                                83, 105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116, 111, 99, 107, 84, 97, 98, 108, 101, 46, 102, 115,
                                0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0,
                                1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0,
                                1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
                                1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0,
                                1, 0, 12, 13, 1, 1, 2, 10, 1, 0, 0, 0,
                                1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
                                1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0,
                                1, 0, 20, 128, 222, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 40, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 128, 222, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 64, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
                            })));
                // The expression is captured in the bool? property holder so it is added as the
                // Property attribute at start.
                property = new AttrRenderFragment(new ColumnFactory.NullableBoolPropertyExpression(expression).Invoke);
                // Header text comes from the builder's own i18n instance rather than the static
                // localizer.
                string title = i18n.tran("WT.DXSearch.Part.Cutter", Array.Empty<object>());
                titled = new AttrRenderFragment(new ColumnFactory.TitledRenderFragment(property, title).Invoke);
                // Writes Property and Title and yields the next free sequence number, which is
                // used for CellTemplate.
                int afterTitle = titled.Invoke(comp, builder, start);
                RenderTreeBuilder target = builder;
                int sequence = afterTitle;
                string attributeName = "CellTemplate";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                // The per-row template renders the boolean indicator for each row, passing along
                // the option-wrapped rendering component.
                target.AddAttribute(sequence, attributeName, new RenderFragment<CellContext<SitePartMinStockBrief>>(new ColumnFactory.CutterCellTemplate(owner).Invoke));
                // Returns one past the CellTemplate frame so the enclosing builder can keep
                // numbering from there.
                next = afterTitle + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// DateTime? counterpart of the boolean property holder, used by the date column builder to
        /// add its Property attribute.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NullableDatePropertyExpression
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<SitePartMinStockBrief, DateTime?>> Expression;

            public NullableDatePropertyExpression(Expression<Func<SitePartMinStockBrief, DateTime?>> x)
            {
                this.Expression = x;
            }

            /// <summary>
            /// Adds the date expression under "Property" at index and returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", this.Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Same chaining as TitledRenderFragment but typed for use in the date column: inner
        /// attribute first, then Title at the number it returns.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DateTitledRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Title;

            public DateTitledRenderFragment(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Title = x;
            }

            /// <summary>
            /// Given index 6 and a one-attribute inner fragment, the inner attribute lands at 6,
            /// Title at 7, and 8 comes back.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", this.Title);
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an arbitrary object as a single content frame in the attribute-fragment shape.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ContentRenderer(object x)
            {
                this.Content = x;
            }

            /// <summary>
            /// Writes the object as content at index and uses exactly one sequence number,
            /// returning index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Same adapter as BoolIndicatorRenderer: it turns a NodeRenderFragment plus an optional
        /// owner into a plain RenderFragment body.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalComponentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// A None owner becomes a null component; numbering starts at 0 inside the fragment's
            /// own builder, and the returned count is not used.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int next = this.render.Invoke(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null, tb, 0);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ModifiedCellHolder
        {
            /// <summary>
            /// Rendering component captured for the date column's per-row template, stored in the
            /// same option form as the other cell templates.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            /// <summary>
            /// Receives Some(comp) from ModifiedColumnBuilder, so the owner is available when each
            /// row's cell is produced.
            /// </summary>
            public ModifiedCellHolder(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }
        }

        /// <summary>
        /// Builds the nullable-date column: a DateTime?-typed PropertyColumn with a localized title
        /// and a per-row CellTemplate.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ModifiedColumnBuilder
        {
            public I18n i18n;

            public ModifiedColumnBuilder(I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Follows the same frame order as the boolean builders. Changing the generic argument
            /// here means the expression and its holder must change to the same DateTime? shape.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, DateTime?>>(index);
                int next;
                int start = index + 1;
                AttrRenderFragment titled;
                AttrRenderFragment property;
                // The type array here lists DateTime instead of bool, matching the DateTime?
                // result type the blob is cast to.
                Expression<Func<SitePartMinStockBrief, DateTime?>> expression = LeafExpressionConverter.QuotationToLambdaExpression<Func<SitePartMinStockBrief, DateTime?>>(
                    FSharpExpr.Cast<Func<SitePartMinStockBrief, DateTime?>>(
                        FSharpExpr.Deserialize40(
                            typeof(ColumnFactory),
                            new Type[] { typeof(SitePartMinStockBrief), typeof(PartBrief), typeof(Func<,>), typeof(Nullable<>), typeof(DateTime), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) },
                            Array.Empty<Type>(),
                            Array.Empty<FSharpExpr>(),
                            new byte[]
                            {
                                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49,
                                1, 6, 85, 109, 100, 97, 116, 101,
                                1, 4, 80, 97, 114, 116, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56,
                                1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
                                1, 103,
                                67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
                                67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
                                80, 114, 111, 100, 117, 99, 116, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92,
                                65, 110, 97, 108, 121, 115, 105, 115, 92,
                                83, 105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116, 111, 99, 107, 84, 97, 98, 108, 101, 46, 102, 115,
                                0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0,
                                1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0,
                                1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
                                1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0,
                                1, 0, 12, 13, 1, 1, 2, 10, 1, 0, 0, 0,
                                1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
                                1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0,
                                1, 0, 20, 128, 228, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 40, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 128, 228, 1, 1, 2, 12, 1, 0, 0, 0,
                                1, 0, 20, 64, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
                            })));
                property = new AttrRenderFragment(new ColumnFactory.NullableDatePropertyExpression(expression).Invoke);
                // Header text is resolved through the captured i18n instance each time the column
                // renders.
                string title = i18n.tran("WT.Part.cmtModified", Array.Empty<object>());
                titled = new AttrRenderFragment(new ColumnFactory.DateTitledRenderFragment(property, title).Invoke);
                int afterTitle = titled.Invoke(comp, builder, start);
                RenderTreeBuilder target = builder;
                int sequence = afterTitle;
                string attributeName = "CellTemplate";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                // CellTemplate gets a per-row delegate from ModifiedCellHolder, which carries the
                // option-wrapped rendering component.
                target.AddAttribute(sequence, attributeName, new RenderFragment<CellContext<SitePartMinStockBrief>>(new ColumnFactory.ModifiedCellHolder(owner).Invoke));
                next = afterTitle + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Another DateTime? property holder with the same behaviour as
        /// NullableDatePropertyExpression: it adds the expression as "Property" and advances the
        /// sequence by one.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DatePropertyHolder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<SitePartMinStockBrief, DateTime?>> Expression;

            public DatePropertyHolder(Expression<Func<SitePartMinStockBrief, DateTime?>> x)
            {
                this.Expression = x;
            }

            /// <summary>
            /// Adds the expression at index and returns index + 1, so a chained Title fragment can
            /// follow it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", this.Expression);
                return index + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class TitledDateRenderFragment
        {
            /// <summary>
            /// Inner attribute fragment that this title wrapper runs before adding its own Title.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Title;

            /// <summary>
            /// Captures the inner fragment and the title text together so both attributes can be
            /// written in one chained call.
            /// </summary>
            public TitledDateRenderFragment(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Title = x;
            }
        }
    }
}
