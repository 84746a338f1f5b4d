/*
 * Builds Blazor render-tree pieces for a Fun.Blazor view: MudBlazor numeric fields bound to a
 * value and an F# setter, span elements showing optional numbers, and MudItem or MudGrid wrappers
 * around child content. Each factory is a stateless F# function object that takes its input and
 * returns a constant adaptive value wrapping a NodeRenderFragment. When rendered, that fragment
 * runs a builder's Invoke, which writes frames starting at the given sequence index and returns
 * the next free index so the caller can keep numbering. Change handlers turn an F# callback into
 * an Action for an EventCallback. Content closures turn a node fragment and its component into a
 * RenderFragment for ChildContent.
 */
using System;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Share.Tool;

namespace RenderFragments
{
    internal static partial class BindingFragments
    {
        /// <summary>
        /// Wraps an F# callback so it can serve as an Action&lt;double?&gt; target; each field
        /// change forwards the new value, including null when the field is cleared.
        /// </summary>
        internal sealed class DoubleChangeHandler
        {
            public FSharpFunc<double?, Unit> Callback;

            public DoubleChangeHandler(FSharpFunc<double?, Unit> callback)
            {
                this.Callback = callback;
            }

            /// <summary>
            /// Calls the F# function and drops its Unit result, matching the void shape that
            /// EventCallback.Factory needs.
            /// </summary>
            internal void Invoke(double? value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Holds a (current value, setter) pair and writes one dense, outlined
        /// MudNumericField&lt;double?&gt; bound to it.
        /// </summary>
        internal sealed class MudNumericDoubleBuilder
        {
            public Tuple<double?, FSharpFunc<double?, Unit>> binding;

            public MudNumericDoubleBuilder(Tuple<double?, FSharpFunc<double?, Unit>> binding)
            {
                this.binding = binding;
            }

            /// <summary>
            /// Uses five sequence numbers in a row. With index 10: the component opens at 10,
            /// Margin is 11, Variant is 12, Value is 13, ValueChanged is 14, and the method returns
            /// 15. The numbers must stay the same across renders so Blazor's diff matches
            /// attributes to the same slots.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudNumericField<double?>>(index);
                int index1 = index + 1;
                double? nullable = binding.Item1;
                FSharpFunc<double?, Unit> fsFunc = binding.Item2;
                builder.AddAttribute(index1, "Margin", (object)Margin.Dense);
                int index2 = index1 + 1;
                builder.AddAttribute(index2, "Variant", (object)Variant.Outlined);
                int index3 = index2 + 1;
                // The nullable is boxed, so a null value reaches the field as null and it shows
                // empty.
                builder.AddAttribute(index3, "Value", (object)nullable);
                // Passing comp as the receiver lets the owning component handle the event after
                // the setter runs, so it can re-render with the new value.
                builder.AddAttribute<double?>(index3 + 1, "ValueChanged", EventCallback.Factory.Create<double?>(comp, new Action<double?>(new DoubleChangeHandler(fsFunc).Invoke)));
                int num = index3 + 2;
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Maps a binding tuple to a fragment. Because AValModule.constant is used, the result
        /// never changes by itself, and a new binding needs a new call.
        /// </summary>
        internal sealed class NumericDoubleFragmentFactory : FSharpFunc<Tuple<double?, FSharpFunc<double?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal NumericDoubleFragmentFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<double?, FSharpFunc<double?, Unit>> binding)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudNumericDoubleBuilder(binding).Invoke));
            }

