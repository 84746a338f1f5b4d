/*
 * Builds MudBlazor PropertyColumn components for a data grid over ToolLists rows. Each column is
 * built by a small class that captures its inputs in fields and exposes an Invoke method. The
 * time, quantity, how and remark builders each open a column, set its Property from a LINQ
 * expression rebuilt from a serialized F# quotation, add a translated title, and close the column.
 * Each builder threads the Blazor sequence number through its calls and returns the next free one.
 * The time column also installs a CellTemplate that formats the row's seconds as a duration, and
 * the Filterable and Sortable wrappers add their attribute after another attribute fragment, at
 * the index that fragment returns.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using System;
using System.Linq.Expressions;
using LanriNor.Client;
using LanriNor.Client.Components.ToolList;
using LanriNor.Share;

namespace RenderFragments
{
    static partial class ColumnFactories
    {
        /// <summary>
        /// Adapts a NodeRenderFragment, which takes a component, a builder and a sequence number,
        /// to the one-argument shape of a Blazor RenderFragment by capturing the fragment and an
        /// optional component.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class OptionalComponentRender
        {
            /// <summary>
            /// The node fragment that Invoke runs against the builder it receives.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render;
            /// <summary>
            /// Optional component handed to render; None is passed on as null.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public OptionalComponentRender(global::Fun.Blazor.NodeRenderFragment render, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// Matches the RenderFragment delegate signature, so an instance's Invoke can be
            /// wrapped directly in a RenderFragment, as DurationCellTemplate does.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int _;
                // Operators.DefaultArg yields the wrapped component, or null for None. Numbering
                // starts at 0 because this fragment writes its own frames into tb. A
                // RenderFragment returns nothing, so the next sequence number that render reports
                // is not passed on.
                _ = render.Invoke(Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Supplies the CellTemplate of the time column: for each row MudBlazor calls Invoke with a
        /// CellContext and gets back a RenderFragment that shows the formatted duration.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class DurationCellTemplate
        {
            /// <summary>
            /// Component captured from the column builder and carried through to each cell's
            /// content fragment.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

            public DurationCellTemplate(FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Builds the content of one cell for a row. The row's time field is read as seconds,
            /// so 3725 becomes a TimeSpan of 1 h 2 min 5 s before Utils.FormatDuration formats it.
            /// TimeSpan.FromSeconds throws for NaN or values outside the TimeSpan range, so such a
            /// time fails this cell's render.
            /// </summary>
            internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Client.Components.ToolList.ToolLists> ctx)
            {
                // The text is formatted when the template is called for a cell, before the
                // returned fragment renders, so it reflects the row's value at that call.
                object durationText = Utils.FormatDuration(TimeSpan.FromSeconds(ctx.Item.time));
                // ContentRenderer receives the formatted text as an object and becomes a node
                // fragment; its numbering starts from the 0 that OptionalComponentRender passes.
                global::Fun.Blazor.NodeRenderFragment content = new global::Fun.Blazor.NodeRenderFragment(new ContentRenderer(durationText).Invoke);
                // comp is wrapped again as Some of its value or null, so a None here reaches
                // OptionalComponentRender as Some(null) and is unwrapped back to null; either way
                // content sees the same component or null.
                return new global::Microsoft.AspNetCore.Components.RenderFragment(new OptionalComponentRender(content, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null))).Invoke);
            }
        }

        /// <summary>
        /// Renders the time column: a double-valued PropertyColumn with a translated title and a
        /// CellTemplate that shows durations instead of raw numbers.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class TimeColumnBuilder
        {
            /// <summary>
            /// Translation service read on every Invoke, so the header text is looked up each time
            /// the column is built.
            /// </summary>
            public I18n i18n;

            public TimeColumnBuilder(I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Receives the first free sequence number, writes frames from there, and returns the
            /// next free one so the caller can keep numbering after it.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder columnBuilder = builder;
                // OpenComponent takes index itself, so every attribute below must use later
                // numbers. Attributes have to be added before CloseComponent, because Blazor
                // accepts an attribute only directly after an open frame or another attribute.
                columnBuilder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Components.ToolList.ToolLists, double>>(index);
                int index2 = index + 1;
                // The byte array is a serialized F# quotation, and the listed types are its type
                // table. FSharpExpr.Deserialize40 rebuilds it, Cast types it as a Func<ToolLists,
                // double> lambda, and LeafExpressionConverter turns it into the LINQ expression
                // that PropertyColumn takes as its Property. All of this runs on every Invoke.
                Expression<Func<ToolLists, double>> property = LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolLists, double>>(FSharpExpr.Cast<Func<ToolLists, double>>(FSharpExpr.Deserialize40(typeof(ColumnFactories), new Type[] { typeof(ToolLists), typeof(Func<,>), typeof(double), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 4, 84, 105, 109, 101, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 128, 253, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 128, 253, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 61, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0 })));
                // DoubleExpressionRenderer wraps the LINQ expression as an attribute fragment; it
                // is reached only through titledAttr below.
                AttrRenderFragment propertyAttr = new Fun.Blazor.AttrRenderFragment(new DoubleExpressionRenderer(property).Invoke);
                // No format arguments are passed to the translation.
                string title = i18n.tran("WT.ToolList.cmtTime", Array.Empty<object>());
                // TitleAttributeRenderer receives both the property fragment and the translated
                // title. The resulting fragment is the only one run before CellTemplate, so
                // whatever attributes it writes come right after OpenComponent.
                AttrRenderFragment titledAttr = new Fun.Blazor.AttrRenderFragment(new TitleAttributeRenderer(propertyAttr, title).Invoke);
                // nextIndex is wherever that fragment stopped; CellTemplate takes it so no
                // sequence number is reused.
                int nextIndex = titledAttr.Invoke(comp, columnBuilder, index2);
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder templateBuilder = columnBuilder;
                int templateIndex = nextIndex;
                string attrName = "CellTemplate";
                // The same component is wrapped as Some so DurationCellTemplate can hand it to
                // each cell's content.
                FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> someComp = FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The template is a RenderFragment<CellContext<ToolLists>>: MudBlazor supplies the
                // row context for each cell, and DurationCellTemplate.Invoke builds that cell's
                // fragment.
                templateBuilder.AddAttribute(templateIndex, attrName, new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Client.Components.ToolList.ToolLists>>(new DurationCellTemplate(someComp).Invoke));
                // CellTemplate used one slot, so the caller continues at nextIndex + 1.
                int result = nextIndex + 1;
                columnBuilder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Attribute fragment that sets a PropertyColumn's Property parameter to a double-valued
        /// selector; comp is not used.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class DoublePropertyAttribute
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<System.Func<ToolLists, double>> x;

            public DoublePropertyAttribute(global::System.Linq.Expressions.Expression<System.Func<ToolLists, double>> x)
            {
                this.x = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Writes exactly one attribute frame and reports the next index; for example,
                // index 6 writes Property at 6 and returns 7.
                builder.AddAttribute(index, "Property", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the quantity column: a double PropertyColumn with Property and Title and no cell
        /// template, so MudBlazor shows the value with its default cell rendering.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class QuantityColumnBuilder
        {
            public I18n i18n;

            public QuantityColumnBuilder(I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// With index 5: OpenComponent at 5, Property at 6 through DoublePropertyAttribute,
            /// Title at 7, then CloseComponent, and 8 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder columnBuilder = builder;
                columnBuilder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Components.ToolList.ToolLists, double>>(index);
                int index2 = index + 1;
                // Same quotation-to-LINQ conversion as the time column, from this column's own
                // serialized bytes, rebuilt on every call.
                Expression<Func<ToolLists, double>> property = LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolLists, double>>(FSharpExpr.Cast<Func<ToolLists, double>>(FSharpExpr.Deserialize40(typeof(ColumnFactories), new Type[] { typeof(ToolLists), typeof(Func<,>), typeof(double), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 12, 84, 111, 111, 108, 81, 117, 97, 110, 116, 105, 116, 121, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 129, 2, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 129, 2, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 69, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0 })));
                AttrRenderFragment propertyAttr = new Fun.Blazor.AttrRenderFragment(new DoublePropertyAttribute(property).Invoke);
                // The title is translated before the property fragment runs but written after it,
                // so Property comes before Title in the attribute frames.
                string title = i18n.tran("WT.ToolList.cmtToolQuantity", Array.Empty<object>());
                int nextIndex = propertyAttr.Invoke(comp, columnBuilder, index2);
                // Title is added directly, not through a fragment, at the index the property
                // fragment returned.
                columnBuilder.AddAttribute(nextIndex, "Title", title);
                int result = nextIndex + 1;
                columnBuilder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Same as DoublePropertyAttribute but for string-valued selectors; the how column uses it.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class StringPropertyAttribute
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<System.Func<ToolLists, string>> x;

            public StringPropertyAttribute(global::System.Linq.Expressions.Expression<System.Func<ToolLists, string>> x)
            {
                this.x = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // One frame is written at index, and index + 1 is returned.
                builder.AddAttribute(index, "Property", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the how column as a string PropertyColumn with Property and Title only.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class HowColumnBuilder
        {
            public I18n i18n;

            public HowColumnBuilder(I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Numbered as in the quantity column: from index n it opens at n, writes Property at
            /// n+1 and Title at n+2, and returns n+3.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder columnBuilder = builder;
                columnBuilder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Components.ToolList.ToolLists, string>>(index);
                int index2 = index + 1;
                // The Cast to Func<ToolLists, string> must agree with the value type of the
                // PropertyColumn opened above, or the Property parameter will not match the
                // column's type.
                Expression<Func<ToolLists, string>> property = LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolLists, string>>(FSharpExpr.Cast<Func<ToolLists, string>>(FSharpExpr.Deserialize40(typeof(ColumnFactories), new Type[] { typeof(ToolLists), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 3, 72, 111, 119, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 6, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 129, 6, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 60, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0 })));
                AttrRenderFragment propertyAttr = new Fun.Blazor.AttrRenderFragment(new StringPropertyAttribute(property).Invoke);
                string title = i18n.tran("WT.ToolList.cmtHow", Array.Empty<object>());
                int nextIndex = propertyAttr.Invoke(comp, columnBuilder, index2);
                columnBuilder.AddAttribute(nextIndex, "Title", title);
                int result = nextIndex + 1;
                columnBuilder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Property-attribute fragment for string selectors, used by the remark column; its Invoke
        /// works exactly like StringPropertyAttribute's.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class RemarkPropertyAttribute
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<System.Func<ToolLists, string>> x;

            public RemarkPropertyAttribute(global::System.Linq.Expressions.Expression<System.Func<ToolLists, string>> x)
            {
                this.x = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // One frame is written at index, and index + 1 is returned.
                builder.AddAttribute(index, "Property", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the remark column the same way as the how column; only the serialized selector
        /// and the translation key differ.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class RemarkColumnBuilder
        {
            public I18n i18n;

            public RemarkColumnBuilder(I18n i18n)
            {
                this.i18n = i18n;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder columnBuilder = builder;
                columnBuilder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Components.ToolList.ToolLists, string>>(index);
                int index2 = index + 1;
                Expression<Func<ToolLists, string>> property = LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolLists, string>>(FSharpExpr.Cast<Func<ToolLists, string>>(FSharpExpr.Deserialize40(typeof(ColumnFactories), new Type[] { typeof(ToolLists), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 3, 82, 101, 109, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 10, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 129, 10, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 60, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0 })));
                AttrRenderFragment propertyAttr = new Fun.Blazor.AttrRenderFragment(new RemarkPropertyAttribute(property).Invoke);
                string title = i18n.tran("WT.ToolList.cmtRem", Array.Empty<object>());
                int nextIndex = propertyAttr.Invoke(comp, columnBuilder, index2);
                // Title goes at the index after Property, so from index n the column uses n
                // through n+2 and returns n+3.
                columnBuilder.AddAttribute(nextIndex, "Title", title);
                int result = nextIndex + 1;
                columnBuilder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Property-attribute fragment for a selector that returns an optional F# list of
        /// RCHistory; a PropertyColumn it feeds must use that option type as its value type
        /// argument.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class HistoryPropertyAttribute
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Linq.Expressions.Expression<System.Func<ToolLists, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<RCHistory>>>> x;

            public HistoryPropertyAttribute(global::System.Linq.Expressions.Expression<System.Func<ToolLists, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<RCHistory>>>> x)
            {
                this.x = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // One frame is written at index, and index + 1 is returned.
                builder.AddAttribute(index, "Property", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Decorates another attribute fragment with a Filterable parameter: the inner fragment
        /// runs first, then Filterable is written at the index it returned.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class FilterableWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool? x;

            public FilterableWrapper(Fun.Blazor.AttrRenderFragment render, bool? x)
            {
                this.render = render;
                this.x = x;
            }

            /// <summary>
            /// If render starts at 3 and writes one attribute, Filterable goes at 4 and 5 is
            /// returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int nextIndex;
                nextIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(nextIndex, "Filterable", x);
                return nextIndex + 1;
            }
        }

        /// <summary>
        /// Same decorator shape as FilterableWrapper, for the Sortable parameter. The two can be
        /// stacked: Sortable around Filterable around a property fragment, starting at 1, gives
        /// Property 1, Filterable 2, Sortable 3, and returns 4.
        /// </summary>
        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed class SortableWrapper
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool? x;

            public SortableWrapper(Fun.Blazor.AttrRenderFragment render, bool? x)
            {
                this.render = render;
                this.x = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int nextIndex;
                // The inner fragment must run first so Sortable lands after its attributes and the
                // numbers keep increasing.
                nextIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(nextIndex, "Sortable", x);
                return nextIndex + 1;
            }
        }

        [global::System.SerializableAttribute()]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        sealed partial class RenderHolder
        {
            /// <summary>
            /// Attribute fragment captured at construction, so it can later be invoked with a
            /// component, a builder and a starting index.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public RenderHolder(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
        }
    }
}
