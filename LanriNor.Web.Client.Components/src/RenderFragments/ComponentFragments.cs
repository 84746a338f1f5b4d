/*
 * Renders MudBlazor numeric and text input fields bound to adaptive values, and pushes server
 * results into adaptive state and form fields. BindNumericField and BindTextField hand each new
 * binding tuple to a factory or renderer, which wraps a fresh renderer object in a constant
 * adaptive value for adapt.Run to draw. Each renderer opens its component and then chains small
 * attribute writers. Every writer takes the next free sequence index and returns the index just
 * past its last attribute, so the frames stay ordered and never overlap. ApplyRcState and
 * UpdatePartFields are separate helpers that copy values from API payloads into a changeable value
 * and into form fields.
 */
using System;
using System.Globalization;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.Utils.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share;
using LanriNor.Share.Tool;
using static Fun.Blazor.DslAdaptive;

namespace RenderFragments
{
    internal static partial class ComponentFragments
    {
        /// <summary>
        /// The binding tuple holds the current value and the setter that ValueChanged calls;
        /// isEditable false renders the field with ReadOnly true.
        /// </summary>
        internal static NodeRenderFragment BindNumericField<a>(bool isEditable, string label, IAdaptiveValue<Tuple<a, FSharpFunc<a, Unit>>> binding, AttrRenderFragment otherAttr)
        {
          // bind maps every new tuple to a constant fragment, so the rendered field changes only
          // when the binding adaptive value changes.
          return adapt.Run(AValModule.bind<Tuple<a, FSharpFunc<a, Unit>>, NodeRenderFragment>(new NumericFieldRenderFactory<a>(isEditable, otherAttr), binding));
        }

        /// <summary>
        /// The outer tuple pairs (value, setter) with a list of error strings; a non-empty list
        /// sets Error and joins the messages, e.g. ["Required","Too long"] gives ErrorText
        /// "Required, Too long".
        /// </summary>
        internal static NodeRenderFragment BindTextField(bool isEditable, string label, IAdaptiveValue<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>> binding, AttrRenderFragment otherAttr)
        {
          return adapt.Run(AValModule.bind<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, NodeRenderFragment>(new EditableCellRenderer(isEditable, otherAttr), binding));
        }

        /// <summary>
        /// Uses only the first RC history entry in the payload; if Rcparts is empty the state is
        /// left unchanged.
        /// </summary>
        internal static void ApplyRcState(ChangeableValue<short> rcState, ApiPayload<FSharpList<RCHistory>> x)
        {
            var res = SeqModule.TryHead<RCHistory>(x.Rcparts);
            if (res == null)
              return;
            short newrcState = res.Value.ChangeToState;
            // The new state is applied through SetRcStateAction inside transact, so adaptive
            // dependents of rcState are marked out of date.
            TransactionModule.transact<Unit>(new SetRcStateAction(rcState, newrcState));
        }

        /// <summary>
        /// Acts only when the result holds exactly one row whose Unr has a value, and then writes
        /// the next number into both ExternalNumber and Mid; e.g. Unr = Some 41 gives
        /// ExternalNumber Some 42 and Mid "42".
        /// </summary>
        internal static void UpdatePartFields(AdaptiveForm<PartCuo, string> partForm, AppHttpClientExtensions.ODataResult<cvt<FSharpOption<int>>> data)
        {
            var matchValue = data.Value;
            // An empty result or more than one row leaves the form untouched.
            if (matchValue.IsEmpty || !matchValue.Tail.IsEmpty)
              return;
            var val2 = matchValue.Head;
            var value = val2.Unr;
            if (value == null)
              return;
            int current = value.Value;
            FSharpFunc<FSharpOption<int>, Unit> valueSetter = partForm.UseFieldSetter<FSharpOption<int>>(part => part.ExternalNumber);
            valueSetter.Invoke(FSharpOption<int>.Some(current + 1));
            FSharpFunc<string, Unit> maidSetter = partForm.UseFieldSetter<string>(part => part.Mid);
            int value3 = current + 1;
            // Invariant culture keeps the text of the number, such as a negative sign, the same
            // whatever the user's culture.
            maidSetter.Invoke(value3.ToString(CultureInfo.InvariantCulture));
        }

        [Serializable]
        internal static class ResponsiveColumnAttributes
        {
            /// <summary>
            /// Writes xs, md and lg on three consecutive indices and returns the next free one,
            /// e.g. index 5 uses 5, 6 and 7 and returns 8.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              builder.AddAttribute(index, "xs", 6);
              int num;
              int index1 = index + 1;
              builder.AddAttribute(index1, "md", 4);
              num = index1 + 1;
              builder.AddAttribute(num, "lg", 3);
              return num + 1;
            }
        }

