/*
 * Builds the steps that render a card header, each writing into a RenderTreeBuilder starting at a
 * sequence index and returning the next free index so that steps can be chained. Pair classes run
 * one attribute step and feed the index it returns into a second step. Slot classes add a
 * RenderFragment-valued attribute named CardHeaderAvatar, CardHeaderContent or CardHeaderActions,
 * and some of them run a preceding step first. For the content and actions slots, the adapter
 * classes run a node fragment with the owning component, numbering from 0, when Blazor later
 * renders that fragment. Content classes write one object as a content frame, and holder classes
 * only keep a fragment or a sequence of fragments.
 */
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        internal sealed partial class CardHeaderAvatarSlot
        {
            /// <summary>
            /// Consumes exactly one sequence number, so index 3 in gives 4 out. The component is
            /// wrapped in Some and, together with the fragment field, is handed to a
            /// ComponentFragmentRenderer2 whose Invoke becomes the attribute's RenderFragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                // The value is a delegate, so the avatar content is not written here; it is
                // produced only when the receiving component renders that parameter.
                builder.AddAttribute(index, "CardHeaderAvatar", new RenderFragment(new ComponentFragmentRenderer2(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Combines two attribute steps into one. The second step starts where the first one
        /// stopped, which keeps their sequence numbers ascending and prevents them from
        /// overlapping.
        /// </summary>
        internal sealed class SequentialRenderFragment
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public SequentialRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example: with index 5, if render writes two attributes it returns 7, render2
                // starts at 7, and render2's result is returned. Running render2 first would hand
                // the lower sequence numbers to its attributes instead.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Adapts a node fragment, which needs a component and a start index, to the one-argument
        /// RenderFragment shape that Blazor invokes.
        /// </summary>
        internal sealed class ContentFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ContentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg returns the wrapped component, or null when comp is None. Numbering
                // restarts at 0 because the fragment writes into the builder supplied at render
                // time, not the outer one. The returned index is dropped because RenderFragment
                // returns nothing.
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Runs a preceding attribute step, then appends the CardHeaderContent attribute directly
        /// after whatever that step wrote.
        /// </summary>
        internal sealed class ContentSlotAfterRender
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public ContentSlotAfterRender(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The content attribute must use the index returned by render. Reusing index would
                // give it the same sequence number as render's first write. Example: index 2 with
                // render writing one attribute gives next 3, the content attribute sits at 3, and
                // 4 is returned.
                int next = render.Invoke(comp, builder, index);
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "CardHeaderContent", new RenderFragment(new ContentFragmentInvoker(fragment, owner).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Only stores node fragments and has no Invoke. Whatever reads fragments decides when, and
        /// how often, the sequence is enumerated.
        /// </summary>
        internal sealed class FragmentCollection4
        {
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentCollection4(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Same adapter as ContentFragmentInvoker; CardHeaderContentSlot creates it for its content
        /// fragment.
        /// </summary>
        internal sealed class ComponentFragmentInvoker5
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentInvoker5(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Adds the CardHeaderContent attribute with no preceding step, consuming one sequence
        /// number: index 4 in, 5 out.
        /// </summary>
        internal sealed class CardHeaderContentSlot
        {
            public NodeRenderFragment fragment;

            public CardHeaderContentSlot(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Some is used even though comp is always supplied, because the invoker's field is
                // an option and reads it back through DefaultArg.
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "CardHeaderContent", new RenderFragment(new ComponentFragmentInvoker5(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Behaves like SequentialRenderFragment: render runs first and its returned index becomes
        /// render2's start.
        /// </summary>
        internal sealed class ChainedRenderFragment3
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public ChainedRenderFragment3(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes x as a single content frame and ignores the component argument. Like the
        /// attribute steps, it uses one sequence number and returns the next one.
        /// </summary>
        internal sealed class ObjectContentRenderer2
        {
            public object x;

            public ObjectContentRenderer2(object x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                // The object overload of AddContent appends a text frame for x at this sequence
                // number.
                builder.AddContent(index, x);
                return index + 1;
            }
        }

        /// <summary>
        /// Same adapter shape as the other fragment invokers; it is created by
        /// CardHeaderContentWithComponent.
        /// </summary>
        internal sealed class FragmentInvokerWithComponent
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentInvokerWithComponent(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Same behaviour as CardHeaderContentSlot: one CardHeaderContent attribute at index, and
        /// index + 1 is returned.
        /// </summary>
        internal sealed class CardHeaderContentWithComponent
        {
            public NodeRenderFragment fragment;

            public CardHeaderContentWithComponent(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "CardHeaderContent", new RenderFragment(new FragmentInvokerWithComponent(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Another two-step chain that threads the index from render into render2.
        /// </summary>
        internal sealed class ChainedRenderPair
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public ChainedRenderPair(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Same as ObjectContentRenderer2: one content frame for x, index + 1 returned.
        /// </summary>
        internal sealed class ContentObjectRenderer
        {
            public object x;

            public ContentObjectRenderer(object x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter that CardHeaderContentDeferred uses to run its fragment with the owning
        /// component, numbering from 0.
        /// </summary>
        internal sealed class ComponentFragmentRunner8
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner8(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Adds CardHeaderContent at index without a preceding step. The fragment runs only when
        /// the parameter is rendered.
        /// </summary>
        internal sealed class CardHeaderContentDeferred
        {
            public NodeRenderFragment fragment;

            public CardHeaderContentDeferred(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "CardHeaderContent", new RenderFragment(new ComponentFragmentRunner8(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Two-step chain: render's returned index is where render2 begins, and render2's result is
        /// the final index.
        /// </summary>
        internal sealed class CombinedAttrRender
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public CombinedAttrRender(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes x as one content frame, ignores the component, and returns index + 1.
        /// </summary>
        internal sealed class ContentValueRenderer2
        {
            public object x;

            public ContentValueRenderer2(object x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter created by CardHeaderContentBuilder; it behaves the same way as the other
        /// fragment invokers.
        /// </summary>
        internal sealed class ComponentFragmentDispatcher2
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentDispatcher2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Adds the CardHeaderContent attribute at index and returns index + 1, with no preceding
        /// step.
        /// </summary>
        internal sealed class CardHeaderContentBuilder
        {
            public NodeRenderFragment fragment;

            public CardHeaderContentBuilder(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "CardHeaderContent", new RenderFragment(new ComponentFragmentDispatcher2(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Two-step chain with the same index threading as SequentialRenderFragment.
        /// </summary>
        internal sealed class AttrRenderSequence2
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrRenderSequence2(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Adapter for the actions fragment, created by CardHeaderActionsSlot.
        /// </summary>
        internal sealed class ActionsFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ActionsFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Runs a preceding attribute step, then appends the CardHeaderActions attribute at the
        /// index that step returned.
        /// </summary>
        internal sealed class CardHeaderActionsSlot
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public CardHeaderActionsSlot(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example: index 0 with render writing three attributes gives next 3, so
                // CardHeaderActions lands at 3 and 4 is returned.
                int next = render.Invoke(comp, builder, index);
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                // Blazor binds the attribute to the receiving component's parameter by this name,
                // so the string must match the parameter name.
                builder.AddAttribute(next, "CardHeaderActions", new RenderFragment(new ActionsFragmentInvoker(fragment, owner).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Like FragmentCollection4, this only stores a sequence of node fragments and renders
        /// nothing itself.
        /// </summary>
        internal sealed class FragmentSequence6
        {
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentSequence6(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Adapter that runs its fragment with the unwrapped component, or null, starting at
        /// sequence 0, and discards the returned index.
        /// </summary>
        internal sealed class ComponentFragmentRunnerAlt2
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunnerAlt2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class FragmentHolder4
        {
            /// <summary>
            /// The stored node fragment. This holder has no Invoke of its own.
            /// </summary>
            public NodeRenderFragment fragment;

            public FragmentHolder4(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
        }
    }
}
