/*
 * Builds Blazor render fragments for MudBlazor numeric inputs, grid items and text spans out of
 * small closure objects. Each one writes into a RenderTreeBuilder at a given sequence number and
 * returns the next free number. Attribute writers are nested: each wrapper first calls the
 * fragment it holds, then appends its own attribute at the number that call returned, so the
 * innermost value and callback pair is written first. The component classes open a
 * MudNumericField<int> or MudItem, run the attribute chain, add one final attribute and close the
 * component. The factory singletons wrap these in constant adaptive values, and change callbacks
 * are F# functions adapted to Action delegates and then to EventCallbacks bound to the rendering
 * component.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;

namespace ToolDuploColumns
{
    internal static partial class BlazorDslHelpers
    {
        /// <summary>
        /// Writes the two-way binding pair for an int: the current value and the ValueChanged
        /// callback that receives user edits. It uses two consecutive sequence numbers, so for
        /// index 1 it writes Value at 1 and ValueChanged at 2, then returns 3.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class IntBindingAttributes
        {
            /// <summary>
            /// Copy of the bound value taken when the fragment is built; a later change at the
            /// source is only shown once a new instance is made.
            /// </summary>
            public int value;

            public FSharpFunc<int, Unit> OnChanged;

            public IntBindingAttributes(int value, FSharpFunc<int, Unit> onChanged)
            {
                this.value = value;
                this.OnChanged = onChanged;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", value);
                // The F# function is wrapped into an Action<int> and then into an EventCallback
                // whose receiver is comp, so the change is dispatched through the component that
                // renders the field.
                builder.AddAttribute<int>(index + 1, string.Concat("Value", "Changed"), EventCallback.Factory.Create<int>(comp, new Action<int>(new CallbackInvoker(OnChanged).Invoke)));
                return index + 2;
            }
        }

        /// <summary>
        /// Forwards to the wrapped fragment with the same index and returns its result, adding a
        /// link to the chain without changing the output or using any sequence numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class PassThroughAttributes
        {
            public AttrRenderFragment render2;

            public PassThroughAttributes(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Appends Margin=Dense after whatever the wrapped fragment wrote. The inner fragment must
        /// run first, because the number it returns is where this attribute goes; adding before it
        /// would reuse a number the inner attributes take.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class MarginAttributes
        {
            public AttrRenderFragment render;

            public MarginAttributes(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object)MudBlazor.Margin.Dense);
                return next + 1;
            }
        }

        /// <summary>
        /// Same pattern as the margin wrapper: runs the inner attributes, then appends
        /// Variant=Outlined at the returned number and returns one past it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class VariantAttributes
        {
            public AttrRenderFragment render;

            public VariantAttributes(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)MudBlazor.Variant.Outlined);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders a MudNumericField&lt;int&gt; bound to the (value, callback) tuple. Attributes
        /// come out in the order Value, ValueChanged, Margin, Variant, HideSpinButtons. With index
        /// 0 the component takes 0, the attributes take 1 to 5, and 6 is returned as the next free
        /// number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class NumericFieldComponent
        {
            public Tuple<int, FSharpFunc<int, Unit>> binding;

            public NumericFieldComponent(Tuple<int, FSharpFunc<int, Unit>> binding)
            {
                this.binding = binding;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // All attributes must be added between OpenComponent and CloseComponent. The
                // component frame itself takes index, so attribute numbering starts at index+1.
                builder.OpenComponent<MudNumericField<int>>(index);
                int next;
                int start = index + 1;
                int current = binding.Item1;
                FSharpFunc<int, Unit> onChanged = binding.Item2;

                // The chain is built innermost first: the binding pair is wrapped by the
                // pass-through, then margin, then variant. Invoking the outermost one therefore
                // emits the binding first and the variant last.
                var bindingAttrs = new AttrRenderFragment(new IntBindingAttributes(current, onChanged).Invoke);
                var passThroughAttrs = new AttrRenderFragment(new PassThroughAttributes(bindingAttrs).Invoke);
                var marginAttrs = new AttrRenderFragment(new MarginAttributes(passThroughAttrs).Invoke);
                var variantAttrs = new AttrRenderFragment(new VariantAttributes(marginAttrs).Invoke);

                // The chain uses four numbers starting at start (two for the binding, one each for
                // margin and variant), so it returns start+4.
                current = variantAttrs.Invoke(comp, builder, start);
                // HideSpinButtons is added directly at the number the chain returned, rather than
                // through another wrapper.
                builder.AddAttribute(current, "HideSpinButtons", true);
                next = current + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// F# function object that turns a (value, callback) tuple into a constant adaptive node.
        /// Because the node is constant it never updates on its own; a new value reaches the field
        /// only when this is invoked again with a new tuple. It holds no state, so the single
        /// Instance is shared.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class NumericFieldFactory : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NumericFieldFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int, FSharpFunc<int, Unit>> binding)
            {
                __n39aa282cdfcec5bead714950<int> _ = new __n39aa282cdfcec5bead714950<int>();
                return AValModule.constant(new NodeRenderFragment(new NumericFieldComponent(binding).Invoke));
            }

            internal static readonly NumericFieldFactory Instance = new NumericFieldFactory();
        }

        /// <summary>
        /// Adapts a node fragment to a plain RenderFragment for use as ChildContent. Child content
        /// is rendered as its own fragment, so numbering restarts at 0 and the returned next number
        /// is discarded.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class ItemContentInvoker
        {
            public NodeRenderFragment content;

            public IComponent comp;

            public ItemContentInvoker(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudItem, with attributes written from index+1 and ChildContent at the number
        /// they return. For index 0 with a single xs attribute, MudItem takes 0, xs takes 1 and
        /// ChildContent takes 2, and 3 is returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class ItemWithChildContent
        {
            public AttrRenderFragment attributes;

            public NodeRenderFragment content;

            public ItemWithChildContent(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                // comp is captured along with the content so the nested fragment renders, and
                // builds any callbacks, against the same component as the outer item.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ItemContentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Stateless attribute writer that sets MudItem's xs breakpoint to 6, half the width of
        /// MudBlazor's 12-column grid. Because it captures nothing, it is a static method rather
        /// than a closure instance.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal static class ExtraSmallSixAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)6);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the integer as the text of a span. The element takes index and the content takes
        /// index+1, and index+2 is returned; the number is boxed and added as content.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class IntSpanContent
        {
            public int Text;

            public IntSpanContent(int text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The tag name is read from Fun.Blazor's span element builder instead of a string
                // literal.
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);
                int next;
                int start = index + 1;
                builder.AddContent(start, (object)Text);
                next = start + 1;
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Wraps a span showing the given integer in a constant adaptive node. Like the other
        /// factories, it is stateless and shared through Instance.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class IntSpanFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntSpanFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(int v)
            {
                return AValModule.constant(new NodeRenderFragment(new IntSpanContent(v).Invoke));
            }

            internal static readonly IntSpanFactory Instance = new IntSpanFactory();
        }

        /// <summary>
        /// Adapts an F# int-to-unit function to the Action&lt;int&gt; signature that
        /// EventCallback.Factory.Create needs; the Unit result is ignored.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class IntCallback
        {
            public FSharpFunc<int, Unit> Callback;

            public IntCallback(FSharpFunc<int, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(int delegateArg0)
            {
                Callback.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Writes Value and ValueChanged for an int at index and index+1 and returns index+2,
        /// routing edits through IntCallback into the given function.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class IntBindingAttributesAlt
        {
            public int value;

            public FSharpFunc<int, Unit> OnChanged;

            public IntBindingAttributesAlt(int value, FSharpFunc<int, Unit> onChanged)
            {
                this.value = value;
                this.OnChanged = onChanged;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", value);
                builder.AddAttribute<int>(index + 1, string.Concat("Value", "Changed"), EventCallback.Factory.Create<int>(comp, new Action<int>(new IntCallback(OnChanged).Invoke)));
                return index + 2;
            }
        }

        /// <summary>
        /// Chain link that delegates straight to the held fragment, so it neither writes nor uses
        /// any sequence numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class PassThroughAttributesAlt
        {
            public AttrRenderFragment render2;

            public PassThroughAttributesAlt(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Appends HideSpinButtons=true after the inner attributes, taking the number they returned
        /// and handing back the one after it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class HideSpinButtonsAttributes
        {
            public AttrRenderFragment render;

            public HideSpinButtonsAttributes(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "HideSpinButtons", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Margin=Dense after the inner fragment's attributes and returns one past that
        /// number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class MarginAttributesAlt
        {
            public AttrRenderFragment render;

            public MarginAttributesAlt(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object)MudBlazor.Margin.Dense);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders a MudNumericField&lt;int&gt; with the same five attributes, but in the order
        /// Value, ValueChanged, HideSpinButtons, Margin, Variant, with Variant added outside the
        /// chain. For index 0 the field takes 0, the attributes take 1 to 5, and 6 is returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class VariantNumericFieldComponent
        {
            public Tuple<int, FSharpFunc<int, Unit>> binding;

            public VariantNumericFieldComponent(Tuple<int, FSharpFunc<int, Unit>> binding)
            {
                this.binding = binding;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudNumericField<int>>(index);
                int next;
                int start = index + 1;
                int current = binding.Item1;
                FSharpFunc<int, Unit> onChanged = binding.Item2;

                // Built innermost first, so the binding is emitted first and margin is the last
                // attribute the chain writes before Variant is appended.
                var bindingAttrs = new AttrRenderFragment(new IntBindingAttributesAlt(current, onChanged).Invoke);
                var passThroughAttrs = new AttrRenderFragment(new PassThroughAttributesAlt(bindingAttrs).Invoke);
                var hideSpinAttrs = new AttrRenderFragment(new HideSpinButtonsAttributes(passThroughAttrs).Invoke);
                var marginAttrs = new AttrRenderFragment(new MarginAttributesAlt(hideSpinAttrs).Invoke);

                // The chain uses four numbers starting at start, so Variant lands on start+4.
                current = marginAttrs.Invoke(comp, builder, start);
                builder.AddAttribute(current, "Variant", (object)MudBlazor.Variant.Outlined);
                next = current + 1;
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// Produces a constant adaptive node for this field layout from a (value, callback) tuple;
        /// a changed value needs a fresh call before it is shown.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class VariantNumericFieldFactory : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal VariantNumericFieldFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int, FSharpFunc<int, Unit>> binding)
            {
                __n39aa282cdfcec5bead714950<int> _ = new __n39aa282cdfcec5bead714950<int>();
                return AValModule.constant(new NodeRenderFragment(new VariantNumericFieldComponent(binding).Invoke));
            }

            internal static readonly VariantNumericFieldFactory Instance = new VariantNumericFieldFactory();
        }

        /// <summary>
        /// Runs the held node fragment as a RenderFragment body starting at sequence 0, the start
        /// of the child fragment's own numbering, and drops the returned number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class ItemContentInvokerAlt
        {
            public NodeRenderFragment content;

            public IComponent comp;

            public ItemContentInvokerAlt(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudItem and lets the attribute fragment write from index+1. It then places
        /// ChildContent at the returned number and returns one past it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class ItemWithChildContentAlt
        {
            public AttrRenderFragment attributes;

            public NodeRenderFragment content;

            public ItemWithChildContentAlt(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ItemContentInvokerAlt(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Sets MudItem's xs to 12, the full width of MudBlazor's 12-column grid, at index and
        /// returns index+1.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal static class ExtraSmallTwelveAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)12);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders an optional string as the text of a span. None becomes an empty string, so the
        /// span is still emitted and keeps its numbering: the element at index, the text at
        /// index+1, and index+2 returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class OptionalTextSpan
        {
            public FSharpOption<string> Text;

            public OptionalTextSpan(FSharpOption<string> text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);
                int next;
                int start = index + 1;
                // DefaultArg returns the contained string for Some and the empty string for None.
                string content = Operators.DefaultArg<string>(Text, string.Empty);
                builder.AddContent(start, content);
                next = start + 1;
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Wraps the optional-text span in a constant adaptive node; one shared, stateless Instance
        /// serves every call.
        /// </summary>
        [Serializable]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class OptionalTextSpanFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OptionalTextSpanFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
            {
                return AValModule.constant(new NodeRenderFragment(new OptionalTextSpan(v).Invoke));
            }

            internal static readonly OptionalTextSpanFactory Instance = new OptionalTextSpanFactory();
        }

        /// <summary>
        /// Adapts an F# string-to-unit function to Action&lt;string&gt; for EventCallback creation,
        /// passing the value the input reports straight through.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class StringCallback
        {
            public FSharpFunc<string, Unit> Callback;

            public StringCallback(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(string delegateArg0)
            {
                Callback.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// String counterpart of the int binding: Value at index, ValueChanged at index+1, and
        /// index+2 returned. The value is added as an object.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class StringBindingAttributes
        {
            public string value;

            public FSharpFunc<string, Unit> OnChanged;

            public StringBindingAttributes(string value, FSharpFunc<string, Unit> onChanged)
            {
                this.value = value;
                this.OnChanged = onChanged;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                builder.AddAttribute<string>(index + 1, string.Concat("Value", "Changed"), EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallback(OnChanged).Invoke)));
                return index + 2;
            }
        }

        /// <summary>
        /// Chain link that forwards to its held fragment with the same index and returns whatever
        /// that fragment returns.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [global::System.Runtime.CompilerServices.CompilerGenerated]
        internal sealed class PassThroughAttributesSecond
        {
            public AttrRenderFragment render2;

            public PassThroughAttributesSecond(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }
    }
}
