/*
 * Holds small closure classes that write render-tree frames for Fun.Blazor-built components,
 * mainly the ToolBarContent, HeaderContent, Loading and LoadingProgressColor parameters. Each
 * Invoke takes the current sequence index, writes its frames from that position, and returns the
 * next free index, so chained pieces pass the counter along without reusing a number. Chain
 * classes run one attribute fragment and start a second at the index the first returns. Wrapper
 * classes turn a NodeRenderFragment into a Blazor RenderFragment parameter through an invoker that
 * keeps the component it was given. Blazor requires attribute frames directly after the opening
 * frame and before any content, so attribute pieces must run before content pieces on the same
 * element.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        internal sealed partial class ChainedAttrFragment4
        {
            /// <summary>
            /// Runs render first and starts render2 at the index render returns. For example, from
            /// index 5, if render adds two attributes and returns 7, render2 writes from 7, so the
            /// two never share a sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Leaf fragment that writes one arbitrary value as content.
        /// </summary>
        internal sealed class ContentNode
        {
            public object Content;

            public ContentNode(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Uses exactly one sequence number and returns the next one, so a caller can chain it
            /// like any other fragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to the single-argument RenderFragment signature by keeping
        /// the component that the fragment needs.
        /// </summary>
        internal sealed class NodeFragmentInvoker5
        {
            public NodeRenderFragment fragment;
            /// <summary>
            /// Always set to Some(component) by ToolBarContentFragment2; the option form lets
            /// Invoke treat a missing component as null.
            /// </summary>
            public FSharpOption<IComponent> comp;

            public NodeFragmentInvoker5(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// The RenderFragment delegate passes no outer index, so the inner fragment numbers its
            /// own frames from 0. Its return value is not needed here and is discarded.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets the ToolBarContent parameter to a RenderFragment built from the given node
        /// fragment.
        /// </summary>
        internal sealed class ToolBarContentFragment2
        {
            public NodeRenderFragment fragment;

            public ToolBarContentFragment2(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// The RenderFragment is built here but runs only when the receiving component renders
            /// its toolbar, so the component is captured now for that later call. Only one
            /// attribute frame is written, hence index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "ToolBarContent", (object)new RenderFragment(new NodeFragmentInvoker5(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Same two-step chaining as ChainedAttrFragment4: render2 continues from the index render
        /// returns, which keeps attributes in the order they were composed.
        /// </summary>
        internal sealed class AttrFragmentChain5
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentChain5(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Writes one content frame from an object value; like ContentNode it takes a single
        /// sequence number.
        /// </summary>
        internal sealed class ContentEmitter
        {
            public object Content;

            public ContentEmitter(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Defers the node fragment until Blazor invokes the RenderFragment, then gives it the
        /// captured component and a fresh sequence start of 0.
        /// </summary>
        internal sealed class NodeFragmentRunner3
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentRunner3(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// DefaultArg yields the captured component, or null if the option is None.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Puts the node fragment under the ToolBarContent parameter, capturing the component
        /// through NodeFragmentRunner3.
        /// </summary>
        internal sealed class ToolBarContentWrapper2
        {
            public NodeRenderFragment fragment;

            public ToolBarContentWrapper2(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Writes a single attribute frame at index and reports index + 1 as the next free
            /// sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "ToolBarContent", (object)new RenderFragment(new NodeFragmentRunner3(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Attribute composition: whatever render writes comes first, then render2 starting where
        /// render stopped.
        /// </summary>
        internal sealed class AttrFragmentSequence5
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentSequence5(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Adds Loading = true after the frames of an earlier attribute fragment.
        /// </summary>
        internal sealed class LoadingFragment2
        {
            public AttrRenderFragment render;

            public LoadingFragment2(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// The earlier fragment runs first so that its attributes keep their place and Loading
            /// gets the index it returns. For example, if render returns 4, Loading is written at 4
            /// and 5 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Loading", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Like LoadingFragment2, but the Loading value comes from the stored Flag, so false can
        /// also be written.
        /// </summary>
        internal sealed class LoadingFlagFragment
        {
            public AttrRenderFragment render;
            public bool Flag;

            public LoadingFlagFragment(AttrRenderFragment render, bool flag)
            {
                this.render = render;
                this.Flag = flag;
            }

            /// <summary>
            /// Flag is boxed into the attribute frame and is read when Invoke runs, not when the
            /// object is built.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Loading", Flag);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends the LoadingProgressColor parameter after an earlier attribute fragment.
        /// </summary>
        internal sealed class LoadingProgressColorFragment2
        {
            public AttrRenderFragment render;
            public Color ProgressColor;

            public LoadingProgressColorFragment2(AttrRenderFragment render, Color progressColor)
            {
                this.render = render;
                this.ProgressColor = progressColor;
            }

            /// <summary>
            /// The Color value is boxed to object for the attribute frame. It takes the index after
            /// everything render wrote.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "LoadingProgressColor", (object)ProgressColor);
                return next + 1;
            }
        }

        /// <summary>
        /// Invoker behind HeaderContentFragment; it replays the node fragment with the captured
        /// component and numbering from 0.
        /// </summary>
        internal sealed class NodeFragmentDispatcher
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentDispatcher(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Combines an earlier attribute fragment with a HeaderContent parameter, so the header is
        /// set in the same chain as the attributes before it.
        /// </summary>
        internal sealed class HeaderContentFragment
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public HeaderContentFragment(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            /// <summary>
            /// The header RenderFragment is created at the index render returns. Its inner frames
            /// are written later, when the receiving component renders its header, not during this
            /// call.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                var someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "HeaderContent", (object)new RenderFragment(new NodeFragmentDispatcher(fragment, someComp).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Only stores a sequence of node fragments; no rendering logic is defined for it here.
        /// </summary>
        internal sealed class FragmentCollection3
        {
            public System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments;

            public FragmentCollection3(System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Delays running the node fragment until the HeaderContent RenderFragment is invoked, then
        /// gives it the captured component and starts its sequence at 0.
        /// </summary>
        internal sealed class NodeFragmentExecutor
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentExecutor(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Writes HeaderContent as the sole frame of this step, with no earlier attribute fragment
        /// in front of it.
        /// </summary>
        internal sealed class HeaderFragmentWrapper
        {
            public NodeRenderFragment fragment;

            public HeaderFragmentWrapper(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Wrapping the component in Some lets the invoker unwrap it with DefaultArg when the
            /// header content renders.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "HeaderContent", (object)new RenderFragment(new NodeFragmentExecutor(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Two-stage attribute pipeline: render2 receives the index render returns, so sequence
        /// numbers keep rising without gaps or overlaps across both.
        /// </summary>
        internal sealed class AttrFragmentPipeline2
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentPipeline2(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Content leaf with the same one-frame, index + 1 rule as ContentNode and ContentEmitter.
        /// </summary>
        internal sealed class ContentWriter3
        {
            public object Content;

            public ContentWriter3(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// AddContent writes a content frame at index. Placing it after attribute frames on the
            /// same element keeps to Blazor's rule that attributes come first.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs its node fragment inside the RenderFragment that HeaderFragmentPresenter supplies,
        /// with the captured component and sequence 0.
        /// </summary>
        internal sealed class NodeFragmentRenderer2
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentRenderer2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Sets HeaderContent from a node fragment through NodeFragmentRenderer2 and uses one
        /// sequence number.
        /// </summary>
        internal sealed class HeaderFragmentPresenter
        {
            public NodeRenderFragment fragment;

            public HeaderFragmentPresenter(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// The component passed in is the one the deferred header fragment will later receive.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "HeaderContent", (object)new RenderFragment(new NodeFragmentRenderer2(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Runs render and then render2, threading the returned index. Swapping them would change
        /// the attribute order and the sequence numbers each writes.
        /// </summary>
        internal sealed class AttrFragmentCombiner3
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentCombiner3(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Writes a single object as content and advances the sequence by one.
        /// </summary>
        internal sealed class ContentAppender
        {
            public object Content;

            public ContentAppender(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Invoker used by HeaderFragmentHost; it unwraps the captured component, using null if it
        /// is None, and numbers the inner frames from 0.
        /// </summary>
        internal sealed class NodeFragmentEmitter
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentEmitter(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Sets the HeaderContent parameter to a RenderFragment that renders the given node
        /// fragment later.
        /// </summary>
        internal sealed class HeaderFragmentHost
        {
            public NodeRenderFragment fragment;

            public HeaderFragmentHost(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Only the attribute frame is written now; its frames appear when the receiving
            /// component invokes the fragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "HeaderContent", (object)new RenderFragment(new NodeFragmentEmitter(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        internal sealed partial class AttrChain
        {
            /// <summary>
            /// The first attribute fragment; render2 is meant to start at the index this one
            /// returns.
            /// </summary>
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrChain(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
        }
    }
}
