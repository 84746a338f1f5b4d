/*
 * Builds the date and quantity fields of a job detail form as adaptive render fragments, using
 * Fun.Blazor adaptive forms and MudBlazor components. Date rows are nested adaptive binds: one
 * reads a start date from the form, and for each start value a second DateTime field is bound and
 * rendered with a label and a date-time picker, its value pushed forward when it does not lie
 * after the start. The other classes are small attribute writers that take a component, a render
 * tree builder and a sequence index, add one or more attributes and return the next free index, so
 * they can be chained. TextFieldComponent chains them into one numeric MudTextField, and all state
 * is held in fields set by constructors.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;
using System;
using System.Diagnostics;

namespace ToolDuploColumns
{
    internal static partial class FragmentFactory
    {
        internal sealed partial class DateFieldBuilder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Binds one DateTime field of the JobCuo form, chosen by a serialized selector
            /// expression converted to a LINQ lambda. UseField yields an adaptive pair of current
            /// value and setter, and a DateFieldFactory built from i18n and canEdit maps each pair
            /// to a fragment, so the fragment is recomputed whenever that field changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool canEdit)
            {
                return AValModule.bind<Tuple<DateTime, FSharpFunc<DateTime, Unit>>, NodeRenderFragment>(new DateFieldFactory(i18n, canEdit), jobForm.UseField<DateTime>(LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Share.Process.JobCuo, DateTime>>(FSharpExpr.Cast<Func<LanriNor.Share.Process.JobCuo, DateTime>>(FSharpExpr.Deserialize40(typeof(FragmentFactory), new Type[]
                {
                    typeof(LanriNor.Share.Process.JobCuo),
                    typeof(Func<,>),
                    typeof(DateTime),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>),
                    typeof(int)
                }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 8, 80, 114, 101, 112, 68, 97, 116, 101, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 74, 111, 98, 92, 74, 111, 98, 68, 101, 116, 97, 105, 108, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 129, 200, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 51, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 129, 200, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 72, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0 })))));
            }
        }

        /// <summary>
        /// Turns the adaptive (value, setter) pair of the second date field into a labelled picker,
        /// keeping that date strictly after the start date captured at construction.
        /// </summary>
        [Serializable]
        internal sealed class EndDateRowBuilder : FSharpFunc<Tuple<DateTime, FSharpFunc<DateTime, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Translator used to resolve the row's label key.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// Negated before it is handed to LabelField.Create, so false here passes true there.
            /// </summary>
            public bool canEdit;

            /// <summary>
            /// Start date this instance was built for; StartDateBinder creates a fresh instance for
            /// each start value, so this stays fixed for the instance's life.
            /// </summary>
            public DateTime startDate;

            [DebuggerNonUserCode]
            internal EndDateRowBuilder(Fun.Blazor.I18n.I18n i18n, bool canEdit, DateTime startDate)
            {
                this.i18n = i18n;
                this.canEdit = canEdit;
                this.startDate = startDate;
            }

            /// <summary>
            /// The tuple arrives from UseField: Item1 is the field's current value and Item2 writes
            /// a new value back to the form.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<DateTime, FSharpFunc<DateTime, Unit>> _arg40)
            {
                FSharpFunc<DateTime, Unit> setV = _arg40.Item2;
                DateTime v = _arg40.Item1;
                DateTime item;
                // Equal dates also count as invalid, since Compare returns 0 and 0 >= 0; for
                // example, start 09:00 with end 09:00 or 08:30 both become 10:00.
                if (DateTime.Compare(startDate, v) >= 0)
                {
                    // Writing the corrected value through setV stores it in the form; when it
                    // comes back here it lies after the start and takes the else branch, so the
                    // adjustment does not repeat.
                    DateTime dateTime = startDate.AddHours((double)1);
                    setV.Invoke(dateTime);
                    // The corrected value is used for this render directly rather than waiting for
                    // the form to report it back.
                    item = dateTime;
                }
                else
                {
                    item = v;
                }
                DateTime endDate = item;
                // A constant is enough because both inputs already come from adaptive binds.
                // endDate is passed as the label's value and, paired with setV, to the picker, so
                // user edits go straight to the form field.
                return AValModule.constant<NodeRenderFragment>(LanriNor.Client.Share.BasicControls.LabelField.Create(FSharpOption<string>.Some(i18n.tran("PCS.frmJobs.lblDate2", Array.Empty<object>())), null, FSharpOption<object>.Some(endDate), null, FSharpOption<NodeRenderFragment>.Some(LanriNor.Client.Share.Fields.DateTimePicker.Create(Tuple.Create<DateTime, FSharpFunc<DateTime, Unit>>(endDate, setV), null, null, null, FSharpOption<Margin>.Some(Margin.Dense), FSharpOption<Variant>.Some(Variant.Outlined))), FSharpOption<bool>.Some(!canEdit), null, null, null, null));
            }
        }

        /// <summary>
        /// Middle step of the date chain: receives each start date and binds the second date field
        /// against it.
        /// </summary>
        [Serializable]
        internal sealed class StartDateBinder : FSharpFunc<DateTime, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;

            public Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm;

            public bool canEdit;

            [DebuggerNonUserCode]
            internal StartDateBinder(Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm, bool canEdit)
            {
                this.i18n = i18n;
                this.jobForm = jobForm;
                this.canEdit = canEdit;
            }

            /// <summary>
            /// Because this runs inside the outer bind, a changed start date replaces the whole
            /// inner bind with a new EndDateRowBuilder holding the new start, so the end date is
            /// checked again against it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(DateTime startDate)
            {
                return AValModule.bind<Tuple<DateTime, FSharpFunc<DateTime, Unit>>, NodeRenderFragment>(new EndDateRowBuilder(i18n, canEdit, startDate), jobForm.UseField<DateTime>(LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Share.Process.JobCuo, DateTime>>(FSharpExpr.Cast<Func<LanriNor.Share.Process.JobCuo, DateTime>>(FSharpExpr.Deserialize40(typeof(FragmentFactory), new Type[]
                {
                    typeof(LanriNor.Share.Process.JobCuo),
                    typeof(Func<,>),
                    typeof(DateTime),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>),
                    typeof(int)
                }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 7, 69, 110, 100, 68, 97, 116, 101, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 74, 111, 98, 92, 74, 111, 98, 68, 101, 116, 97, 105, 108, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 129, 212, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 63, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 129, 212, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 83, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0 })))));
            }
        }

        /// <summary>
        /// Entry point of the date chain: given canEdit, it binds the start date field and hands
        /// each value on to StartDateBinder.
        /// </summary>
        [Serializable]
        internal sealed class StartDateFieldBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;

            public Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm;

            [DebuggerNonUserCode]
            internal StartDateFieldBinder(Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm)
            {
                this.i18n = i18n;
                this.jobForm = jobForm;
            }

            /// <summary>
            /// UseFieldValue yields only the value, without a setter, because the start date is
            /// only read here and never written back.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool canEdit)
            {
                return AValModule.bind<DateTime, NodeRenderFragment>(new StartDateBinder(i18n, jobForm, canEdit), jobForm.UseFieldValue<DateTime>(LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Share.Process.JobCuo, DateTime>>(FSharpExpr.Cast<Func<LanriNor.Share.Process.JobCuo, DateTime>>(FSharpExpr.Deserialize40(typeof(FragmentFactory), new Type[]
                {
                    typeof(LanriNor.Share.Process.JobCuo),
                    typeof(Func<,>),
                    typeof(DateTime),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>),
                    typeof(int)
                }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 8, 80, 114, 101, 112, 68, 97, 116, 101, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 74, 111, 98, 92, 74, 111, 98, 68, 101, 116, 97, 105, 108, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 129, 211, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 58, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 129, 211, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 79, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0 })))));
            }
        }

        /// <summary>
        /// Adapts an F# function of int to a plain Action&lt;int&gt; so it can back a Blazor event
        /// callback.
        /// </summary>
        [Serializable]
        internal sealed class ValueChangedHandler
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> handler;

            public ValueChangedHandler(FSharpFunc<int, Unit> handler)
            {
                this.handler = handler;
            }

            /// <summary>
            /// Forwards the new value unchanged; the Unit result is dropped.
            /// </summary>
            internal void Invoke(int delegateArg0)
            {
                handler.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Writes the Value and ValueChanged attribute pair that two-way binds an int component
        /// parameter.
        /// </summary>
        [Serializable]
        internal sealed class ValueAttributeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int value;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> onChange;

            public ValueAttributeRenderer(int value, FSharpFunc<int, Unit> onChange)
            {
                this.value = value;
                this.onChange = onChange;
            }

            /// <summary>
            /// Uses index for Value and index + 1 for ValueChanged, returning index + 2. The
            /// callback is created with comp as receiver, so Blazor dispatches the change event
            /// through the rendering component.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                int num = index + 1;
                EventCallback<int> value2 = EventCallback.Factory.Create<int>(comp, new Action<int>(new ValueChangedHandler(onChange).Invoke));
                builder.AddAttribute(num, "ValueChanged", value2);
                return num + 1;
            }
        }

        /// <summary>
        /// Wraps an attribute writer so it can be passed as a new delegate instance; it adds
        /// nothing itself.
        /// </summary>
        [Serializable]
        internal sealed class FragmentWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public FragmentWrapper(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            /// <summary>
            /// Returns whatever index the wrapped writer returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes the Error attribute from a precomputed flag.
        /// </summary>
        [Serializable]
        internal sealed class ErrorAttributeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool hasError;

            public ErrorAttributeRenderer(bool hasError)
            {
                this.hasError = hasError;
            }

            /// <summary>
            /// Takes one sequence number and returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Error", hasError);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds ErrorText after whatever attributes the inner writer produces.
        /// </summary>
        [Serializable]
        internal sealed class ErrorTextRenderer2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string errorText;

            public ErrorTextRenderer2(AttrRenderFragment render, string errorText)
            {
                this.render = render;
                this.errorText = errorText;
            }

            /// <summary>
            /// The inner writer runs first, so ErrorText takes the sequence number it returns; with
            /// Error written at 3, ErrorText gets 4 and 5 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq2 = render(comp, builder, index);
                builder.AddAttribute(seq2, "ErrorText", (object)errorText);
                return seq2 + 1;
            }
        }

        /// <summary>
        /// Runs two attribute writers one after the other, threading the sequence index through
        /// both.
        /// </summary>
        [Serializable]
        internal sealed class CombinedRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public CombinedRenderer(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render goes first and its returned index becomes render2's starting index, so
                // sequence numbers stay contiguous and keep this order on every render, which
                // Blazor's diffing relies on.
                return render2(comp, builder, render(comp, builder, index));
            }
        }

        /// <summary>
        /// Adds InputType after the inner writer's attributes.
        /// </summary>
        [Serializable]
        internal sealed class InputTypeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public InputTypeRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// InputType.Number makes the field a numeric input.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "InputType", (object)InputType.Number);
                return seq + 1;
            }
        }

        /// <summary>
        /// Adds Margin after the inner writer's attributes.
        /// </summary>
        [Serializable]
        internal sealed class MarginRenderer3
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public MarginRenderer3(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Margin.Dense follows whatever sequence number the inner writer returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "Margin", (object)Margin.Dense);
                return seq + 1;
            }
        }

        /// <summary>
        /// Renders one MudTextField&lt;int&gt; bound to an int form value, showing validation
        /// errors on the field.
        /// </summary>
        [Serializable]
        internal sealed class TextFieldComponent
        {
            /// <summary>
            /// Validation messages for the field; an empty list means no error.
            /// </summary>
            public FSharpList<string> errors;

            /// <summary>
            /// Item1 is the current int value and Item2 stores a new value in the form.
            /// </summary>
            public Tuple<int, FSharpFunc<int, Unit>> binding;

            public TextFieldComponent(FSharpList<string> errors, Tuple<int, FSharpFunc<int, Unit>> binding)
            {
                this.errors = errors;
                this.binding = binding;
            }

            /// <summary>
            /// For index 0 the component opens at 0 and attributes follow: Value 1, ValueChanged 2,
            /// Error 3, ErrorText 4, InputType 5, Margin 6, Variant 7, and 8 is returned to the
            /// caller.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Attributes must be added between OpenComponent and CloseComponent, so the
                // chained writers below run before the close.
                builder.OpenComponent<MudTextField<int>>(index);
                int seq = index + 1;
                FSharpFunc<int, Unit> fn;
                int item = binding.Item1;
                fn = binding.Item2;
                // The value pair is written first so Value and ValueChanged take the first two
                // numbers after the component.
                AttrRenderFragment valueRender = new AttrRenderFragment(new FragmentWrapper(new AttrRenderFragment(new ValueAttributeRenderer(item, fn).Invoke)).Invoke);
                // Error is true only when the list has entries; ErrorText joins them with ", ", so
                // ["Required"; "Too large"] gives "Required, Too large" and an empty list gives an
                // empty string with Error false.
                AttrRenderFragment errorRender = new AttrRenderFragment(new ErrorTextRenderer2(new AttrRenderFragment(new ErrorAttributeRenderer(!SeqModule.IsEmpty(errors)).Invoke), StringModule.Concat(", ", errors)).Invoke);
                // Nesting sets the order: value, then errors, then InputType, then Margin, because
                // each outer writer calls its inner one before adding its own attribute.
                AttrRenderFragment arg = new AttrRenderFragment(new MarginRenderer3(new AttrRenderFragment(new InputTypeRenderer(new AttrRenderFragment(new CombinedRenderer(valueRender, errorRender).Invoke)).Invoke)).Invoke);
                int next = arg(comp, builder, seq);
                // Variant is written last, at the index the chain returns.
                builder.AddAttribute(next, "Variant", (object)Variant.Outlined);
                int result = next + 1;
                builder.CloseComponent();
                return result;
            }
        }

        [Serializable]
        internal sealed partial class QuantityLabelField : FSharpFunc<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Translator available to this field's label text.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// Int value captured at construction with the translator; it is only stored here.
            /// </summary>
            public int status;

            /// <summary>
            /// Captures the translator and status for later calls that receive the (value, setter)
            /// pair together with the field's error list.
            /// </summary>
            [DebuggerNonUserCode]
            internal QuantityLabelField(Fun.Blazor.I18n.I18n i18n, int status)
            {
                this.i18n = i18n;
                this.status = status;
            }
        }
    }
}
