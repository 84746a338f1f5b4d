/*
 * Turns optional numeric bindings into plain ones and renders MudBlazor numeric fields from them
 * for the Fun.Blazor adaptive DSL, plus small attribute fragments for grid column widths and error
 * display. A binding is an adaptive pair of current value and setter: BindIntWithDefault or
 * BindFloatWithDefault replaces a missing value with zero, and its output has the shape
 * RenderBoundField takes. RenderBoundField goes through NumericFieldBuilder to NumericFieldRender.
 * Every attribute fragment here takes the component, the render tree builder and a start index,
 * writes its attributes at consecutive sequence numbers and returns the next free index, so
 * composites chain fragments by passing one's return value into the next. SyncRcState separately
 * copies the ChangeToState of the first RC history entry into a changeable value inside an
 * adaptive transaction.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using LanriNor.Share;
using LanriNor.Client;
using static Fun.Blazor.DslAdaptive;

namespace RenderFragments
{
    static partial class RenderFragments2
    {
        /// <summary>
        /// Maps each value of the adaptive binding through the shared OptionalIntDefaulter, so a
        /// missing value reads as 0 and the setter handed out takes a plain int. For example, a
        /// binding holding None yields 0, and a later write of 5 reaches the original setter as
        /// Some 5. A write through this binding therefore never sets the option back to None.
        /// </summary>
        internal static IAdaptiveValue<Tuple<int, FSharpFunc<int, Unit>>> BindIntWithDefault(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding)
        {

            return AValModule.map(OptionalIntDefaulter.Instance, binding);
        }
        /// <summary>
        /// Float counterpart of BindIntWithDefault: a None value reads as 0 and a written value
        /// reaches the original setter wrapped in Some, through OptionalFloatDefaulter.
        /// </summary>
        internal static IAdaptiveValue<Tuple<float, FSharpFunc<float, Unit>>> BindFloatWithDefault(IAdaptiveValue<Tuple<FSharpOption<float>, FSharpFunc<FSharpOption<float>, Unit>>> binding)
        {

            return AValModule.map(OptionalFloatDefaulter.Instance, binding);
        }
        /// <summary>
        /// Renders a MudNumericField bound to the given value and setter. AValModule.bind runs a
        /// NumericFieldBuilder on each new binding value, and that builder returns a constant
        /// fragment, so the field is rebuilt with the latest value whenever the binding changes.
        /// isEditable controls the field's ReadOnly attribute, and otherAttr adds its attributes
        /// after the built-in ones.
        /// </summary>
        internal static NodeRenderFragment RenderBoundField<a>(bool isEditable, string label, IAdaptiveValue<Tuple<a, FSharpFunc<a, Unit>>> binding, AttrRenderFragment otherAttr)
        {

            return adapt.Run(AValModule.bind(new NumericFieldBuilder<a>(isEditable, otherAttr), binding));
        }
        /// <summary>
        /// Binds the adaptive pair of a string value with its setter and a string list through a
        /// FieldBuilderFactory built from isEditable and otherAttr. The resulting adaptive fragment
        /// is passed to adapt.Run in the same way as RenderBoundField.
        /// </summary>
        internal static NodeRenderFragment RenderStringListField(bool isEditable, string label, IAdaptiveValue<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>> binding, AttrRenderFragment otherAttr)
        {

            return adapt.Run(AValModule.bind(new FieldBuilderFactory(isEditable, otherAttr), binding));
        }
        /// <summary>
        /// Reads only the first element of x.Rctools. If the list is empty, the method returns and
        /// rcState keeps its value. Otherwise that entry's ChangeToState goes to an
        /// RcStateTransaction that runs inside TransactionModule.transact.
        /// </summary>
        internal static void SyncRcState(ChangeableValue<short> rcState, RcToolsSource<FSharpList<RCHistory>> x)
        {

            Microsoft.FSharp.Core.FSharpOption<RCHistory> head = SeqModule.TryHead(x.Rctools);
            // An F# option None is null at runtime, so this test is the empty-list case, and the
            // early return skips the transaction entirely.
            if (head != null)
            {
            }
            else { return; }
            FSharpOption<RCHistory> latest = head;
            RCHistory history = latest.Value;
            short changeToState = history.ChangeToState;
            // Running the change inside transact groups it into one adaptive transaction, so
            // anything that depends on rcState is marked out of date when the transaction ends
            // rather than part way through.
            TransactionModule.transact(new RcStateTransaction(rcState, changeToState));
            return;
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ResponsiveXlColumns
        {
            /// <summary>
            /// Adds four width attributes starting at index and returns index + 4. For example,
            /// index 10 puts xs=12 at 10, md=6 at 11, lg=4 at 12 and xl=3 at 13, and returns 14.
            /// Keeping the sequence numbers consecutive and returning the next one lets a following
            /// fragment continue without reusing a slot.
            /// </summary>
            public static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "xs", 12);
                int _index3;
                int _index2;
                int mdIndex = index + 1;
                builder.AddAttribute(mdIndex, "md", 6);
                _index2 = mdIndex + 1;
                builder.AddAttribute(_index2, "lg", 4);
                _index3 = _index2 + 1;
                builder.AddAttribute(_index3, "xl", 3);
                return _index3 + 1;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ResponsiveLgColumns
        {
            /// <summary>
            /// Adds xs=12, md=4 and lg=3 at index, index + 1 and index + 2, and returns index + 3.
            /// A caller starting at 0 continues at 3.
            /// </summary>
            public static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "xs", 12);
                int _index2;
                int mdIndex = index + 1;
                builder.AddAttribute(mdIndex, "md", 4);
                _index2 = mdIndex + 1;
                builder.AddAttribute(_index2, "lg", 3);
                return _index2 + 1;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ResponsiveMdColumns
        {
            /// <summary>
            /// Adds xs=12, md=6 and lg=4 at three consecutive sequence numbers and returns index +
            /// 3. Unlike ResponsiveXlColumns, no xl attribute is written.
            /// </summary>
            public static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "xs", 12);
                int _index2;
                int mdIndex = index + 1;
                builder.AddAttribute(mdIndex, "md", 6);
                _index2 = mdIndex + 1;
                builder.AddAttribute(_index2, "lg", 4);
                return _index2 + 1;
            }
        }
        [Serializable]
        internal sealed class OptionalIntSetter : FSharpFunc<int, Unit>
        {
            /// <summary>
            /// The setter from the source binding, which expects an optional int.
            /// </summary>
            public FSharpFunc<FSharpOption<int>, Unit> setV;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OptionalIntSetter(FSharpFunc<FSharpOption<int>, Unit> setV)
            {

                this.setV = setV;
            }
            /// <summary>
            /// Wraps every value it receives in Some before forwarding it, so an edit through the
            /// plain int setter always stores a present value.
            /// </summary>
            public override Unit Invoke(int x)
            {
                return setV.Invoke(FSharpOption<int>.Some(x));
            }
        }
        [Serializable]
        internal sealed class OptionalIntDefaulter : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, Tuple<int, FSharpFunc<int, Unit>>>
        {
            /// <summary>
            /// A single shared instance is enough because the defaulter holds no state. Both
            /// binding maps reuse it instead of allocating a new function on each call.
            /// </summary>
            public static readonly OptionalIntDefaulter Instance = new OptionalIntDefaulter();
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OptionalIntDefaulter()
            {

            }
            /// <summary>
            /// Splits the pair, turns None into 0 through DefaultArg (Some 7 stays 7), and pairs
            /// the result with an OptionalIntSetter around the original setter.
            /// </summary>
            public override Tuple<int, FSharpFunc<int, Unit>> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> binding)
            {
                FSharpOption<int> v = binding.Item1;
                FSharpFunc<FSharpOption<int>, Unit> setV = binding.Item2;
                return new Tuple<int, FSharpFunc<int, Unit>>(Operators.DefaultArg(v, (int)0), new OptionalIntSetter(setV));
            }
        }
        [Serializable]
        internal sealed class OptionalFloatSetter : FSharpFunc<float, Unit>
        {
            /// <summary>
            /// The setter from the source binding, which expects an optional float.
            /// </summary>
            public FSharpFunc<FSharpOption<float>, Unit> setV;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OptionalFloatSetter(FSharpFunc<FSharpOption<float>, Unit> setV)
            {

                this.setV = setV;
            }
            /// <summary>
            /// Forwards the received float as Some x, so writes never clear the option.
            /// </summary>
            public override Unit Invoke(float x)
            {
                return setV.Invoke(FSharpOption<float>.Some(x));
            }
        }
        [Serializable]
        internal sealed class OptionalFloatDefaulter : FSharpFunc<Tuple<FSharpOption<float>, FSharpFunc<FSharpOption<float>, Unit>>, Tuple<float, FSharpFunc<float, Unit>>>
        {
            /// <summary>
            /// A shared, stateless instance used by BindFloatWithDefault.
            /// </summary>
            public static readonly OptionalFloatDefaulter Instance = new OptionalFloatDefaulter();
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OptionalFloatDefaulter()
            {

            }
            /// <summary>
            /// Same shape as OptionalIntDefaulter.Invoke: a None value becomes 0 and the setter is
            /// wrapped so that it accepts a plain float.
            /// </summary>
            public override Tuple<float, FSharpFunc<float, Unit>> Invoke(Tuple<FSharpOption<float>, FSharpFunc<FSharpOption<float>, Unit>> binding)
            {
                FSharpOption<float> v = binding.Item1;
                FSharpFunc<FSharpOption<float>, Unit> setV = binding.Item2;
                return new Tuple<float, FSharpFunc<float, Unit>>(Operators.DefaultArg(v, (float)0), new OptionalFloatSetter(setV));
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MarginVariantReadOnlyAttrs
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool ReadOnly;
            public MarginVariantReadOnlyAttrs(bool readOnly)
            {
                this.ReadOnly = readOnly;
            }
            /// <summary>
            /// Writes Margin=Dense, Variant=Outlined and ReadOnly at three consecutive slots from
            /// index and returns index + 3. NumericFieldRender passes the negation of isEditable as
            /// ReadOnly.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "Margin", global::MudBlazor.Margin.Dense);
                int _index2;
                int variantIndex = index + 1;
                builder.AddAttribute(variantIndex, "Variant", global::MudBlazor.Variant.Outlined);
                _index2 = variantIndex + 1;
                builder.AddAttribute(_index2, "ReadOnly", ReadOnly);
                return _index2 + 1;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DelegateAdapter<a>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<a, Unit> Callback;
            public DelegateAdapter(FSharpFunc<a, Unit> callback)
            {
                this.Callback = callback;
            }
            /// <summary>
            /// Exposes the F# callback as a method that matches Action, which is the shape that
            /// EventCallback.Factory.Create needs.
            /// </summary>
            internal void Invoke(a delegateArg0)
            {
                Callback.Invoke(delegateArg0);
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ValueWithChangeCallback<a>
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public a value;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<a, Unit> Handler;
            public ValueWithChangeCallback(a value, FSharpFunc<a, Unit> handler)
            {
                this.value = value;
                this.Handler = handler;
            }
            /// <summary>
            /// Writes the Value and ValueChanged pair that Blazor two-way binding uses, and returns
            /// index + 2. The callback is created with comp as its receiver, so the component
            /// handles the event after the setter runs, which for a ComponentBase receiver triggers
            /// a re-render.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "Value", (object)value);
                // The two literals join to "ValueChanged". The parameter name must match it
                // exactly, or the component will not receive the change callback.
                builder.AddAttribute<a>(index + 1, ("Value" + "Changed"), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<a>(comp, new Action<a>(new DelegateAdapter<a>(Handler).Invoke)));
                return index + 2;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequencedAttrRender
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public SequencedAttrRender(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// Runs render first and feeds its returned index into render2, so the two fragments
            /// occupy adjacent, non-overlapping sequence ranges. The result is the index after
            /// both.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class NumericFieldRender<a>
        {
            public bool isEditable;
            public AttrRenderFragment otherAttr;
            public Tuple<a, FSharpFunc<a, Unit>> binding;
            public NumericFieldRender(bool isEditable, AttrRenderFragment otherAttr, Tuple<a, FSharpFunc<a, Unit>> binding)
            {
                this.isEditable = isEditable;
                this.otherAttr = otherAttr;
                this.binding = binding;
            }
            /// <summary>
            /// Opens a MudNumericField&lt;a&gt; at index and lays its attributes from index + 1 in
            /// this order: margin, variant and read-only, then value and change callback, then
            /// otherAttr. Traced from 0: component 0, Margin 1, Variant 2, ReadOnly 3, Value 4,
            /// ValueChanged 5, otherAttr from 6. The method returns the index that otherAttr
            /// returns.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.OpenComponent<global::MudBlazor.MudNumericField<a>>(index);
                int _index4;
                int attrIndex = index + 1;
                AttrRenderFragment readOnlyAttrs;
                // The field is read-only exactly when it is not editable.
                bool readOnly = !isEditable;
                readOnlyAttrs = new AttrRenderFragment(new MarginVariantReadOnlyAttrs(readOnly).Invoke);
                AttrRenderFragment valueAttrs;
                a x2 = binding.Item1;
                FSharpFunc<a, Unit> setV = binding.Item2;
                valueAttrs = new AttrRenderFragment(new ValueWithChangeCallback<a>(x2, setV).Invoke);
                AttrRenderFragment combinedAttrs;
                combinedAttrs = new AttrRenderFragment(new SequencedAttrRender(readOnlyAttrs, valueAttrs).Invoke);
                // otherAttr runs last and starts at the index that the combined built-in fragments
                // return, so its sequence numbers follow theirs.
                _index4 = otherAttr.Invoke(comp, builder, combinedAttrs.Invoke(comp, builder, attrIndex));
                // All attributes must be added between OpenComponent and CloseComponent, because
                // Blazor only accepts attribute frames directly after the component frame they
                // belong to.
                builder.CloseComponent();
                return _index4;
            }
        }
        [Serializable]
        internal sealed class NumericFieldBuilder<a> : FSharpFunc<Tuple<a, FSharpFunc<a, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isEditable;
            public AttrRenderFragment otherAttr;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NumericFieldBuilder(bool isEditable, AttrRenderFragment otherAttr)
            {
                this.isEditable = isEditable;
                this.otherAttr = otherAttr;
            }
            /// <summary>
            /// Called by AValModule.bind with each new value and setter pair. It returns a constant
            /// adaptive fragment for that pair, so changes reach the UI only through bind rerunning
            /// this method.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<a, FSharpFunc<a, Unit>> binding)
            {
                MudBlazor.DslCE.__n39aa282cdfcec5bead714950<a> adaptiveMudNumericField = new MudBlazor.DslCE.__n39aa282cdfcec5bead714950<a>();
                return AValModule.constant(new NodeRenderFragment(new NumericFieldRender<a>(isEditable, otherAttr, binding).Invoke));
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MarginVariantReadOnlyAttrsCopy
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool ReadOnly;
            public MarginVariantReadOnlyAttrsCopy(bool readOnly)
            {
                this.ReadOnly = readOnly;
            }
            /// <summary>
            /// Same three attributes as MarginVariantReadOnlyAttrs: Dense margin, Outlined variant
            /// and the ReadOnly flag at three consecutive slots. It returns index + 3.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "Margin", global::MudBlazor.Margin.Dense);
                int _index2;
                int variantIndex = index + 1;
                builder.AddAttribute(variantIndex, "Variant", global::MudBlazor.Variant.Outlined);
                _index2 = variantIndex + 1;
                builder.AddAttribute(_index2, "ReadOnly", ReadOnly);
                return _index2 + 1;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class StringDelegateAdapter
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Handler;
            public StringDelegateAdapter(FSharpFunc<string, Unit> handler)
            {
                this.Handler = handler;
            }
            /// <summary>
            /// Adapts the string callback to an Action&lt;string&gt; for EventCallback creation.
            /// </summary>
            internal void Invoke(string delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class StringValueWithChangeCallback
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string value;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Handler;
            public StringValueWithChangeCallback(string value, FSharpFunc<string, Unit> handler)
            {
                this.value = value;
                this.Handler = handler;
            }
            /// <summary>
            /// String form of ValueWithChangeCallback: Value at index and ValueChanged at index +
            /// 1, with comp as the event receiver. It returns index + 2.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "Value", (object)value);
                builder.AddAttribute<string>(index + 1, ("Value" + "Changed"), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new Action<string>(new StringDelegateAdapter(Handler).Invoke)));
                return index + 2;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequencedAttrRenderPair
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public SequencedAttrRenderPair(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// Chains two fragments, with render2 starting where render stopped. The returned index
            /// follows both.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ErrorAttr
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool HasError;
            public ErrorAttr(bool hasError)
            {
                this.HasError = hasError;
            }
            /// <summary>
            /// Writes a single Error flag attribute and returns index + 1.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                builder.AddAttribute(index, "Error", HasError);
                return index + 1;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ErrorTextAttr
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            public ErrorTextAttr(AttrRenderFragment render, string text)
            {
                this.render = render;
                this.Text = text;
            }
            /// <summary>
            /// Runs the wrapped fragment first and then adds ErrorText at the index that fragment
            /// returned. For example, if the inner fragment is an ErrorAttr starting at 5, Error
            /// lands at 5, ErrorText at 6, and the method returns 7.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                int _index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(_index2, "ErrorText", (object)Text);
                return _index2 + 1;
            }
        }
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequencedAttrRenderTriple
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public SequencedAttrRenderTriple(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// Chains render and then render2, threading the sequence index from the first into the
            /// second, exactly as the other sequencing types do.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {

                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }
    }
}