            /// <summary>
            /// One shared instance is enough because the factory keeps no state.
            /// </summary>
            internal static readonly NumericDoubleFragmentFactory Instance = new NumericDoubleFragmentFactory();
        }

        /// <summary>
        /// Adds Spacing = 0 at the given slot and returns the next slot. It writes only an
        /// attribute, so it must run between a component's open and its content.
        /// </summary>
        internal static class ZeroSpacingAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Spacing", (object)0);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds xs = 6 at one slot. Inside a MudItem this asks for six grid columns at the smallest
        /// breakpoint.
        /// </summary>
        internal static class XsSixAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)6);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes a span whose text is a short taken from an F# option.
        /// </summary>
        internal sealed class OptionalShortSpan
        {
            public FSharpOption<short> Value;

            public OptionalShortSpan(FSharpOption<short> value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Uses the element name taken from Fun.Blazor's span builder, so the tag matches
                // what the rest of the DSL emits.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int index1 = index + 1;
                // F# represents None as null, so a missing value shows as "0". Some 42 shows as
                // "42".
                short number = Value != null ? Value.Value : (short)0;
                // Invariant culture keeps the text, such as the minus sign of -5, the same
                // whatever the current culture is. With index 3 the span opens at 3, the text goes
                // at 4, and 5 is returned.
                string content = number.ToString(null, CultureInfo.InvariantCulture);
                builder.AddContent(index1, content);
                int index2 = index1 + 1;
                builder.CloseElement();
                return index2;
            }
        }

        /// <summary>
        /// Maps an optional short to a constant fragment that renders it in a span.
        /// </summary>
        internal sealed class OptionalShortSpanFactory : FSharpFunc<FSharpOption<short>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal OptionalShortSpanFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<short> v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalShortSpan(v).Invoke));
            }

            internal static readonly OptionalShortSpanFactory Instance = new OptionalShortSpanFactory();
        }

        /// <summary>
        /// Adapts an F# setter of short? to an Action&lt;short?&gt; for a field's ValueChanged
        /// event.
        /// </summary>
        internal sealed class ShortChangeHandler
        {
            public FSharpFunc<short?, Unit> Callback;

            public ShortChangeHandler(FSharpFunc<short?, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(short? value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Same layout as the double field builder but typed to short?, so the field parses and
        /// limits input to the short range.
        /// </summary>
        internal sealed class MudNumericShortBuilder
        {
            public Tuple<short?, FSharpFunc<short?, Unit>> binding;

            public MudNumericShortBuilder(Tuple<short?, FSharpFunc<short?, Unit>> binding)
            {
                this.binding = binding;
            }

            /// <summary>
            /// Takes the same five slots as the double version: open, Margin, Variant, Value,
            /// ValueChanged. It returns index + 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudNumericField<short?>>(index);
                int index1 = index + 1;
                short? nullable = binding.Item1;
                FSharpFunc<short?, Unit> fsFunc = binding.Item2;
                builder.AddAttribute(index1, "Margin", (object)Margin.Dense);
                int index2 = index1 + 1;
                builder.AddAttribute(index2, "Variant", (object)Variant.Outlined);
                int index3 = index2 + 1;
                builder.AddAttribute(index3, "Value", (object)nullable);
                builder.AddAttribute<short?>(index3 + 1, "ValueChanged", EventCallback.Factory.Create<short?>(comp, new Action<short?>(new ShortChangeHandler(fsFunc).Invoke)));
                int num = index3 + 2;
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Maps a short binding tuple to a constant fragment for the short numeric field.
        /// </summary>
        internal sealed class NumericShortFragmentFactory : FSharpFunc<Tuple<short?, FSharpFunc<short?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal NumericShortFragmentFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<short?, FSharpFunc<short?, Unit>> binding)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudNumericShortBuilder(binding).Invoke));
            }

            internal static readonly NumericShortFragmentFactory Instance = new NumericShortFragmentFactory();
        }

        /// <summary>
        /// Captures a node fragment and its component so they can be passed where a RenderFragment
        /// (a delegate taking only the builder) is expected.
        /// </summary>
        internal sealed class ContentClosure
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ContentClosure(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// Child content is a separate render fragment with its own sequence space, so
            /// numbering restarts at 0. The index that content returns is not needed here.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Writes a MudItem whose attributes come from an attribute fragment and whose ChildContent
        /// is the given node fragment.
        /// </summary>
        internal sealed class MudItemBuilder
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public MudItemBuilder(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// Attributes start right after the component's own slot, and ChildContent takes the
            /// slot they return. With index 5 and XsSixAttribute: MudItem opens at 5, xs at 6,
            /// ChildContent at 7, and the method returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                // Attributes must be added before ChildContent and before CloseComponent, since
                // Blazor accepts attributes only directly after the open frame.
                int renderFragment = attributes.Invoke(comp, builder, index + 1);
                // The content is not rendered here. MudItem calls this delegate when it renders
                // its own children.
                builder.AddAttribute(renderFragment, "ChildContent", (MulticastDelegate)new RenderFragment(new ContentClosure(content, comp).Invoke));
                builder.CloseComponent();
                // One slot past ChildContent, so sibling frames after this item get fresh numbers.
                return renderFragment + 1;
            }
        }

        /// <summary>
        /// Adds xs = 6 and returns the next slot, like XsSixAttribute.
        /// </summary>
        internal static class XsSixColumnAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)6);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes a span whose text is a double from an F# option, with None shown as 0.
        /// </summary>
        internal sealed class OptionalDoubleSpan
        {
            public FSharpOption<double> Value;

            public OptionalDoubleSpan(FSharpOption<double> value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int index1 = index + 1;
                // A null option (None) gives 0.0. Otherwise the wrapped double is used.
                double content = Value != null ? Value.Value : 0.0;
                // The double is passed as an object, so its text comes from the renderer's own
                // string conversion. Unlike the short spans, no invariant culture is applied here.
                builder.AddContent(index1, (object)content);
                int index2 = index1 + 1;
                builder.CloseElement();
                return index2;
            }
        }

        /// <summary>
        /// Maps an optional double to a constant fragment that renders it in a span.
        /// </summary>
        internal sealed class OptionalDoubleSpanFactory : FSharpFunc<FSharpOption<double>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal OptionalDoubleSpanFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<double> v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalDoubleSpan(v).Invoke));
            }

            internal static readonly OptionalDoubleSpanFactory Instance = new OptionalDoubleSpanFactory();
        }

        /// <summary>
        /// Forwards a double? from a numeric field to the wrapped F# setter.
        /// </summary>
        internal sealed class DoubleChangeNotifier
        {
            public FSharpFunc<double?, Unit> Callback;

            public DoubleChangeNotifier(FSharpFunc<double?, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(double? value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Writes a dense, outlined MudNumericField&lt;double?&gt; bound to the pair's value, with
        /// DoubleChangeNotifier as the change target. It uses five slots and returns index + 5.
        /// </summary>
        internal sealed class MudNumericDoubleFieldBuilder
        {
            public Tuple<double?, FSharpFunc<double?, Unit>> binding;

            public MudNumericDoubleFieldBuilder(Tuple<double?, FSharpFunc<double?, Unit>> binding)
            {
                this.binding = binding;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudNumericField<double?>>(index);
                int index1 = index + 1;
                double? nullable = binding.Item1;
                FSharpFunc<double?, Unit> fsFunc = binding.Item2;
                builder.AddAttribute(index1, "Margin", (object)Margin.Dense);
                int index2 = index1 + 1;
                builder.AddAttribute(index2, "Variant", (object)Variant.Outlined);
                int index3 = index2 + 1;
                builder.AddAttribute(index3, "Value", (object)nullable);
                builder.AddAttribute<double?>(index3 + 1, "ValueChanged", EventCallback.Factory.Create<double?>(comp, new Action<double?>(new DoubleChangeNotifier(fsFunc).Invoke)));
                int num = index3 + 2;
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Maps a double binding tuple to a constant fragment built by
        /// MudNumericDoubleFieldBuilder.
        /// </summary>
        internal sealed class NumericDoubleFieldFactory : FSharpFunc<Tuple<double?, FSharpFunc<double?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal NumericDoubleFieldFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<double?, FSharpFunc<double?, Unit>> binding)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudNumericDoubleFieldBuilder(binding).Invoke));
            }

            internal static readonly NumericDoubleFieldFactory Instance = new NumericDoubleFieldFactory();
        }

        /// <summary>
        /// Captures a component and a node fragment so the fragment can be rendered as a
        /// RenderFragment, with numbering restarting at 0.
        /// </summary>
        internal sealed class NodeContentClosure
        {
            public IComponent comp;
            public NodeRenderFragment content;

            public NodeContentClosure(IComponent comp, NodeRenderFragment content)
            {
                this.comp = comp;
                this.content = content;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Groups an I18n instance, an adaptive form over ToolListToolUpdateDto, and a node
        /// fragment into one object so they can travel together.
        /// </summary>
        internal sealed class ToolFormState2
        {
            public Fun.Blazor.I18n.I18n i18n;
            public AdaptiveForm<ToolListToolUpdateDto, object> toolForm;
            public NodeRenderFragment render1;

            public ToolFormState2(Fun.Blazor.I18n.I18n i18n, AdaptiveForm<ToolListToolUpdateDto, object> toolForm, NodeRenderFragment render1)
            {
                this.i18n = i18n;
                this.toolForm = toolForm;
                this.render1 = render1;
            }
        }

        /// <summary>
        /// Lets MudGridBuilder pass its node content as the grid's ChildContent, rendered from
        /// sequence 0 when MudGrid draws its children.
        /// </summary>
        internal sealed class GridContentClosure
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public GridContentClosure(NodeRenderFragment content, IComponent comp)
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
        /// Writes a MudGrid with caller-supplied attributes, such as ZeroSpacingAttribute, and a
        /// node fragment as its children. The content is usually MudItem fragments.
        /// </summary>
        internal sealed class MudGridBuilder
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public MudGridBuilder(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// With index 0 and ZeroSpacingAttribute: the grid opens at 0, Spacing is 1,
            /// ChildContent is 2, and the method returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudGrid>(index);
                // The attribute fragment may add any number of attributes. Its return value
                // decides where ChildContent goes.
                int renderFragment = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(renderFragment, "ChildContent", (MulticastDelegate)new RenderFragment(new GridContentClosure(content, comp).Invoke));
                builder.CloseComponent();
                return renderFragment + 1;
            }
        }

        /// <summary>
        /// Writes a span holding an optional short as invariant-culture text, with None shown as
        /// "0".
        /// </summary>
        internal sealed class OptionalShortLabel
        {
            public FSharpOption<short> Value;

            public OptionalShortLabel(FSharpOption<short> value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int index1 = index + 1;
                // Some 7 gives "7". A null option, meaning None, gives "0", so a missing value and
                // a real zero look the same.
                short number = Value != null ? Value.Value : (short)0;
                string content = number.ToString(null, CultureInfo.InvariantCulture);
                builder.AddContent(index1, content);
                int index2 = index1 + 1;
                builder.CloseElement();
                return index2;
            }
        }

        /// <summary>
        /// Maps an optional short to a constant fragment built by OptionalShortLabel.
        /// </summary>
        internal sealed class OptionalShortLabelFactory : FSharpFunc<FSharpOption<short>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal OptionalShortLabelFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<short> v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new OptionalShortLabel(v).Invoke));
            }

            internal static readonly OptionalShortLabelFactory Instance = new OptionalShortLabelFactory();
        }

        /// <summary>
        /// Adapts an F# setter of short? to an Action&lt;short?&gt;. A cleared field forwards null.
        /// </summary>
        internal sealed class ShortChangeNotifier
        {
            public FSharpFunc<short?, Unit> Callback;

            public ShortChangeNotifier(FSharpFunc<short?, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(short? value)
            {
                Callback.Invoke(value);
            }
        }
    }
}