        [Serializable]
        internal sealed class MarginVariantAttributes
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsReadOnly;

            public MarginVariantAttributes(bool x)
            {
              this.IsReadOnly = x;
            }

            /// <summary>
            /// Uses three slots (Margin, Variant, ReadOnly) and returns index + 3; ReadOnly comes
            /// from the constructor flag.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              builder.AddAttribute(index, "Margin", MudBlazor.Margin.Dense);
              int num;
              int index1 = index + 1;
              builder.AddAttribute(index1, "Variant", MudBlazor.Variant.Outlined);
              num = index1 + 1;
              builder.AddAttribute(num, "ReadOnly", this.IsReadOnly);
              return num + 1;
            }
        }

        [Serializable]
        internal sealed class ActionInvoker<a>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<a, Unit> Handler;

            public ActionInvoker(FSharpFunc<a, Unit> fn)
            {
              this.Handler = fn;
            }

            internal void Invoke(a delegateArg0)
            {
              this.Handler.Invoke(delegateArg0);
            }
        }

        [Serializable]
        internal sealed class ValueBinding<a>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public a value;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<a, Unit> OnChanged;

            public ValueBinding(a value, FSharpFunc<a, Unit> fn)
            {
              this.value = value;
              this.OnChanged = fn;
            }

            /// <summary>
            /// Passing comp as the callback receiver ties ValueChanged to the component that owns
            /// the field. Two slots are used, so index + 2 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              builder.AddAttribute(index, "Value", (object) this.value);
              builder.AddAttribute<a>(index + 1, "ValueChanged", EventCallback.Factory.Create<a>((object) comp, new Action<a>(new ActionInvoker<a>(this.OnChanged).Invoke)));
              return index + 2;
            }
        }

        [Serializable]
        internal sealed class SequentialRenderFragment
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public SequentialRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
              this.render = render;
              this.render2 = render2;
            }

            /// <summary>
            /// Runs render first and starts render2 at the index render returned; the result is
            /// render2's end index, so the two never share a slot.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        [Serializable]
        internal sealed class NumericFieldRenderer<a>
        {
            public bool isEditable;
            public AttrRenderFragment otherAttr;
            public Tuple<a, FSharpFunc<a, Unit>> binding;

            public NumericFieldRenderer(bool isEditable, AttrRenderFragment otherAttr, Tuple<a, FSharpFunc<a, Unit>> binding)
            {
              this.isEditable = isEditable;
              this.otherAttr = otherAttr;
              this.binding = binding;
            }

            /// <summary>
            /// Attributes must follow OpenComponent directly. The order is Margin, Variant,
            /// ReadOnly, Value, ValueChanged, then otherAttr; e.g. index 0 opens at 0, fills 1 to 5
            /// and starts otherAttr at 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              builder.OpenComponent<MudBlazor.MudNumericField<a>>(index);
              int num;
              int index1 = index + 1;
              AttrRenderFragment new_render_0 = new ValueBinding<a>(this.binding.Item1, this.binding.Item2).Invoke;
              // ReadOnly is the inverse of isEditable.
              AttrRenderFragment new_render2_0 = new MarginVariantAttributes(!this.isEditable).Invoke;
              AttrRenderFragment new_render_0_1 = new SequentialRenderFragment(new_render2_0, new_render_0).Invoke;
              // otherAttr runs last here, after the built-in attributes, while the text field runs
              // it first.
              num = this.otherAttr.Invoke(comp, builder, new_render_0_1.Invoke(comp, builder, index1));
              builder.CloseComponent();
              return num;
            }
        }

        [Serializable]
        internal sealed class NumericFieldRenderFactory<a> : FSharpFunc<Tuple<a, FSharpFunc<a, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isEditable;
            public AttrRenderFragment otherAttr;

            [System.Diagnostics.DebuggerNonUserCode]
            internal NumericFieldRenderFactory(bool isEditable, AttrRenderFragment otherAttr)
            {
              this.isEditable = isEditable;
              this.otherAttr = otherAttr;
            }

            /// <summary>
            /// Builds a new renderer that captures this binding tuple, wrapped as a constant
            /// because the adaptive change tracking happens in the outer bind.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<a, FSharpFunc<a, Unit>> binding)
            {
              return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NumericFieldRenderer<a>(this.isEditable, this.otherAttr, binding).Invoke));
            }
        }

        [Serializable]
        internal sealed class TextFieldOptionsAttributes
        {
            public AttrRenderFragment otherAttr;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsReadOnly;

            public TextFieldOptionsAttributes(AttrRenderFragment otherAttr, bool x)
            {
              this.otherAttr = otherAttr;
              this.IsReadOnly = x;
            }

            /// <summary>
            /// Writes otherAttr before Margin, Variant and ReadOnly and returns the index after
            /// ReadOnly, so extra attributes come ahead of the fixed ones.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              int num1;
              int num2 = this.otherAttr.Invoke(comp, builder, index);
              builder.AddAttribute(num2, "Margin", MudBlazor.Margin.Dense);
              int index1 = num2 + 1;
              builder.AddAttribute(index1, "Variant", MudBlazor.Variant.Outlined);
              num1 = index1 + 1;
              builder.AddAttribute(num1, "ReadOnly", this.IsReadOnly);
              return num1 + 1;
            }
        }

        [Serializable]
        internal sealed class StringActionInvoker
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Handler;

            public StringActionInvoker(FSharpFunc<string, Unit> fn)
            {
              this.Handler = fn;
            }

            internal void Invoke(string delegateArg0)
            {
              this.Handler.Invoke(delegateArg0);
            }
        }

        [Serializable]
        internal sealed class StringValueBinding
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string value;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> OnChanged;

            public StringValueBinding(string value, FSharpFunc<string, Unit> fn)
            {
              this.value = value;
              this.OnChanged = fn;
            }

            /// <summary>
            /// Writes Value and a ValueChanged callback bound to comp in two consecutive slots and
            /// returns index + 2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              builder.AddAttribute(index, "Value", (object) this.value);
              builder.AddAttribute<string>(index + 1, "ValueChanged", EventCallback.Factory.Create<string>((object) comp, new Action<string>(new StringActionInvoker(this.OnChanged).Invoke)));
              return index + 2;
            }
        }

        [Serializable]
        internal sealed class ChainedRenderFragment
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public ChainedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
              this.render = render;
              this.render2 = render2;
            }

            /// <summary>
            /// Same chaining rule as SequentialRenderFragment: render2 starts where render ended.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        [Serializable]
        internal sealed class ErrorAttribute
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool HasError;

            public ErrorAttribute(bool x)
            {
              this.HasError = x;
            }

            /// <summary>
            /// Uses a single slot for the Error flag.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              builder.AddAttribute(index, "Error", this.HasError);
              return index + 1;
            }
        }

        [Serializable]
        internal sealed class ErrorTextAttribute
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string ErrorText;

            public ErrorTextAttribute(AttrRenderFragment render, string x)
            {
              this.render = render;
              this.ErrorText = x;
            }

            /// <summary>
            /// Runs the wrapped fragment, which writes Error, before writing ErrorText in the next
            /// slot.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              int index1 = this.render.Invoke(comp, builder, index);
              builder.AddAttribute(index1, "ErrorText", this.ErrorText);
              return index1 + 1;
            }
        }

        [Serializable]
        internal sealed class TextFieldRenderer
        {
            public bool isEditable;
            public AttrRenderFragment otherAttr;
            public FSharpList<string> errors;
            public Tuple<string, FSharpFunc<string, Unit>> binding;

            public TextFieldRenderer(
              bool isEditable,
              AttrRenderFragment otherAttr,
              FSharpList<string> errors,
              Tuple<string, FSharpFunc<string, Unit>> binding)
            {
              this.isEditable = isEditable;
              this.otherAttr = otherAttr;
              this.errors = errors;
              this.binding = binding;
            }

            /// <summary>
            /// Slot layout from index 0: component at 0, otherAttr from 1 ending at k, then Margin
            /// k, Variant k+1, ReadOnly k+2, Value k+3, ValueChanged k+4, Error k+5, ErrorText k+6,
            /// returning k+7.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
              builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
              int index1 = index + 1;
              AttrRenderFragment new_render_0 = new StringValueBinding(this.binding.Item1, this.binding.Item2).Invoke;
              AttrRenderFragment new_render2_0 = new TextFieldOptionsAttributes(this.otherAttr, !this.isEditable).Invoke;
              AttrRenderFragment new_render_0_1 = new ChainedRenderFragment(new_render2_0, new_render_0).Invoke;
              FSharpList<string> nodes = this.errors;
              // Error is true only when the list has entries; an empty list gives Error false and
              // an empty ErrorText.
              var wrapper1 = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new ErrorTextAttribute(new AttrRenderFragment(new ErrorAttribute(!SeqModule.IsEmpty<string>(nodes)).Invoke), String.Join(", ", nodes)).Invoke));
              // The error attributes continue from the index returned by the option and value
              // chain, and the result is the final free index.
              int num = wrapper1.Item.Invoke(comp, builder, new_render_0_1.Invoke(comp, builder, index1));
              builder.CloseComponent();
              return num;
            }
        }

    }
}
