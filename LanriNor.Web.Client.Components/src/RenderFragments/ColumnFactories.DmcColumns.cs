/*
 * Builds MudBlazor data-grid columns for ToolList.ToolLists rows: two numeric columns (Dmc and
 * CLength) and one text column (OldName), each read from the row's toolNrNavigation. A column
 * builder opens a PropertyColumn and runs a chain of attribute fragments. Each fragment writes at
 * the sequence number it is given and returns the next free one, so Property, Title and
 * CellTemplate are written in that order before the component is closed. Cell factories turn each
 * row's CellContext into a RenderFragment. The numeric factories format the value with the
 * invariant culture and show an empty string when there is no value. The host component is passed
 * around as an FSharpOption and unwrapped to null when absent.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Tool;
using ToolList = LanriNor.Client.Components.ToolList;
namespace RenderFragments{
    internal static partial class ColumnFactories
    {
        /// <summary>
        /// Attribute fragment that decorates another fragment. It runs the wrapped fragment first,
        /// then writes a Title attribute at whatever sequence number that fragment hands back.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DmcTitledFragment
        {
            /// <summary>
            /// Inner fragment that runs before Title is written; its return value decides which
            /// sequence number Title gets.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  Fun.Blazor.AttrRenderFragment render;

            /// <summary>
            /// Already-translated heading text, written unchanged as the column's Title parameter.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  string Title;

            public DmcTitledFragment(Fun.Blazor.AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title  = title;
            }

            /// <summary>
            /// Example: with index 6, if the inner fragment returns 7, Title is written at 7 and 8
            /// is returned for the next attribute. Because of this threading, wrappers can be
            /// nested without their sequence numbers colliding.
            /// </summary>
            internal  int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Title", (object)this.Title);
                return a + 1;
            }
        }

        /// <summary>
        /// Node fragment that emits one value as plain text content and consumes exactly one
        /// sequence number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ObjectContent
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  object Value;

            public ObjectContent(object value) { this.Value = value; }

            /// <summary>
            /// The component argument is ignored; only the builder and index are used, and index +
            /// 1 is returned.
            /// </summary>
            internal  int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment shape (a void callback on a
        /// RenderTreeBuilder), so it can be returned from a CellTemplate.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DmcNodeFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  Fun.Blazor.NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  FSharpOption<IComponent> comp;

            public DmcNodeFragment(Fun.Blazor.NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp   = comp;
            }

            internal  void Invoke(RenderTreeBuilder tb)
            {
                // Starts at sequence 0 because each RenderFragment gets its own sequence space
                // inside the grid cell. The returned next index is discarded because nothing is
                // rendered after it.
                int a = this.render.Invoke(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null, tb, 0);
            }
        }

        /// <summary>
        /// Per-row factory for the Dmc column's CellTemplate. It captures the host component so the
        /// node fragment it returns can receive it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DmcCellFactory
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  FSharpOption<IComponent> comp;

            public DmcCellFactory(FSharpOption<IComponent> comp) { this.comp = comp; }

            internal  RenderFragment Invoke(CellContext<ToolList.ToolLists> ctx)
            {
                // Reads the nullable float from the row's related toolNrNavigation object.
                float? dmc = ctx.Item.toolNrNavigation.Dmc;
                object boxed = dmc;
                // Boxing a float? that has a value yields a boxed float, which is IFormattable, so
                // 12.5f becomes "12.5" even under a culture whose decimal separator is a comma. An
                // empty float? boxes to null, so the fallback ToString() on the nullable runs and
                // yields "".
                string text = boxed is IFormattable formattable
                    ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                    : dmc.ToString() ?? "";
                // The text is wrapped in a one-value content fragment and rendered by
                // DmcNodeFragment below.
                NodeRenderFragment nodeRenderFragment =
                    new NodeRenderFragment(new ObjectContent((object)text).Invoke);
                
                // The option is rebuilt from the captured one. A missing component becomes
                // Some(null), and DmcNodeFragment still ends up passing null to the render call.
                return new RenderFragment(new DmcNodeFragment(nodeRenderFragment,
                    FSharpOption<IComponent>.Some(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null)).Invoke);
            }
        }

        /// <summary>
        /// Renders the whole Dmc column as a PropertyColumn&lt;ToolLists, float?&gt;, with a
        /// translated title and the DmcCellFactory cell template.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DmcColumnBuilder
        {
            /// <summary>
            /// Translation source for the column heading; it is read on every Invoke, so the title
            /// follows the translator's current state at render time.
            /// </summary>
            public  Fun.Blazor.I18n.I18n Translator;

            public DmcColumnBuilder(Fun.Blazor.I18n.I18n i18n) { this.Translator = i18n; }

            /// <summary>
            /// Opens the column at index and fills it from index + 1 onward. It returns the first
            /// sequence number after the column so the caller can keep adding siblings.
            /// </summary>
            internal  int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolList.ToolLists, float?>>
                    (index);
                int num1;
                // The component itself takes index, so its attributes start one higher.
                int num2 = index + 1;

                // The column's property selector, a ToolLists-to-float? lambda, is rebuilt on
                // every Invoke. It is deserialized from the embedded quotation and converted into
                // a LINQ expression tree, which is the form PropertyColumn's Property parameter
                // takes.
                Expression<Func<ToolList.ToolLists, float?>> selector =
                    Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression
                        (Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<ToolList.ToolLists, float?>>
                            (Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFactories),
                                new Type[] { typeof(ToolList.ToolLists), typeof(ToolBrief), typeof(Func<,>), typeof(Nullable<>), typeof(float),
                                    typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) },
                                Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(),
                                new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 3, 68, 109, 99, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0, 1, 0, 12, 13, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 129, 68, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 129, 68, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 77, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0 })));

                // The selector goes to NumericPropertyFragment; its Invoke runs first in the
                // chain, inside DmcTitledFragment.
                Fun.Blazor.AttrRenderFragment nextFragment =
                    new Fun.Blazor.AttrRenderFragment(new NumericPropertyFragment(selector).Invoke);

                // Looks up the heading by key with no format arguments.
                string title = this.Translator.tran("WT.Tool.cmtDMC", Array.Empty<object>());
                Fun.Blazor.AttrRenderFragment nextFragment2 =
                    new Fun.Blazor.AttrRenderFragment(new DmcTitledFragment(nextFragment, title).Invoke);
                    
                // Runs the chain starting at num2. nextIndex is the first sequence number after
                // the Title attribute.
                int nextIndex = nextFragment2.Invoke(comp, builder, num2);
                // CellTemplate must come after the chained attributes and before CloseComponent,
                // because component attributes can only be added while the component is open.
                builder.AddAttribute(nextIndex, "CellTemplate",
                    (object)new RenderFragment<MudBlazor.CellContext<ToolList.ToolLists>>(new DmcCellFactory(FSharpOption<IComponent>
                            .Some(comp)).Invoke));
                
                // Example: with index 5 and a selector fragment that uses one number, the column
                // opens at 5, Property is at 6, Title at 7, CellTemplate at 8, and 9 is returned.
                num1 = nextIndex + 1;
                builder.CloseComponent();
                return num1;
            }
        }

        /// <summary>
        /// Attribute fragment that sets a string-typed column's Property parameter to the stored
        /// selector expression, using one sequence number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class StringPropertyExpression
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  Expression<Func<ToolList.ToolLists, string>> Expression;

            public StringPropertyExpression(Expression<Func<ToolList.ToolLists, string>> expression) { this.Expression = expression; }

            internal  int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Passed as object so the builder stores the expression itself, which
                // PropertyColumn uses to read each row's value.
                builder.AddAttribute(index, "Property", (object)this.Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Same wrapping as DmcTitledFragment: the inner fragment runs first, then Title is written
        /// at the returned index, and that index + 1 is returned.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class OldNameTitledFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  Fun.Blazor.AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  string Title;

            public OldNameTitledFragment(Fun.Blazor.AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title  = title;
            }

            internal  int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Title", (object)this.Title);
                return a + 1;
            }
        }


        /// <summary>
        /// Cell content for the OldName column: one element holding the row's OldName text.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class OldNameSpanContent
        {
            public CellContext<ToolList.ToolLists> ctx;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  FSharpOption<IComponent> comp;

            public OldNameSpanContent(MudBlazor.CellContext<LanriNor.Client.Components.ToolList.ToolLists> ctx, FSharpOption<IComponent> comp)
            {
                this.ctx  = ctx;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The element name is taken from the Fun.Blazor DSL's span builder rather than
                // written as a literal.
                tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);

                // OldName is a plain string, so unlike the numeric cells no culture formatting is
                // applied here.
                string str = ctx.Item.toolNrNavigation.OldName;
                // Sequence numbers 0 and 1 are fixed because this fragment renders into its own
                // sequence space.
                tb.AddContent(1, str);
                tb.CloseElement();
            }
        }

        /// <summary>
        /// Per-row factory for the OldName column's CellTemplate; it captures the host component
        /// the same way the numeric factories do.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class OldNameCellFactory
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  FSharpOption<IComponent> comp;

            public OldNameCellFactory(FSharpOption<IComponent> comp) { this.comp = comp; }

            internal  RenderFragment Invoke(CellContext<ToolList.ToolLists> ctx)
            {
                // Each call builds a fresh fragment bound to that row's context, so every cell
                // renders its own row.
                return new RenderFragment(new OldNameSpanContent(ctx,
                    FSharpOption<IComponent>.Some(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null)).Invoke);
            }
        }

        /// <summary>
        /// Renders the OldName column as a PropertyColumn&lt;ToolLists, string&gt; with a
        /// translated title and the span-based cell template.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class OldNameColumnBuilder
        {
            public  Fun.Blazor.I18n.I18n Translator;

            public OldNameColumnBuilder(Fun.Blazor.I18n.I18n i18n) { this.Translator = i18n; }

            /// <summary>
            /// Example: with index 3, the column opens at 3, Property is at 4, Title at 5,
            /// CellTemplate at 6, and 7 is returned to the caller.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<ToolList.ToolLists, string>>(index);
                int num1;
                int num2 = index + 1;

                // As in the Dmc column, a ToolLists-to-string selector is deserialized from the
                // embedded quotation and converted into an expression tree on every call.
                Expression<Func<ToolList.ToolLists, string>> expr_01 =
                    Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression
                        (Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<ToolList.ToolLists, string>>
                            (Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFactories),
                                new Type[] { typeof(ToolList.ToolLists), typeof(ToolBrief), typeof(Func<,>), typeof(string),
                                    typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) },
                                Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(),
                                new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 7, 79, 108, 100, 78, 97, 109, 101, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 100, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84, 111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 74, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 129, 74, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 81, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })));
                
                // Innermost link of the chain; it writes Property at the index it is given.
                Fun.Blazor.AttrRenderFragment propertyFragment =
                    new Fun.Blazor.AttrRenderFragment(new StringPropertyExpression(expr_01).Invoke);

                // Heading text for the column, looked up by key with no format arguments.
                string str = this.Translator.tran("WT.Tool.cmtOldName", Array.Empty<object>());

                Fun.Blazor.AttrRenderFragment titleFragment =
                    new Fun.Blazor.AttrRenderFragment(new OldNameTitledFragment(propertyFragment, str).Invoke);

                // index1 is the first free number after Property and Title.
                int index1 = titleFragment.Invoke(comp, builder, num2);
                RenderTreeBuilder renderTreeBuilder = builder;
                int seq = index1;
                string str1 = "CellTemplate";
                
                // The host component is wrapped so the cell factory can forward it to each row's
                // fragment.
                FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
                
                // The template is built once per column render; MudBlazor calls it once for each
                // row cell.
                RenderFragment<CellContext<ToolList.ToolLists>> template = new (new OldNameCellFactory(some).Invoke);
                renderTreeBuilder.AddAttribute(seq, str1, (object)template);

                // Every attribute is written before CloseComponent, and the number after
                // CellTemplate is returned.
                num1 = index1 + 1;
                builder.CloseComponent();
                return num1;
            }
        }

        /// <summary>
        /// Attribute fragment that writes a float?-typed selector into Property and consumes one
        /// sequence number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FloatPropertyExpression
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  Expression<Func<ToolList.ToolLists, float?>> Expression;

            public FloatPropertyExpression(Expression<Func<ToolList.ToolLists, float?>> expression) { this.Expression = expression; }

            internal  int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)this.Expression);
                return index + 1;
            }
        }

        /// <summary>
        /// Same title-wrapping pattern as the other titled fragments: the wrapped fragment runs
        /// first, then Title goes at its returned index.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TitleFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  Fun.Blazor.AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  string Title;

            public TitleFragment(Fun.Blazor.AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title  = title;
            }

            internal  int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Title", (object)this.Title);
                return a + 1;
            }
        }

        /// <summary>
        /// One-value text content fragment; it ignores the component argument and returns index +
        /// 1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ValueContent
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  object Value;

            public ValueContent(object value) { this.Value = value; }

            internal  int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts the CLength node fragment to Blazor's RenderFragment, rendering from sequence 0
        /// in the cell's own sequence space.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LengthNodeFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  Fun.Blazor.NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  FSharpOption<IComponent> comp;

            public LengthNodeFragment(Fun.Blazor.NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp   = comp;
            }

            internal  void Invoke(RenderTreeBuilder tb)
            {
                // A missing component is passed as null; the returned sequence number is dropped
                // because nothing follows in the cell.
                int a = this.render.Invoke(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null, tb, 0);
            }
        }

        /// <summary>
        /// Per-row factory for the CLength cell template; it applies the same invariant formatting
        /// as DmcCellFactory.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LengthCellFactory
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public  FSharpOption<IComponent> comp;

            public LengthCellFactory(FSharpOption<IComponent> comp) { this.comp = comp; }

            internal  RenderFragment Invoke(CellContext<ToolList.ToolLists> ctx)
            {
                // Reads the row's nullable CLength from its toolNrNavigation object.
                float? length = ctx.Item.toolNrNavigation.CLength;
                object boxed = length;
                // A value such as 3.25f renders as "3.25" regardless of the current culture; an
                // empty value boxes to null and ends up as "".
                string text = boxed is IFormattable formattable
                    ? formattable.ToString(null, CultureInfo.InvariantCulture) ?? ""
                    : length.ToString() ?? "";
                NodeRenderFragment nodeRenderFragment =
                    new NodeRenderFragment(new ValueContent((object)text).Invoke);
                // Unwraps the captured option to a component or null, then rewraps it as Some
                // before handing it to LengthNodeFragment.
                IComponent local = FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : (IComponent)null;
                FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(local);
                return new RenderFragment(new LengthNodeFragment(nodeRenderFragment, some).Invoke);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed partial class CLengthColumn
        {
            /// <summary>
            /// Translator supplied at construction and stored unchanged, in the same way as the
            /// other column builders' translator fields.
            /// </summary>
            public  Fun.Blazor.I18n.I18n Localizer;

            public CLengthColumn(Fun.Blazor.I18n.I18n i18n) { this.Localizer = i18n; }
        }
    }
}
