/*
 * Builds Blazor render-tree steps that set the "CustomFooter", "FooterClass", "ColGroup" and
 * "PagerContent" parameters on a component. Each step is a small object that holds its captured
 * values, and its Invoke method performs the step. Attribute steps take the component, a
 * RenderTreeBuilder and a sequence index. They write their frames and return the next free index,
 * so one step's result becomes the next step's starting index. Node invokers pair a
 * NodeRenderFragment with a captured component and expose a RenderFragment-shaped Invoke, which
 * becomes the value of the "ColGroup" and "PagerContent" attributes. Chained steps run two
 * attribute steps back to back, content steps write a single content frame, and the sequence
 * holders only keep a collection of node fragments.
 */
namespace AutocompleteRendering {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text.Json.Serialization;
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Core;
    using IComponent = Microsoft.AspNetCore.Components.IComponent;

    internal static partial class FragmentBuilders {
        /// <summary>
        /// Sets "CustomFooter" to the constant true, right after the frames of the wrapped
        /// attribute step.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class FooterFlagFragment {
            // Instance fields
            public AttrRenderFragment render;

            // Constructors
            public FooterFlagFragment(AttrRenderFragment render) {
                // The wrapped step is only read inside Invoke, so it runs again each time this
                // step is invoked.
                this.render = render;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The earlier step runs first so its frames precede this attribute, and it returns
                // the first index it left unused; for example, starting at 3 and writing frames at
                // 3 and 4, it returns 5.
                int a = this.render.Invoke(comp, builder, index);
                // The attribute takes the index the earlier step returned, 5 in the example, so it
                // does not reuse a sequence number that step wrote.
                builder.AddAttribute(a, "CustomFooter", true);
                // Adding one accounts for the single attribute frame, so in the example the caller
                // gets 6 and the next step starts there.
                return a + 1;
            }
        }
        /// <summary>
        /// Works like the constant footer step, but the "CustomFooter" value is the flag captured
        /// at construction, so false can be passed as well as true.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class CustomFooterFlagFragment {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// Set only by the constructor; a different footer setting needs a new step object.
            /// </summary>
            public bool ShowFooter;

