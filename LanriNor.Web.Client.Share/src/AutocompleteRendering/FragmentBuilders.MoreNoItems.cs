/*
 * These closures let Fun.Blazor attribute builders attach MoreItemsTemplate and NoItemsTemplate
 * child content to a component, and chain attribute writers into one pass over a
 * RenderTreeBuilder. Each Invoke that returns an int takes the owning component, the builder and
 * the next sequence number. It writes its frames starting at that number and returns the number
 * after the last one it used, so one writer's result can be fed into the next. Template writers
 * wrap a node fragment and its owner in a runner object and hand the runner's Invoke to the
 * builder as a RenderFragment, so the fragment is not rendered where the attribute is written.
 * Content closures add a single content frame, and the sequence holders just keep a set of node
 * fragments.
 */
namespace AutocompleteRendering
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections.Generic;

    internal static partial class FragmentBuilders
    {
        /// <summary>
        /// Runs an earlier attribute writer first and then adds a MoreItemsTemplate attribute after
        /// its frames, so both happen in one chained call.
        /// </summary>
        [Serializable]
        internal sealed class MoreItemsAttrWithRender
        {
            /// <summary>
            /// Writer for the attributes that come before the template; the sequence number it
            /// returns decides where the template attribute goes.
            /// </summary>
            public AttrRenderFragment render;
            /// <summary>
            /// Node fragment used as the MoreItemsTemplate content; it is only captured here for
            /// the delegate, not rendered.
            /// </summary>
            public NodeRenderFragment fragment;

            public MoreItemsAttrWithRender(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            /// <summary>
            /// Worked example: called with index 4, if render writes two frames it returns 6. The
            /// template attribute is then written at 6, and 7 is returned for the next writer.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The owner is wrapped as Some, so the renderer built below receives the component
                // in the same option form that the runner classes store.
                var owner = FSharpOption<IComponent>.Some(comp);
                // The cast to object selects the AddAttribute overload that takes an object value.
                // The delegate is bound to a ComponentFragmentRenderer2 built from this fragment
                // and owner.
                builder.AddAttribute(next, "MoreItemsTemplate", (object)new RenderFragment(new ComponentFragmentRenderer2(fragment, owner).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Keeps a sequence of node fragments in one field; the enumerable is stored exactly as
        /// passed to the constructor.
        /// </summary>
        [Serializable]
        internal sealed class FragmentSequence5
        {
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentSequence5(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Adapts a three-argument node fragment to the single-argument RenderFragment shape by
        /// capturing the fragment and its owner.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentRunner1
        {
            public NodeRenderFragment fragment;
            /// <summary>
            /// Owner as an option; DefaultArg turns None into a null component and unwraps Some to
            /// the component itself.
            /// </summary>
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner1(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Runs with whatever builder renders the template. Numbering restarts at 0 inside that
            /// delegate, and the next index the fragment returns is discarded.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes only a MoreItemsTemplate attribute, with no preceding writer, and builds its
        /// delegate from ComponentFragmentRunner1.
        /// </summary>
        [Serializable]
        internal sealed class MoreItemsAttrClosure1
        {
            public NodeRenderFragment fragment;

            public MoreItemsAttrClosure1(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Uses exactly one sequence number: with index 2, the attribute is written at 2 and 3
            /// is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "MoreItemsTemplate", (object)new RenderFragment(new ComponentFragmentRunner1(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Composes two attribute writers: render runs first, and render2 continues from the
        /// sequence number render returns.
        /// </summary>
        [Serializable]
        internal sealed class AttrFragmentChainOne
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentChainOne(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner call runs first. For example, with index 0, render writes one frame
                // and returns 1; render2 then starts at 1, and its result is the chain's result.
                // Reversing the calls would reverse the frame order in the tree.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Adds a single content frame holding any object value.
        /// </summary>
        [Serializable]
        internal sealed class ContentFragmentOne
        {
            public object content;

            public ContentFragmentOne(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The object overload of AddContent is used because the stored value is typed
                // object, so any kind of value can be passed through here.
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Same adapter as ComponentFragmentRunner1; MoreItemsAttrClosure2 builds its template
        /// delegate from this one.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentRunner22
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner22(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Standalone MoreItemsTemplate writer that behaves like MoreItemsAttrClosure1 but builds
        /// its delegate from ComponentFragmentRunner22.
        /// </summary>
        [Serializable]
        internal sealed class MoreItemsAttrClosure2
        {
            public NodeRenderFragment fragment;

            public MoreItemsAttrClosure2(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                // The attribute name has to match the receiving component's parameter name,
                // because Blazor binds attributes to component parameters by name.
                builder.AddAttribute(index, "MoreItemsTemplate", (object)new RenderFragment(new ComponentFragmentRunner22(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Two-step attribute composer; the index render returns is the starting index for render2,
        /// and render2's result is returned.
        /// </summary>
        [Serializable]
        internal sealed class AttrFragmentChainTwo
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentChainTwo(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Adds one content frame at the given index and returns index + 1, so 7 becomes 8.
        /// </summary>
        [Serializable]
        internal sealed class ContentFragmentTwo
        {
            public object content;

            public ContentFragmentTwo(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Runner that MoreItemsAttrClosure3 uses for its template delegate; the fragment always
        /// starts at sequence 0.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentRunner32
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner32(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Since the owner is created with Some, the component itself is passed on; only a
                // None option would give null.
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Standalone MoreItemsTemplate writer that builds its delegate from
        /// ComponentFragmentRunner32 and uses one sequence number.
        /// </summary>
        [Serializable]
        internal sealed class MoreItemsAttrClosure3
        {
            public NodeRenderFragment fragment;

            public MoreItemsAttrClosure3(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "MoreItemsTemplate", (object)new RenderFragment(new ComponentFragmentRunner32(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Composer that chains render and then render2 over one builder, passing the sequence
        /// number along.
        /// </summary>
        [Serializable]
        internal sealed class AttrFragmentChainThree
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentChainThree(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Single content frame writer; advances the sequence number by one.
        /// </summary>
        [Serializable]
        internal sealed class ContentFragmentThree
        {
            public object content;

            public ContentFragmentThree(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Runner that MoreItemsAttrClosure4 uses for its template delegate.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentRunner42
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner42(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Standalone MoreItemsTemplate writer that builds its delegate from
        /// ComponentFragmentRunner42.
        /// </summary>
        [Serializable]
        internal sealed class MoreItemsAttrClosure4
        {
            public NodeRenderFragment fragment;

            public MoreItemsAttrClosure4(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "MoreItemsTemplate", (object)new RenderFragment(new ComponentFragmentRunner42(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Composer that runs render first and passes its result to render2 as the starting index.
        /// </summary>
        [Serializable]
        internal sealed class AttrFragmentChainFour
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentChainFour(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Runner that NoItemsAttrWithRender uses for its NoItemsTemplate delegate.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentRunner52
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner52(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Counterpart of MoreItemsAttrWithRender that writes a NoItemsTemplate attribute after an
        /// earlier writer's frames.
        /// </summary>
        [Serializable]
        internal sealed class NoItemsAttrWithRender
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public NoItemsAttrWithRender(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render must run first, so the index it returns places the template attribute
                // after its frames. For example, a start of 0 with one frame written puts the
                // template at 1 and returns 2.
                int next = render.Invoke(comp, builder, index);
                var owner = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "NoItemsTemplate", (object)new RenderFragment(new ComponentFragmentRunner52(fragment, owner).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Holds a sequence of node fragments exactly as passed to the constructor, in the same way
        /// as FragmentSequence5.
        /// </summary>
        [Serializable]
        internal sealed class FragmentSequenceAlt
        {
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentSequenceAlt(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Runner that NoItemsAttrClosure1 uses for its NoItemsTemplate delegate.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentRunner6
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentRunner6(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Standalone NoItemsTemplate writer with no preceding writer; it uses a single sequence
        /// number.
        /// </summary>
        [Serializable]
        internal sealed class NoItemsAttrClosure1
        {
            public NodeRenderFragment fragment;

            public NoItemsAttrClosure1(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var owner = FSharpOption<IComponent>.Some(comp);
                // A new runner and delegate are built on every Invoke, so the delegate captures
                // the component passed to that call.
                builder.AddAttribute(index, "NoItemsTemplate", (object)new RenderFragment(new ComponentFragmentRunner6(fragment, owner).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Composer that chains render and render2, with the second writer continuing from the
        /// first writer's returned index.
        /// </summary>
        [Serializable]
        internal sealed class AttrFragmentChainFive
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentChainFive(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Single content frame writer that returns index + 1.
        /// </summary>
        [Serializable]
        internal sealed class ContentFragmentFour
        {
            public object content;

            public ContentFragmentFour(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        [Serializable]
        internal sealed partial class ComponentFragmentRenderer2
        {
            /// <summary>
            /// Node fragment that MoreItemsAttrWithRender passes in for its MoreItemsTemplate
            /// delegate.
            /// </summary>
            public NodeRenderFragment fragment;
            /// <summary>
            /// Owner that MoreItemsAttrWithRender wraps in Some before passing it in with the
            /// fragment.
            /// </summary>
            public FSharpOption<IComponent> comp;
        }
    }
}
