/*
 * Builds Blazor render-tree pieces that set the Header and Columns parameters of a component and
 * add plain content, in the index-passing style of Fun.Blazor attribute fragments. Each Header or
 * Columns attribute type holds a NodeRenderFragment and, when invoked, writes one attribute at the
 * given sequence index. That attribute's value is a RenderFragment pairing the node with the
 * current component; a runner object replays the node when that fragment is later rendered. The
 * pair types chain two attribute fragments so that the index returned by the first is where the
 * second starts. Content types write one content frame, and every index-returning Invoke hands
 * back the index for the next step so callers can keep chaining.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        /// <summary>
        /// Writes a Header attribute whose RenderFragment is built by FooterNodeInvoker from the
        /// held node and the current component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderFooterAttr
        {
            /// <summary>
            /// The node for the Header fragment; it is only stored here and runs when that fragment
            /// is rendered, not when Invoke runs.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public HeaderFooterAttr(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder builder2 = builder;
                int index2 = index;

                string attributeName = "Header";

                // Wrapping the component in Some means the invoker always gets a present option,
                // even if comp itself is null.
                FSharpOption<IComponent> value = FSharpOption<IComponent>.Some(comp);

                // The attribute value is a delegate, so the node is rendered later, in the builder
                // of whatever renders the Header parameter, not in this builder.
                builder2.AddAttribute(index2, attributeName, new RenderFragment(new FooterNodeInvoker(fragment, value).Invoke));

                // One frame was written, so the next free sequence index is index + 1; for
                // example, index 4 writes Header at 4 and returns 5.
                return index + 1;
            }
        }

        /// <summary>
        /// Chains two attribute fragments into one step that writes both in order against the same
        /// component and builder.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderAttrPair
        {
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public HeaderAttrPair(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render runs first and its return value is where render2 starts, so the two never
                // share a sequence number. Example: index 2, render writes at 2 and returns 3,
                // render2 writes at 3 and returns 4, which is returned.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes one content frame holding a stored value; the component argument is not used.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderContentValue
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public HeaderContentValue(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent _component, RenderTreeBuilder builder, int index)
            {
                // AddContent with an object appends a text content frame for that value at the
                // given sequence index.
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Deferred body of a Header fragment: when Blazor renders the RenderFragment, Invoke
        /// replays the stored node into that fragment's builder.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderNodeRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public HeaderNodeRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg gives the option's value when it is Some and null when it is None.
                // Numbering starts at 0 because the child builder belongs to a separate fragment,
                // and the returned index is dropped since nothing is written after the node.
                int _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Header attribute with a node body, rendered through HeaderNodeRunner rather than
        /// FooterNodeInvoker.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderTemplateAttr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public HeaderTemplateAttr(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder b = builder;
                int seq = index;
                string k = "Header";
                // The component is stored as Some so the node sees the component that owned this
                // attribute when the fragment renders later.
                FSharpOption<IComponent> B_ = FSharpOption<IComponent>.Some(comp);
                b.AddAttribute(seq, k, new RenderFragment(new HeaderNodeRunner(fragment, B_).Invoke));
                // Returns the slot after the single attribute frame, for example index 7 gives 8.
                return index + 1;
            }
        }

        /// <summary>
        /// Same two-step chaining as HeaderAttrPair: the first fragment's returned index starts the
        /// second.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderAttrPairB
        {
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public HeaderAttrPairB(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A render that writes no frames and returns its input index lets render2 start at
                // the same index.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Same single content frame writer as HeaderContentValue, taking one sequence slot.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderContentValueB
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public HeaderContentValueB(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent _component, RenderTreeBuilder builder, int index)
            {
                // The stored value is written as text content at exactly the index passed in.
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Deferred replay used by HeaderTemplateAttrB, matching HeaderNodeRunner step for step.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderNodeRunnerB
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public HeaderNodeRunnerB(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // Runs only when the Header fragment is rendered, with sequence numbers starting
                // at 0 in that fragment's builder.
                int _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Header attribute whose fragment is replayed by HeaderNodeRunnerB.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderTemplateAttrB
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public HeaderTemplateAttrB(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder b = builder;
                int seq = index;
                string k = "Header";
                FSharpOption<IComponent> B_ = FSharpOption<IComponent>.Some(comp);
                // The runner captures both node and component, so the fragment can be rendered
                // after this Invoke returns.
                b.AddAttribute(seq, k, new RenderFragment(new HeaderNodeRunnerB(fragment, B_).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Chains two attribute fragments; the returned index is whatever the second one returns.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HeaderAttrPairC
        {
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public HeaderAttrPairC(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Deferred body of the Columns fragment added by ColumnsAttrAfterRender.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsNodeRunner
        {
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public ColumnsNodeRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // Replays the node at sequence 0 inside the Columns fragment's own builder; its
                // returned index is not used.
                int _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Runs one attribute fragment and then adds a Columns attribute right after it, in a
        /// single step.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsAttrAfterRender
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;
            public ColumnsAttrAfterRender(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render goes first so the Columns attribute lands at the index it returns instead
                // of on one of its frames.
                int seq = render.Invoke(comp, builder, index);
                RenderTreeBuilder b = builder;
                int seq2 = seq;
                string k = "Columns";
                FSharpOption<IComponent> B_ = FSharpOption<IComponent>.Some(comp);
                // The Columns value is a delegate over the node and Some(comp), evaluated when the
                // Columns parameter is rendered.
                b.AddAttribute(seq2, k, new RenderFragment(new ColumnsNodeRunner(fragment, B_).Invoke));

                // The Columns frame took slot seq, so seq + 1 is next. Example: index 3, render
                // writes two attributes and returns 5, Columns goes at 5, and 6 is returned.
                int index2 = seq + 1;
                return index2;
            }
        }

        /// <summary>
        /// Holds a sequence of nodes as given; nothing here enumerates it, so a lazy sequence stays
        /// unevaluated.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsFragmentList
        {
            public IEnumerable<NodeRenderFragment> fragments;

            public ColumnsFragmentList(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Deferred replay used by ColumnsTemplateAttr.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsNodeRunnerB
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public ColumnsNodeRunnerB(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // Starts at sequence 0 because numbering is local to the Columns fragment's
                // builder.
                int _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Columns attribute with a node body, replayed through ColumnsNodeRunnerB.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsTemplateAttr
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public ColumnsTemplateAttr(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder b = builder;
                int seq = index;
                string k = "Columns";
                FSharpOption<IComponent> B_ = FSharpOption<IComponent>.Some(comp);
                // The node is not run now; it runs each time Blazor renders the Columns fragment.
                b.AddAttribute(seq, k, new RenderFragment(new ColumnsNodeRunnerB(fragment, B_).Invoke));

                // One attribute frame was written, so the following fragment starts at index + 1.
                return index + 1;

            }
        }

        /// <summary>
        /// Chains two attribute fragments, feeding the first one's returned index to the second.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsAttrPair
        {
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public ColumnsAttrPair(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example: index 0, render writes two frames and returns 2, render2 writes one and
                // returns 3.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes one content frame for a stored value and takes one sequence slot.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsContentValue
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ColumnsContentValue(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent _component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Deferred replay used by ColumnsTemplateAttrB.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsNodeRunnerC
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public ColumnsNodeRunnerC(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None option would pass null as the component, but every caller shown stores
                // Some(comp).
                int _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Columns attribute whose fragment is replayed by ColumnsNodeRunnerC.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsTemplateAttrB
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public ColumnsTemplateAttrB(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder b = builder;
                int seq = index;
                string k = "Columns";
                FSharpOption<IComponent> B_ = FSharpOption<IComponent>.Some(comp);
                // The runner holds this call's component, so later renders use it and not a later
                // caller's.
                b.AddAttribute(seq, k, new RenderFragment(new ColumnsNodeRunnerC(fragment, B_).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Chains two attribute fragments so their frames use consecutive sequence indexes.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsAttrPairB
        {
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public ColumnsAttrPairB(AttrRenderFragment render, AttrRenderFragment render2)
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
        /// Writes one content frame for a stored value at the given index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsContentValueB
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ColumnsContentValueB(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent _component, RenderTreeBuilder builder, int index)
            {
                // The value is stored at construction time, so the text written is the value held
                // then.
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Deferred replay used by ColumnsTemplateAttrC.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsNodeRunnerD
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public ColumnsNodeRunnerD(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Columns attribute whose fragment is replayed by ColumnsNodeRunnerD.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsTemplateAttrC
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public ColumnsTemplateAttrC(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder b = builder;
                int seq = index;
                string k = "Columns";
                FSharpOption<IComponent> B_ = FSharpOption<IComponent>.Some(comp);
                // The RenderFragment is created per Invoke, so each render pass of the outer
                // fragment builds a new one.
                b.AddAttribute(seq, k, new RenderFragment(new ColumnsNodeRunnerD(fragment, B_).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Chains two attribute fragments; the index returned by render is where render2 writes.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsAttrPairC
        {
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public ColumnsAttrPairC(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ObjectContentFragment2
        {
            /// <summary>
            /// Value set in the constructor and kept for later reads; nothing in this type uses it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ObjectContentFragment2(object content)
            {
                this.Content = content;
            }
        }
    }
}