            // Constructors
            public CustomFooterFlagFragment(AttrRenderFragment render, bool showFooter) {
                this.render = render;
                this.ShowFooter = showFooter;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Runs the wrapped step first; its return value is where this step's own frame
                // goes.
                int a = this.render.Invoke(comp, builder, index);
                // The captured bool is written at the index the earlier step handed back.
                builder.AddAttribute(a, "CustomFooter", this.ShowFooter);
                // Returns one past the attribute frame; starting at 0 with an earlier step that
                // writes nothing, the result is 1.
                return a + 1;
            }
        }
        /// <summary>
        /// Passes the captured CSS class string to the component's "FooterClass" parameter after
        /// the wrapped step has written its frames.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class FooterClassFragment {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// Holds the class string exactly as given; nothing here trims, checks or merges it.
            /// </summary>
            public string FooterCssClass;

            // Constructors
            public FooterClassFragment(AttrRenderFragment render, string footerCssClass) {
                this.render = render;
                this.FooterCssClass = footerCssClass;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // As in the footer steps, the wrapped step decides where this attribute lands by
                // the index it returns.
                int a = this.render.Invoke(comp, builder, index);
                // The cast to object selects the general object-valued AddAttribute overload
                // instead of the string-specific one.
                builder.AddAttribute(a, "FooterClass", (object)this.FooterCssClass);
                // One frame was added, so the next free index is one past it.
                return a + 1;
            }
        }
        /// <summary>
        /// Adapts a NodeRenderFragment to the RenderFragment shape by capturing the fragment and a
        /// component. ColGroupAttrFragment uses it to build its "ColGroup" value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ComponentNodeInvoker4 {
            // Instance fields
            public NodeRenderFragment fragment;
            /// <summary>
            /// Kept as an option; Invoke unwraps it with DefaultArg and uses null when it is None.
            /// The step in this file wraps whatever component it was given in Some, so a null
            /// component still arrives as null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            // Constructors
            public ComponentNodeInvoker4(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                // Only stored here; the node fragment is not run until Invoke is called with a
                // builder.
                this.fragment = fragment;
                this.comp = comp;
            }

            // Instance methods
            internal void Invoke(RenderTreeBuilder tb) {
                // The node fragment numbers its frames from 0 in the builder passed to the
                // delegate, separately from the outer step's index. The returned index is
                // discarded because nothing follows it in this delegate.
                int a = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Runs the wrapped attribute step, then sets "ColGroup" to a RenderFragment that later
        /// renders the captured node fragment with the same component.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ColGroupAttrFragment {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// Not invoked during this step's Invoke; it runs only when the resulting
            /// RenderFragment is itself invoked.
            /// </summary>
            public NodeRenderFragment fragment;

            // Constructors
            public ColGroupAttrFragment(AttrRenderFragment render, NodeRenderFragment fragment) {
                // Both fragments are fixed for the life of the step; only the component varies
                // between calls.
                this.render = render;
                this.fragment = fragment;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The earlier step's return value fixes where "ColGroup" is written.
                int a = this.render.Invoke(comp, builder, index);
                // A new invoker and delegate are created on every call, capturing this call's
                // component rather than a stored one, so repeated renders with different
                // components each get their own.
                builder.AddAttribute(a, "ColGroup",
                    new RenderFragment(new FragmentBuilders.ComponentNodeInvoker4(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                // The RenderFragment attribute occupies one sequence number, hence the single
                // increment.
                return a + 1;
            }
        }
        /// <summary>
        /// Only holds a sequence of node fragments and has no behaviour of its own.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class FragmentSequence4 {
            // Instance fields
            public IEnumerable<NodeRenderFragment> fragments;

            // Constructors
            public FragmentSequence4(IEnumerable<NodeRenderFragment> fragments) {
                // The reference is stored as given, so a lazily produced sequence is evaluated
                // only where it is later enumerated, and changes to a mutable collection remain
                // visible.
                this.fragments = fragments;
            }
        }
        /// <summary>
        /// Same adapter shape as ComponentNodeInvoker4, here paired with ColGroupNodeFragment.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class DefaultComponentNodeInvoker {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            /// <summary>
            /// Unwrapped with DefaultArg in Invoke, falling back to null when None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            // Constructors
            public DefaultComponentNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                // Stores the fragment and the optional component; no rendering happens at
                // construction.
                this.fragment = fragment;
                this.comp = comp;
            }

            // Instance methods
            internal void Invoke(RenderTreeBuilder tb) {
                // Numbering inside the delegate restarts at 0 because the delegate writes to
                // whatever builder invokes it.
                int a = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Writes "ColGroup" directly at the given index with no preceding attribute step, so it
        /// can start a chain of steps.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ColGroupNodeFragment {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            // Constructors
            public ColGroupNodeFragment(NodeRenderFragment fragment) {
                // This is the only captured value; the component comes from each Invoke call.
                this.fragment = fragment;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Without an earlier step, the attribute goes exactly at the caller's index; given
                // index 4, "ColGroup" is written at 4.
                builder.AddAttribute(index, "ColGroup",
                    new RenderFragment(new FragmentBuilders.DefaultComponentNodeInvoker(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                // Returns 5 in that example, the next free index.
                return index + 1;
            }
        }
        /// <summary>
        /// Composes two attribute steps into one: render runs at the caller's index, and render2
        /// starts where render stopped.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ChainedAttrFragment5 {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// The second step, which receives the index the first one returns.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            // Constructors
            public ChainedAttrFragment5(AttrRenderFragment render, AttrRenderFragment render2) {
                // The constructor order fixes which step runs first.
                this.render = render;
                this.render2 = render2;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // For example, from index 0, if render writes one frame it returns 1, and render2
                // writes at 1 and returns 2, which becomes the result. Swapping the two calls
                // would reorder the frames and their sequence numbers.
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Writes the captured object as one content frame at the given index; the component
        /// argument is ignored.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ContentFragment6 {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            // Constructors
            public ContentFragment6(object content) {
                // Typed as object, so any value can be captured; how it is shown is left to the
                // builder.
                this.Content = content;
            }

            // Instance methods
            internal int Invoke(IComponent arg7, RenderTreeBuilder builder, int index) {
                // Content uses the caller's index directly, as no earlier step is wrapped.
                builder.AddContent(index, this.Content);
                // One frame was written; from index 7, the result is 8.
                return index + 1;
            }
        }
        /// <summary>
        /// Another NodeRenderFragment-to-RenderFragment adapter, this one created by
        /// FallbackColGroupFragment.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class FallbackComponentNodeInvoker {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            /// <summary>
            /// None falls back to null through DefaultArg in Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            // Constructors
            public FallbackComponentNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                // Captured once; the pairing of fragment and component does not change afterwards.
                this.fragment = fragment;
                this.comp = comp;
            }

            // Instance methods
            internal void Invoke(RenderTreeBuilder tb) {
                // Renders the node fragment from sequence 0 in the delegate's builder and ignores
                // the index it returns.
                int a = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Writes "ColGroup" at the given index with no preceding step, building its value through
        /// FallbackComponentNodeInvoker.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class FallbackColGroupFragment {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            // Constructors
            public FallbackColGroupFragment(NodeRenderFragment fragment) {
                // Kept for building the delegate on each Invoke.
                this.fragment = fragment;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The component passed to this call is wrapped in Some and captured by the new
                // invoker.
                builder.AddAttribute(index, "ColGroup",
                    new RenderFragment(new FragmentBuilders.FallbackComponentNodeInvoker(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                // One attribute frame, so the caller continues one index later.
                return index + 1;
            }
        }
        /// <summary>
        /// Runs render, then render2 starting at the index render returned, and yields render2's
        /// result.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ChainedAttrFragmentB {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// The step that runs second.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            // Constructors
            public ChainedAttrFragmentB(AttrRenderFragment render, AttrRenderFragment render2) {
                // The first argument becomes the step that runs first.
                this.render = render;
                this.render2 = render2;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // With render writing two frames from index 2 (returning 4) and render2 writing
                // one, the result is 5.
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Writes the captured object as a single content frame at the caller's index.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ContentFragmentB2 {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            // Constructors
            public ContentFragmentB2(object content) {
                // Kept as object and passed straight to AddContent.
                this.Content = content;
            }

            // Instance methods
            internal int Invoke(IComponent arg7, RenderTreeBuilder builder, int index) {
                // The component argument is not used for content frames.
                builder.AddContent(index, this.Content);
                // Advances by exactly one frame.
                return index + 1;
            }
        }
        /// <summary>
        /// Adapter turning a node fragment and a captured component into a RenderFragment-shaped
        /// Invoke, created by SecondaryColGroupFragment.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class SecondaryComponentNodeInvoker {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            /// <summary>
            /// DefaultArg turns None into null when Invoke runs.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            // Constructors
            public SecondaryComponentNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                // No rendering at construction; the values are only kept.
                this.fragment = fragment;
                this.comp = comp;
            }

            // Instance methods
            internal void Invoke(RenderTreeBuilder tb) {
                // The nested fragment starts at sequence 0; its returned index is not needed.
                int a = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Writes "ColGroup" at the caller's index, wrapping the captured node fragment via
        /// SecondaryComponentNodeInvoker.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class SecondaryColGroupFragment {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            // Constructors
            public SecondaryColGroupFragment(NodeRenderFragment fragment) {
                // The only stored value; the component is supplied per call.
                this.fragment = fragment;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Each call allocates a fresh invoker bound to this call's component.
                builder.AddAttribute(index, "ColGroup",
                    new RenderFragment(new FragmentBuilders.SecondaryComponentNodeInvoker(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                // Returns the index after the attribute frame.
                return index + 1;
            }
        }
        /// <summary>
        /// Two attribute steps run in order; the first step's returned index seeds the second.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ChainedAttrFragmentC {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// Receives the first step's returned index.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            // Constructors
            public ChainedAttrFragmentC(AttrRenderFragment render, AttrRenderFragment render2) {
                // The argument order determines the frame order.
                this.render = render;
                this.render2 = render2;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The result is whatever render2 returns, so the total advance equals the frames
                // written by both steps.
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Writes the captured value as one content frame; the component argument is ignored.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ContentFragmentC2 {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            // Constructors
            public ContentFragmentC2(object content) {
                // Stored unchanged as object.
                this.Content = content;
            }

            // Instance methods
            internal int Invoke(IComponent arg7, RenderTreeBuilder builder, int index) {
                // The frame uses the caller's index as given.
                builder.AddContent(index, this.Content);
                // One past the content frame.
                return index + 1;
            }
        }
        /// <summary>
        /// Adapter used by TertiaryColGroupFragment to give a node fragment the RenderFragment
        /// shape.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class TertiaryComponentNodeInvoker {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            /// <summary>
            /// Unwrapped with DefaultArg, so None becomes null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            // Constructors
            public TertiaryComponentNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                // Only stores the pair for later rendering.
                this.fragment = fragment;
                this.comp = comp;
            }

            // Instance methods
            internal void Invoke(RenderTreeBuilder tb) {
                // The nested fragment numbers from 0 in the delegate's builder; the return value
                // is dropped.
                int a = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Writes "ColGroup" at the caller's index, with its value produced by
        /// TertiaryComponentNodeInvoker.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class TertiaryColGroupFragment {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            // Constructors
            public TertiaryColGroupFragment(NodeRenderFragment fragment) {
                // Captured for use on every Invoke.
                this.fragment = fragment;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The current component is wrapped in Some and bound into a new delegate.
                builder.AddAttribute(index, "ColGroup",
                    new RenderFragment(new FragmentBuilders.TertiaryComponentNodeInvoker(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                // One attribute frame written, so the next index is one higher.
                return index + 1;
            }
        }
        /// <summary>
        /// Chains two attribute steps, passing the first one's returned index to the second.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ChainedAttrFragmentD {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// The second step in the chain.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            // Constructors
            public ChainedAttrFragmentD(AttrRenderFragment render, AttrRenderFragment render2) {
                // The first constructor argument runs first in Invoke.
                this.render = render;
                this.render2 = render2;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Both steps receive the same component and builder; only the index is threaded
                // between them.
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Adapter whose Invoke renders the captured node fragment with the captured component;
        /// PagerContentFragment2 uses it for "PagerContent".
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class PagerComponentNodeInvoker {
            // Instance fields
            public NodeRenderFragment fragment;
            /// <summary>
            /// Turned into null by DefaultArg when None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            // Constructors
            public PagerComponentNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                // Fixed at construction; no rendering happens here.
                this.fragment = fragment;
                this.comp = comp;
            }

            // Instance methods
            internal void Invoke(RenderTreeBuilder tb) {
                // Numbering in the nested fragment starts at 0, independent of the outer attribute
                // index.
                int a = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Runs the wrapped attribute step, then sets "PagerContent" to a RenderFragment that
        /// renders the captured node fragment with the same component.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class PagerContentFragment2 {
            // Instance fields
            public AttrRenderFragment render;
            /// <summary>
            /// Rendered only when the "PagerContent" fragment is invoked, not during this step.
            /// </summary>
            public NodeRenderFragment fragment;

            // Constructors
            public PagerContentFragment2(AttrRenderFragment render, NodeRenderFragment fragment) {
                // Both fragments are kept for the life of the step.
                this.render = render;
                // The node fragment rendered inside the "PagerContent" delegate.
                this.fragment = fragment;
            }

            // Instance methods
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The earlier step's return value is where "PagerContent" goes.
                int a = this.render.Invoke(comp, builder, index);
                // A new PagerComponentNodeInvoker is built on each call, capturing this call's
                // component.
                builder.AddAttribute(a, "PagerContent",
                    new RenderFragment(new FragmentBuilders.PagerComponentNodeInvoker(this.fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                // Returns one past the attribute frame, for the next step in the chain.
                return a + 1;
            }
        }
        /// <summary>
        /// Holds a sequence of node fragments and has no methods.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class FragmentSequenceB {
            // Instance fields
            public IEnumerable<NodeRenderFragment> fragments;

            // Constructors
            public FragmentSequenceB(IEnumerable<NodeRenderFragment> fragments) {
                // Only the reference is stored; evaluation of a lazy sequence is deferred to
                // whoever enumerates it.
                this.fragments = fragments;
            }
        }
        /// <summary>
        /// Adapter pairing a node fragment with a captured component and rendering it from sequence
        /// 0 in the builder it receives.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class QuaternaryComponentNodeInvoker {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            /// <summary>
            /// DefaultArg in Invoke turns None into null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            // Constructors
            public QuaternaryComponentNodeInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                // Stores the fragment and the component without rendering anything.
                this.fragment = fragment;
                this.comp = comp;
            }

            // Instance methods
            internal void Invoke(RenderTreeBuilder tb) {
                // The index the node fragment returns is not used, because the delegate writes
                // nothing after it.
                int a = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed partial class PagerContentFragment {
            // Instance fields
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
        }
    }
}
