/*
 * Builds a row of three MudBlazor nullable integer fields bound to a tool form, using Fun.Blazor
 * node and attribute fragments, plus a few grid and attribute helpers. Each node fragment takes
 * the component, the RenderTreeBuilder and the next free sequence number, writes its frames and
 * returns the number after the last one it used. That lets combinators such as RenderInSequence
 * chain fragments without reusing numbers. ToolFieldBindingFactory binds the form's H2 field,
 * ToolFieldBinder then binds H3, and NullableBindingPair2 turns the three bindings into one
 * fragment, so the adaptive result is rebuilt whenever either bound field changes.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;

namespace RenderFragments
{
    internal static partial class BindingFragments
    {
        internal sealed partial class NullableValueHandlerHolder
        {
            /// <summary>
            /// Matches Action&lt;int?&gt;, so an F# change handler can be wrapped in a Blazor
            /// EventCallback in NumericFieldRenderer.
            /// </summary>
            internal void Invoke(int? value)
            {
                Callback.Invoke(value);
            }
        }

        /// <summary>
        /// Renders one dense, outlined, editable MudNumericField&lt;int?&gt; for a value and setter
        /// pair taken from the form.
        /// </summary>
        internal sealed class NumericFieldRenderer
        {
            /// <summary>
            /// Item1 is the current value and Item2 is the F# function to call with the new value.
            /// </summary>
            public Tuple<int?, FSharpFunc<int?, Unit>> binding3;

            public NumericFieldRenderer(Tuple<int?, FSharpFunc<int?, Unit>> binding3)
            {
                this.binding3 = binding3;
            }

            /// <summary>
            /// Takes six consecutive sequence numbers, from index to index + 5. For example, called
            /// with 5 it writes frames 5 through 10 and returns 11 for the next sibling.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudNumericField<int?>>(index);
                var value = binding3.Item1;
                var onChanged = binding3.Item2;
                builder.AddAttribute(index + 1, "Margin", Margin.Dense);
                builder.AddAttribute(index + 2, "Variant", Variant.Outlined);
                builder.AddAttribute(index + 3, "ReadOnly", false);
                builder.AddAttribute(index + 4, "Value", value);
                // The field's edits are routed back through onChanged. Creating the callback
                // against comp lets Blazor re-render that component after each change.
                builder.AddAttribute(index + 5, "ValueChanged",
                    EventCallback.Factory.Create<int?>(comp, new Action<int?>(new NullableValueHandlerHolder(onChanged).Invoke)));
                builder.CloseComponent();
                // Must be one past the last number used above, or the next fragment would reuse
                // ValueChanged's sequence number.
                return index + 6;
            }
        }

        /// <summary>
        /// Adapts a node fragment to a plain Blazor RenderFragment so it can be passed as
        /// ChildContent.
        /// </summary>
        internal sealed class FragmentContentWrapper
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public FragmentContentWrapper(NodeRenderFragment content, IComponent comp)
            {
                Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content has its own render tree frame range, so numbering restarts at 0
                // and the returned next index is not needed.
                Content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Wraps a node fragment in a MudItem, with attributes supplied by another fragment.
        /// </summary>
        internal sealed class MudItemRenderer
        {
            public AttrRenderFragment Attributes;
            public NodeRenderFragment Content;

            public MudItemRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                Attributes = attributes;
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                // The attribute fragment may add any number of attributes and returns the next
                // free number. With index 0 and one attribute, MudItem is 0, the attribute is 1
                // and a is 2.
                var a = Attributes.Invoke(comp, builder, index + 1);
                // ChildContent goes after all attributes, because Blazor requires attribute frames
                // before child frames, and it takes sequence number a.
                builder.AddAttribute(a, "ChildContent",
                    new RenderFragment(new FragmentContentWrapper(Content, comp).Invoke));
                builder.CloseComponent();
                // In the example above this returns 3.
                return a + 1;
            }
        }

        /// <summary>
        /// Renders two fragments one after the other, threading the sequence number returned by the
        /// first into the second.
        /// </summary>
        internal sealed class RenderInSequence
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public RenderInSequence(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render1 must run first. Its return value is the starting index for render2, so
                // both share one sequence without overlap.
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// A curried form of RenderInSequence: fixing render1 gives a function that puts any
        /// render2 after it.
        /// </summary>
        internal sealed class RenderSequenceFactory : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal RenderSequenceFactory(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new RenderInSequence(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Puts a fixed fragment in front of every value of an adaptive fragment.
        /// </summary>
        internal sealed class AdaptiveRenderMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;

            internal AdaptiveRenderMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                // The mapping re-runs whenever Source changes, giving a new combined fragment with
                // render1 first and the current Source fragment after it.
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderSequenceFactory(render1), Source);
            }
        }

        /// <summary>
        /// Same threading as RenderInSequence: render1 writes first and render2 starts at the index
        /// it returns.
        /// </summary>
        internal sealed class RenderAfter
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public RenderAfter(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// A curried form of RenderAfter, used by AdaptiveRenderAfterMapper.
        /// </summary>
        internal sealed class RenderAfterFactory : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal RenderAfterFactory(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new RenderAfter(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Like AdaptiveRenderMapper, but combines through RenderAfter.
        /// </summary>
        internal sealed class AdaptiveRenderAfterMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;

            internal AdaptiveRenderAfterMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                Source = source;
            }

            /// <summary>
            /// Re-evaluated on every change of Source.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderAfterFactory(render1), Source);
            }
        }

        internal sealed partial class NullableBindingPair2 : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// binding is the pair handed to ToolFieldBindingFactory, and binding2 is the H2 pair
            /// bound by it.
            /// </summary>
            public Tuple<int?, FSharpFunc<int?, Unit>> binding;
            public Tuple<int?, FSharpFunc<int?, Unit>> binding2;

            internal NullableBindingPair2(Tuple<int?, FSharpFunc<int?, Unit>> binding, Tuple<int?, FSharpFunc<int?, Unit>> binding2)
            {
                this.binding = binding;
                this.binding2 = binding2;
            }

            /// <summary>
            /// The three height fields (H, H2, H3), a third of the row each.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int?, FSharpFunc<int?, Unit>> binding3)
            {
                // Each of h, h2 and h3 is one grid item holding one numeric field, built from
                // binding, binding2 and binding3 respectively.
                NodeRenderFragment h = new NodeRenderFragment(new MudItemFragment(new AttrRenderFragment(ExtraSmallAttributes.Invoke), new NodeRenderFragment(new NumericFieldFragment(binding).Invoke)).Invoke);
                NodeRenderFragment h2 = new NodeRenderFragment(new MudItemWrapperFragment(new AttrRenderFragment(ExtraSmallColumnAttributes.Invoke), new NodeRenderFragment(new NumericFieldBindingFragment(binding2).Invoke)).Invoke);
                NodeRenderFragment h3 = new NodeRenderFragment(new MudItemRenderer(new AttrRenderFragment(ExtraSmallGridAttributes.Invoke), new NodeRenderFragment(new NumericFieldRenderer(binding3).Invoke)).Invoke);
                // Nests as h then (h2 then h3). If h starts at i and returns j, h2 runs from j to
                // k and h3 from k. The value is constant because changes arrive through the outer
                // binds, which call this again with fresh bindings.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RenderInSequence(h, new NodeRenderFragment(new RenderInSequence(h2, h3).Invoke)).Invoke));
            }
        }

        /// <summary>
        /// Second link of the chain: keeps the first and H2 bindings and adds the H3 binding from
        /// the form.
        /// </summary>
        internal sealed class ToolFieldBinder : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public AdaptiveForm<ToolListToolUpdateDto, object> toolForm;
            public Tuple<int?, FSharpFunc<int?, Unit>> binding;

            internal ToolFieldBinder(AdaptiveForm<ToolListToolUpdateDto, object> toolForm, Tuple<int?, FSharpFunc<int?, Unit>> binding)
            {
                this.toolForm = toolForm;
                this.binding = binding;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int?, FSharpFunc<int?, Unit>> binding2)
            {
                // bind re-runs NullableBindingPair2 whenever the H3 field's adaptive value
                // changes. toNullableBinding yields the int? value and setter pair that the
                // numeric field needs.
                return AValModule.bind<Tuple<int?, FSharpFunc<int?, Unit>>, NodeRenderFragment>(
                    new NullableBindingPair2(binding, binding2),
                    Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(x => x.H3)));
            }
        }

        /// <summary>
        /// Entry of the chain: given the first binding, it binds H2 and passes it on to
        /// ToolFieldBinder.
        /// </summary>
        internal sealed class ToolFieldBindingFactory : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

            internal ToolFieldBindingFactory(AdaptiveForm<ToolListToolUpdateDto, object> toolForm)
            {
                this.toolForm = toolForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int?, FSharpFunc<int?, Unit>> binding)
            {
                // Because this binds H2 and ToolFieldBinder binds H3 inside it, a change to H2
                // rebuilds the H3 bind and the whole row.
                return AValModule.bind<Tuple<int?, FSharpFunc<int?, Unit>>, NodeRenderFragment>(
                    new ToolFieldBinder(toolForm, binding),
                    Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(x => x.H2)));
            }
        }

        /// <summary>
        /// Same role as FragmentContentWrapper, used as the ChildContent of MudGrid.
        /// </summary>
        internal sealed class MudGridContentWrapper
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public MudGridContentWrapper(NodeRenderFragment content, IComponent comp)
            {
                Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudGrid with fragment-supplied attributes and the content as its ChildContent.
        /// </summary>
        internal sealed class MudGridRenderer
        {
            public AttrRenderFragment Attributes;
            public NodeRenderFragment Content;

            public MudGridRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                Attributes = attributes;
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudGrid>(index);
                var a = Attributes.Invoke(comp, builder, index + 1);
                // Uses the number returned by the attribute fragment, so it follows the attributes
                // without a gap or a clash.
                builder.AddAttribute(a, "ChildContent",
                    new RenderFragment(new MudGridContentWrapper(Content, comp).Invoke));
                builder.CloseComponent();
                // One slot for ChildContent, so the caller continues at a + 1.
                return a + 1;
            }
        }

        /// <summary>
        /// Attribute fragment that uses exactly one sequence number, setting the grid's Spacing to
        /// 0.
        /// </summary>
        internal static class SpacingAttributeAdder
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // With index 4 this writes at 4 and returns 5.
                builder.AddAttribute(index, "Spacing", (object)0);
                return index + 1;
            }
        }

        /// <summary>
        /// Attribute fragment that sets the xs breakpoint width to 6, using one sequence number.
        /// </summary>
        internal static class ExtraSmallColumnAdder
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)6);
                return index + 1;
            }
        }

        internal sealed partial class DurationSpanFragment
        {
            /// <summary>
            /// None when no duration is known.
            /// </summary>
            public FSharpOption<double> Seconds;

            public DurationSpanFragment(FSharpOption<double> seconds)
            {
                Seconds = seconds;
            }
        }
    }
}
