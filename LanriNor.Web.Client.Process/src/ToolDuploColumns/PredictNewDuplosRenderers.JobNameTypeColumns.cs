/*
 * Defines MudBlazor data-grid columns for predicted new duplo bundles: a design column, a job-name
 * column with an action cell, and the job-type cell pieces. Each column closure opens a
 * PropertyColumn component and passes a running sequence index through a chain of small closures.
 * Each closure writes one attribute at that index and returns the next index, and the column
 * closure closes the component once the chain returns. Property selectors are rebuilt from
 * serialized F# quotations into LINQ expressions. Cell templates are factories that take a
 * CellContext and return a RenderFragment that renders the cell markup.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Blazor.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Process.Job;
using LanriNor.Client.Process.PredictNewDuplos;
using LanriNor.Share.Process;
namespace ToolDuploColumns
{
    internal static partial class PredictNewDuplosRenderers
    {
        internal sealed partial class DesignColumnClosure
        {
            /// <summary>
            /// Renders one string PropertyColumn whose Property is the quoted selector and whose
            /// Title is the translated design label. For a starting index of 0: the component opens
            /// at 0, Property is written at 1, Title at 2, and 3 is returned so the caller's next
            /// frame does not reuse a sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex;
                // The column is typed to the bundle row and a string value, so the selector below
                // must produce a string or the component's Property parameter will not match.
                builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, string>>(index);
                int nextIndex = index + 1;
                // The byte table and type list are deserialized into an F# quotation, cast to a
                // bundle-to-string function, and converted to a LINQ lambda. PropertyColumn needs
                // an Expression rather than a delegate. The PropertyClosure wraps that expression
                // so it can take part in the index chain.
                AttrRenderFragment render = new AttrRenderFragment(new PropertyClosure(LeafExpressionConverter.QuotationToLambdaExpression<Func<PredictedFactoryNewDuploBundle, string>>(FSharpExpr.Cast<Func<PredictedFactoryNewDuploBundle, string>>(FSharpExpr.Deserialize40(typeof(PredictNewDuplosRenderers), new Type[7]
                {
                typeof(PredictedFactoryNewDuploBundle),
                typeof(ToolBrief),
                typeof(Func<, >),
                typeof(string),
                typeof(Tuple<, >),
                typeof(Tuple<,,,,>),
                typeof(int)
                }, new Type[0], new FSharpExpr[0], new byte[]
                {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1,
                51, 1, 1, 120, 1, 1, 49, 1, 6, 68,
                101, 115, 105, 103, 110, 1, 4, 84, 111, 111,
                108, 1, 1, 52, 1, 1, 53, 1, 1, 54,
                1, 10, 68, 101, 98, 117, 103, 82, 97, 110,
                103, 101, 1, 93, 67, 58, 92, 85, 115, 101,
                114, 115, 92, 100, 101, 118, 92, 68, 111, 99,
                117, 109, 101, 110, 116, 115, 92, 67, 111, 100,
                101, 92, 83, 119, 105, 115, 115, 92, 102, 115,
                104, 97, 114, 112, 92, 83, 114, 99, 92, 65,
                112, 112, 84, 111, 111, 108, 46, 67, 108, 105,
                101, 110, 116, 46, 80, 114, 111, 99, 101, 115,
                115, 92, 80, 114, 101, 100, 105, 99, 116, 78,
                101, 119, 68, 117, 112, 108, 111, 115, 92, 84,
                97, 98, 108, 101, 46, 102, 115, 0, 128, 219,
                5, 0, 33, 1, 1, 2, 0, 1, 1, 1,
                2, 2, 1, 0, 1, 1, 2, 3, 1, 0,
                0, 0, 1, 2, 4, 1, 2, 2, 1, 0,
                0, 0, 4, 5, 1, 6, 0, 1, 0, 4,
                2, 1, 7, 0, 1, 1, 0, 0, 0, 0,
                1, 0, 8, 1, 1, 2, 8, 1, 1, 1,
                2, 3, 1, 0, 1, 1, 2, 9, 1, 1,
                1, 2, 3, 1, 0, 1, 1, 2, 10, 1,
                0, 1, 1, 2, 10, 1, 0, 1, 1, 2,
                10, 1, 0, 1, 1, 2, 10, 1, 0, 0,
                0, 0, 1, 0, 12, 11, 1, 1, 2, 3,
                1, 0, 0, 0, 1, 0, 8, 1, 1, 2,
                9, 1, 1, 1, 2, 3, 1, 0, 1, 1,
                2, 10, 1, 0, 1, 1, 2, 10, 1, 0,
                1, 1, 2, 10, 1, 0, 1, 1, 2, 10,
                1, 0, 0, 0, 1, 0, 12, 12, 1, 1,
                2, 3, 1, 0, 0, 0, 1, 0, 20, 129,
                42, 1, 1, 2, 10, 1, 0, 0, 0, 1,
                0, 20, 40, 1, 1, 2, 10, 1, 0, 0,
                0, 1, 0, 20, 129, 42, 1, 1, 2, 10,
                1, 0, 0, 0, 1, 0, 20, 64, 1, 1,
                2, 10, 1, 0, 0, 0, 0, 0, 0
                })))).Invoke);
                // Translator is a member of this partial class and is used here to look up the
                // column title.
                string value = Translator.tran("Domain.Tool.Design");
                // PropertyClosure writes Property at nextIndex and returns the following index,
                // where Title goes next.
                attrIndex = render.Invoke(comp, builder, nextIndex);
                builder.AddAttribute(attrIndex, "Title", value);
                // Returns one past the Title attribute so the caller's next frame follows on in
                // sequence.
                int result = attrIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Holds a string-valued selector expression and writes it as the Property attribute,
        /// taking one sequence slot.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class PropertyClosure
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<PredictedFactoryNewDuploBundle, string>> PropertyExpression;

            public PropertyClosure(Expression<Func<PredictedFactoryNewDuploBundle, string>> propertyExpression)
            {
                PropertyExpression = propertyExpression;
            }

            /// <summary>
            /// Always consumes exactly one index: for index 5, Property is written at 5 and 6 is
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps another attribute closure and adds a Title attribute after whatever that closure
        /// wrote.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class TitledClosure
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Title;

            public TitledClosure(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            /// <summary>
            /// Runs the wrapped closure first so Title lands after its attributes. If the inner
            /// closure writes Property at 1 and returns 2, Title goes at 2 and 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Title", Title);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Renders one action cell: a flex row holding a job-detail dialog button followed by the
        /// job's order number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ActionCellClosure
        {
            /// <summary>
            /// The row context for the cell; its Item supplies both the job id for the button and
            /// the order number text.
            /// </summary>
            public CellContext<PredictedFactoryNewDuploBundle> ctx;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ActionCellClosure(CellContext<PredictedFactoryNewDuploBundle> ctx, FSharpOption<IComponent> comp)
            {
                this.ctx = ctx;
                this.comp = comp;
            }

            /// <summary>
            /// Uses fixed sequence numbers 0 to 2 for its own frames. After that, it continues from
            /// whatever index the dialog button returns, so the inner div and its text follow the
            /// button's frames.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // An F# None option is null at runtime, so a missing component becomes a null
                // IComponent here.
                IComponent component = comp != null ? comp.Value : null;
                tb.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
                int childIndex;
                StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
                string value;
                try
                {
                    RenderTreeBuilder renderTreeBuilder = tb;
                    // The gap is built from the integer 4 formatted with the invariant culture,
                    // giving "4px" whatever the current culture is. The same local is later reused
                    // for the order number.
                    string text = (value = 4.ToString(CultureInfo.InvariantCulture) + "px");
                    // Builds "display: flex; align-items: center; gap: 4px; " in a pooled
                    // StringBuilder and adds it as the div's style attribute at sequence 1.
                    renderTreeBuilder.AddAttribute(1, "style", stringBuilder.Append("display").Append(": ").Append("flex")
.Append("; ").Append("align-items")
.Append(": ").Append("center")
.Append("; ").Append("gap")
.Append(": ").Append(text)
.Append("; ").ToString());
                }
                finally
                {
                    // Returns the builder in finally, so it goes back to the pool even if building
                    // the style throws.
                    Internal.stringBuilderPool.Return(stringBuilder);
                }

                // The outer div uses 0 and the style uses 1, so the button starts at 2.
                childIndex = 2;
                // Creates the dialog button for this row's job id with a medium size and every
                // other option left empty. The button is rendered into the same builder starting
                // at index 2, and buttonEnd is the first index after its frames.
                int buttonEnd = JobDetailDialog.DialogBtn(FSharpOption<int>.Some(ctx.Item.jobBrief.jobId), null, null, null, null, null, FSharpOption<Size>.Some(Size.Medium), null, null, null, null).Invoke(component, tb, childIndex);
                // Opens the inner div at the button's end index so its sequence numbers keep
                // rising.
                tb.OpenElement(buttonEnd, ((IElementBuilder)DslElements_generated.div).Name);
                int contentIndex = buttonEnd + 1;
                // The order number is written as text content. Both CloseElement calls below are
                // needed to balance the inner and outer divs.
                value = ctx.Item.jobBrief.orderNumber;
                tb.AddContent(contentIndex, value);
                tb.CloseElement();
                tb.CloseElement();
            }
        }

        /// <summary>
        /// Builds the job-name column's cell template: for each row context it returns a
        /// RenderFragment backed by a new ActionCellClosure.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ActionTemplateFactory
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ActionTemplateFactory(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Each call makes a fresh closure, so every row captures its own context.
            /// </summary>
            internal RenderFragment Invoke(CellContext<PredictedFactoryNewDuploBundle> ctx)
            {
                // Unwraps the captured option, treating None as a null component, then wraps it
                // again with Some for the cell closure.
                IComponent component = (comp != null ? comp.Value : null);
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(component);
                return new RenderFragment(new ActionCellClosure(ctx, someComp).Invoke);
            }
        }

        /// <summary>
        /// Renders the job-name column: Property from a quoted string selector, a translated Title,
        /// and a CellTemplate that draws the action cell in place of the plain value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class JobNameColumnClosure
        {
            public I18n Translator;

            public JobNameColumnClosure(I18n translator)
            {
                Translator = translator;
            }

            /// <summary>
            /// For index 0: the component opens at 0, Property is written at 1, Title at 2, and
            /// CellTemplate at 3, and 4 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex;
                builder.OpenComponent<PropertyColumn<PredictedFactoryNewDuploBundle, string>>(index);
                int nextIndex = index + 1;
                // Works the same way as the design column's selector. The quotation is
                // deserialized against a different type list, and the result is wrapped so it
                // writes the Property attribute.
                AttrRenderFragment render = new AttrRenderFragment(new PropertyClosure(LeafExpressionConverter.QuotationToLambdaExpression<Func<PredictedFactoryNewDuploBundle, string>>(FSharpExpr.Cast<Func<PredictedFactoryNewDuploBundle, string>>(FSharpExpr.Deserialize40(typeof(PredictNewDuplosRenderers), new Type[7]
                {
                typeof(PredictedFactoryNewDuploBundle),
                typeof(LanriNor.Client.Process.PredictNewDuplos.JobBrief),
                typeof(Func<, >),
                typeof(string),
                typeof(Tuple<, >),
                typeof(Tuple<,,,,>),
                typeof(int)
                }, new Type[0], new FSharpExpr[0], new byte[]
                {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1,
                51, 1, 1, 120, 1, 1, 49, 1, 7, 79,
                114, 100, 101, 114, 78, 111, 1, 3, 74, 111,
                98, 1, 1, 52, 1, 1, 53, 1, 1, 54,
                1, 10, 68, 101, 98, 117, 103, 82, 97, 110,
                103, 101, 1, 93, 67, 58, 92, 85, 115, 101,
                114, 115, 92, 100, 101, 118, 92, 68, 111, 99,
                117, 109, 101, 110, 116, 115, 92, 67, 111, 100,
                101, 92, 83, 119, 105, 115, 115, 92, 102, 115,
                104, 97, 114, 112, 92, 83, 114, 99, 92, 65,
                112, 112, 84, 111, 111, 108, 46, 67, 108, 105,
                101, 110, 116, 46, 80, 114, 111, 99, 101, 115,
                115, 92, 80, 114, 101, 100, 105, 99, 116, 78,
                101, 119, 68, 117, 112, 108, 111, 115, 92, 84,
                97, 98, 108, 101, 46, 102, 115, 0, 128, 219,
                5, 0, 33, 1, 1, 2, 0, 1, 1, 1,
                2, 2, 1, 0, 1, 1, 2, 3, 1, 0,
                0, 0, 1, 2, 4, 1, 2, 2, 1, 0,
                0, 0, 4, 5, 1, 6, 0, 1, 0, 4,
                2, 1, 7, 0, 1, 1, 0, 0, 0, 0,
                1, 0, 8, 1, 1, 2, 8, 1, 1, 1,
                2, 3, 1, 0, 1, 1, 2, 9, 1, 1,
                1, 2, 3, 1, 0, 1, 1, 2, 10, 1,
                0, 1, 1, 2, 10, 1, 0, 1, 1, 2,
                10, 1, 0, 1, 1, 2, 10, 1, 0, 0,
                0, 0, 1, 0, 12, 11, 1, 1, 2, 3,
                1, 0, 0, 0, 1, 0, 8, 1, 1, 2,
                9, 1, 1, 1, 2, 3, 1, 0, 1, 1,
                2, 10, 1, 0, 1, 1, 2, 10, 1, 0,
                1, 1, 2, 10, 1, 0, 1, 1, 2, 10,
                1, 0, 0, 0, 1, 0, 12, 12, 1, 1,
                2, 3, 1, 0, 0, 0, 1, 0, 20, 129,
                47, 1, 1, 2, 10, 1, 0, 0, 0, 1,
                0, 20, 40, 1, 1, 2, 10, 1, 0, 0,
                0, 1, 0, 20, 129, 47, 1, 1, 2, 10,
                1, 0, 0, 0, 1, 0, 20, 64, 1, 1,
                2, 10, 1, 0, 0, 0, 0, 0, 0
                })))).Invoke);
                string value = Translator.tran("Domain.Job.Name");
                // Chains the title onto the property closure, so one call writes both attributes
                // in order.
                AttrRenderFragment titled = new AttrRenderFragment(new TitledClosure(render, value).Invoke);
                // attrIndex is the first free index after Property and Title.
                attrIndex = titled.Invoke(comp, builder, nextIndex);
                RenderTreeBuilder renderTreeBuilder = builder;
                int templateIndex = attrIndex;
                string text = "CellTemplate";
                // The rendering component is captured in an option so each row's template can pass
                // it on to the dialog button.
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                // CellTemplate takes a RenderFragment over the row context. The factory's Invoke
                // supplies that RenderFragment for every cell.
                renderTreeBuilder.AddAttribute(templateIndex, text, new RenderFragment<CellContext<PredictedFactoryNewDuploBundle>>(new ActionTemplateFactory(someComp).Invoke));
                // CellTemplate used attrIndex, so the next free index is one past it.
                int result = attrIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// The int-valued counterpart of PropertyClosure: it writes an int selector as the Property
        /// attribute and takes one sequence slot.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class IntPropertyClosure
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<PredictedFactoryNewDuploBundle, int>> PropertyExpression;

            public IntPropertyClosure(Expression<Func<PredictedFactoryNewDuploBundle, int>> propertyExpression)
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
        /// Takes a wrapped attribute closure and writes a Title after it, returning the index that
        /// follows.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class TitledRowClosure
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Title;

            public TitledRowClosure(AttrRenderFragment render, string title)
            {
                this.render = render;
                Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Title", Title);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Takes a wrapped attribute closure and writes a Filterable attribute after it, returning
        /// the index that follows.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class FilterableClosure
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            /// <summary>
            /// Nullable, so a null value is passed on to the component as the attribute value
            /// instead of true or false.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool? Filterable;

            public FilterableClosure(AttrRenderFragment render, bool? filterable)
            {
                this.render = render;
                Filterable = filterable;
            }

            /// <summary>
            /// Inner attributes come first, then Filterable: if the inner chain returns 4,
            /// Filterable goes at 4 and 5 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int attrIndex = render.Invoke(comp, builder, index);
                builder.AddAttribute(attrIndex, "Filterable", Filterable);
                return attrIndex + 1;
            }
        }

        /// <summary>
        /// Adapts I18n.tran into an F# function value so it can be passed to F# utilities that
        /// expect a string-to-string function.
        /// </summary>
        [Serializable]
        internal sealed class TranslateFunc : FSharpFunc<string, string>
        {
            public I18n Translator;

            [DebuggerNonUserCode]
            internal TranslateFunc(I18n translator)
            {
                Translator = translator;
            }

            /// <summary>
            /// Each call looks up the key through the captured translator at the time of the call.
            /// </summary>
            public override string Invoke(string key)
            {
                return Translator.tran(key);
            }
        }

        /// <summary>
        /// Renders a job-type cell as a span whose text is the translated step for the job type and
        /// status, coloured by status.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class JobTypeCellClosure
        {
            public I18n Translator;

            public CellContext<PredictedFactoryNewDuploBundle> ctx;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public JobTypeCellClosure(I18n translator, CellContext<PredictedFactoryNewDuploBundle> ctx, FSharpOption<IComponent> comp)
            {
                Translator = translator;
                this.ctx = ctx;
                this.comp = comp;
            }

            /// <summary>
            /// Uses sequence 0 for the span, 1 for its style and 2 for its content. Only one of the
            /// two content branches runs, so both can share index 2.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);
                int contentIndex;
                StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
                string value;
                try
                {
                    RenderTreeBuilder renderTreeBuilder = tb;
                    int styleIndex = 1;
                    string text = "style";
                    // With a status below 40 the style is "color: ; " and no colour is applied. At
                    // 40 or above it becomes "color: rgb(255 115 0 / 90%); ". For example, 39 gets
                    // no colour and 40 gets the orange colour.
                    renderTreeBuilder.AddAttribute(styleIndex, text, stringBuilder.Append("color").Append(": ").Append((ctx.Item.jobBrief.jobStatus < 40) ? "" : "rgb(255 115 0 / 90%)")
.Append("; ").ToString());
                }
                finally
                {
                    Internal.stringBuilderPool.Return(stringBuilder);
                }

                // Content comes after the span (0) and style (1).
                contentIndex = 2;
                FSharpOption<JTNrEnum> jobType = ctx.Item.jobBrief.JobType;
                // A missing job type (None, null at runtime) gives empty content, so the span is
                // still rendered and closed.
                if (jobType == null)
                {
                    tb.AddContent(contentIndex, "");
                }
                else
                {
                    JTNrEnum jobTypeValue = jobType.Value;
                    // Passes the job type, the translator as an F# function and the status to
                    // tranDoneStep, which produces the text shown.
                    value = LanriNor.Client.Process.Job.Utils.tranDoneStep(jobTypeValue, new TranslateFunc(Translator), ctx.Item.jobBrief.jobStatus);
                    tb.AddContent(contentIndex, value);
                }

                tb.CloseElement();
            }
        }

        /// <summary>
        /// Builds job-type cell templates: for each row context it returns a RenderFragment backed
        /// by a new JobTypeCellClosure that shares this factory's translator.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class JobTypeTemplateFactory
        {
            public I18n Translator;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public JobTypeTemplateFactory(I18n translator, FSharpOption<IComponent> comp)
            {
                Translator = translator;
                this.comp = comp;
            }

            /// <summary>
            /// Like the action template, it unwraps the option with None as null and wraps it again
            /// with Some for each row's closure.
            /// </summary>
            internal RenderFragment Invoke(CellContext<PredictedFactoryNewDuploBundle> ctx)
            {
                IComponent component = (comp != null ? comp.Value : null);
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(component);
                return new RenderFragment(new JobTypeCellClosure(Translator, ctx, someComp).Invoke);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed partial class StatusColumnRenderer
        {
            /// <summary>
            /// The translator this status column renderer uses.
            /// </summary>
            public I18n Translator;

            public StatusColumnRenderer(I18n translator)
            {
                Translator = translator;
            }
        }
    }

}
