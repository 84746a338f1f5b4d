/*
 * Small callable objects that write pieces of a Blazor render tree, all following one contract:
 * Invoke takes the component, the RenderTreeBuilder and a sequence index, writes frames starting
 * at that index, and returns the next free index. Content writers add a stored value as one
 * content frame. Pair combiners run two attribute writers back to back, feeding the first one's
 * returned index into the second. Attribute writers wrap a NodeRenderFragment in a Blazor
 * RenderFragment and add it as the "MessageContent" or "CancelButton" attribute, using a runner
 * object that later invokes the node fragment with the captured component, starting from index 0.
 * Each object keeps its inputs in public fields set by its constructor and shares no other state.
 */
namespace AutocompleteRendering {
    internal static partial class FragmentBuilders {
        /// <summary>
        /// Holds one value and writes it as a single content frame; Invoke ignores the component
        /// argument.
        /// </summary>
        internal sealed class ContentCapture {
            /// <summary>
            /// Typed as object so any content can reach AddContent. It is read on every Invoke, so
            /// a change made before rendering changes what gets written.
            /// </summary>
            public object Value;

            public ContentCapture(object value)
            {
                Value = value;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int seq;
                // Uses exactly one sequence slot: with index 7 the content is written at 7 and 8
                // is returned for the next writer.
                builder.AddContent(index, Value);
                seq = index + 1;
                return seq;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment, which needs a component, a builder and an index, to the
        /// one-argument RenderFragment shape that Blazor accepts as an attribute value.
        /// </summary>
        internal sealed class FragmentComponentRunner
        {
            public Fun.Blazor.NodeRenderFragment fragment;
            /// <summary>
            /// Option-wrapped component; None becomes null when the fragment runs.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public FragmentComponentRunner(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // DefaultArg unwraps comp, or yields null when it is None. The nested fragment
                // starts at sequence 0 rather than at any outer index. Its returned next index is
                // dropped, because a RenderFragment returns nothing.
                a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Writes the stored node fragment as the "MessageContent" attribute on whatever element or
        /// component is currently open in the builder.
        /// </summary>
        internal sealed class MessageContentAttributeWriter
        {
            public Fun.Blazor.NodeRenderFragment fragment;

            public MessageContentAttributeWriter(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b = builder;
                int c = index;
                string e = "MessageContent";
                // Wrapping the incoming component in Some lets the runner hand that same component
                // to the fragment at render time. The fragment does not run here; it runs only
                // when Blazor invokes the RenderFragment.
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> a = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // A new runner is bound on every Invoke, so each render pass captures the
                // component passed to that particular call.
                b.AddAttribute(c, e, new Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.FragmentComponentRunner(fragment, a).Invoke));
                int seq;
                // One attribute frame is written, so with index 2 the attribute sits at 2 and 3 is
                // returned.
                seq = index + 1;
                return seq;
            }
        }

        /// <summary>
        /// Runs two attribute writers in sequence. The order matters because render2 starts exactly
        /// where render left off.
        /// </summary>
        internal sealed class AttrFragmentChain2 {
            public Fun.Blazor.AttrRenderFragment render;
            public Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentChain2(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Trace: with index 0, if render writes two frames and returns 2, render2 writes
                // from 2, and its result (say 3) is returned. Both writers receive the same
                // component and builder.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes its value as one content frame at index and returns index + 1, the same contract
        /// as ContentCapture.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ObjectContentWriter3 {
            public object Value;

            public ObjectContentWriter3(object value) {
                Value = value;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int seq;
                // Value goes to AddContent exactly as stored; a null Value gets no extra handling
                // in this method.
                builder.AddContent(index, Value);
                seq = index + 1;
                return seq;
            }
        }
        /// <summary>
        /// Runner paired with MessageContentAttributeSetter. It runs the fragment from index 0 with
        /// the unwrapped component, or with null if comp is None.
        /// </summary>
        internal sealed class ComponentFragmentRunner3
        {
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentFragmentRunner3(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // When comp is None, the fragment receives a null component, so any fragment that
                // reads the component sees null in that case.
                a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }
        /// <summary>
        /// Writes the same "MessageContent" attribute as MessageContentAttributeWriter, but binds a
        /// ComponentFragmentRunner3 as the value.
        /// </summary>
        internal sealed class MessageContentAttributeSetter
        {
            public Fun.Blazor.NodeRenderFragment fragment;

            public MessageContentAttributeSetter(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b = builder;
                int c = index;
                string e = "MessageContent";
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> a = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The attribute name is fixed. Because the value is a RenderFragment, the
                // receiving component decides when, and whether, the fragment renders.
                b.AddAttribute(c, e, new Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.ComponentFragmentRunner3(fragment, a).Invoke));
                int seq;
                seq = index + 1;
                return seq;
            }
        }

        /// <summary>
        /// Chains two attribute writers in order, threading the sequence index from the first into
        /// the second.
        /// </summary>
        internal sealed class AttrFragmentPair {
            public Fun.Blazor.AttrRenderFragment render;
            public Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentPair(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Evaluation order is fixed: render runs before render2, so the frames from render
                // always come before those from render2 in the builder.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Single-frame content writer: it adds Value at index and moves the sequence on by one.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ObjectContentRenderer {
            public object Value;

            public ObjectContentRenderer(object value) {
                Value = value;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int seq;
                // With index 10, Value lands at 10 and the caller continues from 11.
                builder.AddContent(index, Value);
                seq = index + 1;
                return seq;
            }
        }
        /// <summary>
        /// Runner for MessageContentAttributeEmitter. It unwraps comp and runs the fragment from
        /// sequence 0 into the builder Blazor supplies.
        /// </summary>
        internal sealed class OptionalComponentRunner
        {
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public OptionalComponentRunner(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // The fragment receives the captured component, not whatever component is
                // rendering when the RenderFragment fires.
                a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }
        /// <summary>
        /// A third writer for the "MessageContent" attribute; its value is bound to an
        /// OptionalComponentRunner.
        /// </summary>
        internal sealed class MessageContentAttributeEmitter
        {
            public Fun.Blazor.NodeRenderFragment fragment;

            public MessageContentAttributeEmitter(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b = builder;
                int c = index;
                string e = "MessageContent";
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> a = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // Only one attribute frame is added, whatever the fragment later renders, so the
                // returned index is always index + 1.
                b.AddAttribute(c, e, new Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.OptionalComponentRunner(fragment, a).Invoke));
                int seq;
                seq = index + 1;
                return seq;
            }
        }

        /// <summary>
        /// Two-step attribute writer: render's returned index becomes render2's starting index, and
        /// render2's result is returned.
        /// </summary>
        internal sealed class AttrFragmentSequence2 {
            public Fun.Blazor.AttrRenderFragment render;
            public Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentSequence2(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // If render writes nothing and returns index unchanged, render2 starts at the same
                // index the caller passed in.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Runs an earlier attribute writer, then appends a "CancelText" string attribute after it.
        /// </summary>
        internal sealed class CancelTextAttribute {
            public Fun.Blazor.AttrRenderFragment render;
            /// <summary>
            /// Passed to AddAttribute as is; this class does not check for a null string.
            /// </summary>
            public string CancelText;

            public CancelTextAttribute(Fun.Blazor.AttrRenderFragment render, string cancelText)
            {
                this.render = render;
                CancelText = cancelText;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The earlier writer runs first, and its returned index places the new attribute:
                // with index 4 and render returning 6, CancelText is written at 6 and 7 is
                // returned.
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "CancelText", CancelText);
                int seq;
                seq = a + 1;
                return seq;
            }
        }

        /// <summary>
        /// Runner for CancelButtonRenderer. It runs the fragment from index 0 with the unwrapped
        /// component.
        /// </summary>
        internal sealed class CancelButtonFragmentRunner
        {
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public CancelButtonFragmentRunner(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // A None comp reaches the fragment as null.
                a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Combines an earlier attribute writer and a "CancelButton" fragment attribute in a single
        /// Invoke.
        /// </summary>
        internal sealed class CancelButtonRenderer {
            public Fun.Blazor.AttrRenderFragment render;
            public Fun.Blazor.NodeRenderFragment fragment;

            public CancelButtonRenderer(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // render decides where the attribute lands. For example, with index 1 and render
                // returning 3, CancelButton goes at 3 and the result is 4.
                int a = render.Invoke(comp, builder, index);
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder c = builder;
                int d = a;
                string e = "CancelButton";
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> b = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The runner captures Some(comp) from this call, so the fragment later receives
                // the component this writer was invoked with.
                c.AddAttribute(d, e, new Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.CancelButtonFragmentRunner(fragment, b).Invoke));
                int seq;
                // The next index is computed from render's result, not from the original index;
                // using index here would reuse slots that render already filled.
                seq = a + 1;
                return seq;
            }
        }

        /// <summary>
        /// Only stores a sequence of node fragments. It has no Invoke, so it writes nothing to a
        /// builder by itself.
        /// </summary>
        internal sealed class FragmentCollection2 {
            /// <summary>
            /// Stores the reference it is given without enumerating it; any lazy sequence is
            /// evaluated only by code that reads this field.
            /// </summary>
            public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;

            public FragmentCollection2(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments) {
                this.fragments = fragments;
            }
        }
        /// <summary>
        /// Despite its name, it adds no attribute itself. It only runs its fragment into the
        /// builder it is given, from index 0, and acts as the RenderFragment value for
        /// CancelButtonAttributeSetter.
        /// </summary>
        internal sealed class CancelButtonAttributeWriter
        {
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public CancelButtonAttributeWriter(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // The component passed in is comp unwrapped, or null when comp is None.
                a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Adds the "CancelButton" attribute directly at index, with no preceding writer, unlike
        /// CancelButtonRenderer.
        /// </summary>
        internal sealed class CancelButtonAttributeSetter
        {
            public Fun.Blazor.NodeRenderFragment fragment;

            public CancelButtonAttributeSetter(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b = builder;
                int c = index;
                string e = "CancelButton";
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> a = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // The attribute value defers the fragment; it renders only when the receiving
                // component invokes it.
                b.AddAttribute(c, e, new Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.CancelButtonAttributeWriter(fragment, a).Invoke));
                int seq;
                seq = index + 1;
                return seq;
            }
        }

        /// <summary>
        /// Chains two attribute writers so that their frames occupy consecutive sequence ranges.
        /// </summary>
        internal sealed class AttrFragmentCombiner {
            public Fun.Blazor.AttrRenderFragment render;
            public Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentCombiner(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The result is whatever render2 returns, so the total slots used equal the sum
                // used by both writers.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes one content frame holding Value and returns the following index.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentObjectHolder {
            public object Value;

            public ContentObjectHolder(object value) {
                Value = value;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int seq;
                // With index 0, content is written at 0 and 1 is returned.
                builder.AddContent(index, Value);
                seq = index + 1;
                return seq;
            }
        }
        /// <summary>
        /// Runner paired with CancelButtonAttributeEmitter. It runs its fragment from index 0 with
        /// the unwrapped component.
        /// </summary>
        internal sealed class ComponentOptionalRunner
        {
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentOptionalRunner(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // The index the fragment returns is not passed anywhere, because RenderFragment
                // has no return value.
                a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }
        /// <summary>
        /// A further "CancelButton" attribute writer that, like CancelButtonAttributeSetter, writes
        /// at the incoming index with no preceding writer.
        /// </summary>
        internal sealed class CancelButtonAttributeEmitter
        {
            public Fun.Blazor.NodeRenderFragment fragment;

            public CancelButtonAttributeEmitter(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b = builder;
                int c = index;
                string e = "CancelButton";
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> a = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // Some(comp) ties the fragment to the component given to this call, not to the one
                // rendering later.
                b.AddAttribute(c, e, new Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.ComponentOptionalRunner(fragment, a).Invoke));
                int seq;
                seq = index + 1;
                return seq;
            }
        }

        /// <summary>
        /// Runs render then render2 on the same builder, threading the index between them.
        /// </summary>
        internal sealed class AttrFragmentJoiner {
            public Fun.Blazor.AttrRenderFragment render;
            public Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentJoiner(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // For index 5, render returning 6 and render2 returning 7 gives a result of 7.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// One-frame content writer: Value at index, index + 1 returned.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContentValueRenderer {
            public object Value;

            public ContentValueRenderer(object value) {
                Value = value;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int seq;
                // The component argument plays no part; only the builder and index are used.
                builder.AddContent(index, Value);
                seq = index + 1;
                return seq;
            }
        }
        /// <summary>
        /// Runs its fragment into the given builder from index 0 with the unwrapped component,
        /// matching the RenderFragment shape Blazor calls.
        /// </summary>
        internal sealed class OptionalComponentInvoker
        {
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public OptionalComponentInvoker(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // DefaultArg yields the wrapped component when comp is Some and null when it is
                // None.
                a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

    }
}
