/*
 * Builds Blazor render-tree pieces as small objects whose Invoke methods share one pattern: take
 * the owning component, a RenderTreeBuilder and a starting sequence number, write frames, and
 * return the next free sequence number. Chaining objects pass the number returned by one step into
 * the next, so frames from several steps get consecutive, non-overlapping sequence numbers. Slot
 * objects add a "TitleContent" or "Content" parameter whose value is a RenderFragment, which wraps
 * a node fragment with the owning component and renders it later from sequence 0. Content adders
 * write a plain object as content rather than as an attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering {
    internal static partial class FragmentBuilders {
        internal sealed partial class TitleAttribute {
            /// <summary>
            /// Runs the wrapped attribute fragment first, then adds "Title" at the sequence it
            /// returned and reports one past that. For example, called with index 5 where the
            /// wrapped fragment writes two attributes and returns 7, Title is written at 7 and 8 is
            /// returned to the caller.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)this.TitleText);
                return next + 1;
            }
        }
        
        [Serializable]
        [CompilerGenerated]
        internal sealed class ComponentFragmentWriter {
            /// <summary>
            /// Node fragment that is rendered each time Blazor invokes the RenderFragment built
            /// around this object.
            /// </summary>
            public NodeRenderFragment fragment;
            
            /// <summary>
            /// Owner component held as an option; Invoke turns None into null before calling the
            /// fragment.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public ComponentFragmentWriter(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            internal void Invoke(RenderTreeBuilder tb) {
                // The fragment starts at sequence 0 because it is rendered later by whichever
                // component receives the RenderFragment, with its own numbering. The returned next
                // sequence is discarded since nothing follows it here.
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class TitleContentSequence {
            
            /// <summary>
            /// Attribute fragment run before TitleContent is added, so its attributes come first
            /// and TitleContent takes the sequence it returns.
            /// </summary>
            public AttrRenderFragment render;
            
            public NodeRenderFragment fragment;
            
            public TitleContentSequence(AttrRenderFragment render, NodeRenderFragment fragment) {
                this.render = render;
                this.fragment = fragment;
            }
            
            /// <summary>
            /// Blazor throws if an attribute is added after a content frame for the same component,
            /// so all attributes from render and TitleContent itself are written here before any
            /// content can follow.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                RenderTreeBuilder target = builder;
                int sequence = next;
                string name = "TitleContent";
                // Wrapping comp in Some lets ComponentFragmentWriter hand the same component back
                // to the node fragment when the RenderFragment is rendered; a new writer and
                // delegate are created on each Invoke.
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                target.AddAttribute(sequence, name, (object)new RenderFragment(new FragmentBuilders.ComponentFragmentWriter(this.fragment, owner).Invoke));
                return next + 1;
            }
        }
        
        [Serializable]
        [CompilerGenerated]
        internal sealed class FragmentList13 {
            
            /// <summary>
            /// Stores the reference to the given sequence; it is not enumerated here, so a lazy
            /// sequence stays unevaluated until other code reads it.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;
            
            public FragmentList13(IEnumerable<NodeRenderFragment> fragments) {
                this.fragments = fragments;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ComponentFragmentEmitter {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public ComponentFragmentEmitter(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            /// <summary>
            /// Behaves like ComponentFragmentWriter.Invoke: the owner, or null when comp is None,
            /// is passed to the fragment with sequence 0, and the end sequence is dropped.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class TitleContentSection {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            public TitleContentSection(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
            
            /// <summary>
            /// Unlike TitleContentSequence, this runs no preceding attribute fragment, so
            /// TitleContent is written at exactly the given index; index 3 in gives TitleContent at
            /// 3 and 4 out.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                RenderTreeBuilder target = builder;
                int sequence = index;
                string name = "TitleContent";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                // The RenderFragment delegate is bound to a ComponentFragmentEmitter holding this
                // fragment and the current owner, so the content is rendered only when the
                // receiving component renders TitleContent.
                target.AddAttribute(sequence, name, (object)new RenderFragment(new FragmentBuilders.ComponentFragmentEmitter(this.fragment, owner).Invoke));
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ChainedAttrRender3 {
            
            public AttrRenderFragment render;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            
            public ChainedAttrRender3(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            
            /// <summary>
            /// Runs render first and feeds its returned sequence into render2, so render2's frames
            /// follow render's with no gap or overlap; the result is whatever render2 returns. With
            /// index 0, render writing one attribute returns 1, and render2 writing two more
            /// returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ObjectContentAdder {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;
            
            public ObjectContentAdder(object content) {
                this.Content = content;
            }
            
            /// <summary>
            /// Writes Content as a single content frame at index and claims one sequence number.
            /// Because Blazor rejects attributes added after content for the same element or
            /// component, this step must come after every attribute step in a chain.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ComponentFragmentPrinter {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public ComponentFragmentPrinter(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            /// <summary>
            /// Renders the captured fragment for the TitleContent slot built by TitleContentBlock,
            /// again from sequence 0 with the owner taken out of the option.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class TitleContentBlock {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            public TitleContentBlock(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
            
            /// <summary>
            /// Adds one TitleContent parameter at index and returns index + 1. It always uses one
            /// sequence number, however much the wrapped fragment renders, since that fragment runs
            /// only later inside the RenderFragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                RenderTreeBuilder target = builder;
                int sequence = index;
                string name = "TitleContent";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                target.AddAttribute(sequence, name, (object)new RenderFragment(new FragmentBuilders.ComponentFragmentPrinter(this.fragment, owner).Invoke));
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class PairedAttrRender2 {
            
            public AttrRenderFragment render;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            
            public PairedAttrRender2(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            
            /// <summary>
            /// Sequences two attribute fragments the same way as ChainedAttrRender3: the output
            /// sequence of render becomes the input of render2. Order matters, since swapping them
            /// changes which attribute gets which sequence number, and Blazor's diffing compares
            /// frames by sequence between renders.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ObjectContentInserter {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;
            
            public ObjectContentInserter(object content) {
                this.Content = content;
            }
            
            /// <summary>
            /// Same as ObjectContentAdder: one content frame at index and one number used; a null
            /// Content is passed straight to AddContent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ComponentFragmentFlusher {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public ComponentFragmentFlusher(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            /// <summary>
            /// Called each time the TitleContent RenderFragment from TitleContentPanel is rendered;
            /// it keeps no state between calls, so it can run any number of times.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class TitleContentPanel {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            public TitleContentPanel(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
            
            /// <summary>
            /// Writes TitleContent at index with no leading attribute step. The caller must pass an
            /// index not used by earlier frames in the same render, because it is used as given and
            /// not checked.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                RenderTreeBuilder target = builder;
                int sequence = index;
                string name = "TitleContent";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                target.AddAttribute(sequence, name, (object)new RenderFragment(new FragmentBuilders.ComponentFragmentFlusher(this.fragment, owner).Invoke));
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class SequencedAttrRender2 {
            
            public AttrRenderFragment render;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            
            public SequencedAttrRender2(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            
            /// <summary>
            /// Composes render and render2 into one attribute step; nesting such pairs builds
            /// chains of any length, with each link threading the sequence number forward.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ObjectContentAppender2 {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;
            
            public ObjectContentAppender2(object content) {
                this.Content = content;
            }
            
            /// <summary>
            /// Adds Content at index and returns index + 1; comp is ignored, so the same content is
            /// written for any owner.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, this.Content);
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ComponentFragmentRenderer3 {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public ComponentFragmentRenderer3(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            /// <summary>
            /// Passes the stored owner, or null when comp is None, to the fragment and starts at
            /// sequence 0 inside the RenderFragment made by TitleContentSlot.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class TitleContentSlot {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            public TitleContentSlot(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
            
            /// <summary>
            /// Another TitleContent slot: one frame at index and the next free number returned. The
            /// fragment is captured with Some(comp) so it later renders against the same component.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                RenderTreeBuilder target = builder;
                int sequence = index;
                string name = "TitleContent";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                target.AddAttribute(sequence, name, (object)new RenderFragment(new FragmentBuilders.ComponentFragmentRenderer3(this.fragment, owner).Invoke));
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class CombinedAttrRender3 {
            
            public AttrRenderFragment render;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            
            public CombinedAttrRender3(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            
            /// <summary>
            /// Threads the sequence number from render into render2 and returns the final value, so
            /// the caller continues numbering after both.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ComponentFragmentApplier {
            
            public NodeRenderFragment fragment;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public ComponentFragmentApplier(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            /// <summary>
            /// Renders the fragment for the "Content" parameter built by ContentAfterRender, from
            /// sequence 0, with the owner unwrapped.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ContentAfterRender {
            
            public AttrRenderFragment render;
            
            public NodeRenderFragment fragment;
            
            public ContentAfterRender(AttrRenderFragment render, NodeRenderFragment fragment) {
                this.render = render;
                this.fragment = fragment;
            }
            
            /// <summary>
            /// Runs the attribute fragment first, then adds a "Content" parameter at the returned
            /// sequence. For example, index 2 with render writing one attribute gives Content at 3
            /// and returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = this.render.Invoke(comp, builder, index);
                RenderTreeBuilder target = builder;
                int sequence = next;
                string name = "Content";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                target.AddAttribute(sequence, name, (object)new RenderFragment(new FragmentBuilders.ComponentFragmentApplier(this.fragment, owner).Invoke));
                return next + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class FragmentCollection5 {
            
            /// <summary>
            /// Stores the reference to the given sequence without enumerating it, so any deferred
            /// work in it is not triggered here.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;
            
            public FragmentCollection5(IEnumerable<NodeRenderFragment> fragments) {
                this.fragments = fragments;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ComponentFragmentCommitter {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public ComponentFragmentCommitter(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            /// <summary>
            /// Invoked through the RenderFragment from ContentSlot2; the owner comes from the
            /// option, numbering restarts at 0, and the returned number is dropped.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb) {
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class ContentSlot2 {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            public ContentSlot2(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
            
            /// <summary>
            /// Adds only the Content parameter at index, with no preceding attribute step, and
            /// returns index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                RenderTreeBuilder target = builder;
                int sequence = index;
                string name = "Content";
                FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
                target.AddAttribute(sequence, name, (object)new RenderFragment(new FragmentBuilders.ComponentFragmentCommitter(this.fragment, owner).Invoke));
                return index + 1;
            }
        }
        [Serializable]
        [CompilerGenerated]
        internal sealed class JoinedAttrRender {
            
            public AttrRenderFragment render;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            
            public JoinedAttrRender(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }
            
            /// <summary>
            /// Runs render, then render2 with the threaded sequence number, and returns the number
            /// after both. If either throws, the frames already written stay in the builder, since
            /// nothing here removes them.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
    }
}
