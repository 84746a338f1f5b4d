/*
 * Writes attributes and text into a Blazor RenderTreeBuilder through small objects whose Invoke
 * takes a component, the builder and a starting sequence number, writes frames there and returns
 * the next free number, so one counter threads through a chain. The chaining objects run an
 * earlier writer first and pass its result on. The ItemDot writers store a RenderFragment bound to
 * a holder that captures the node fragment and the current component; the fragment runs only when
 * Blazor renders that parameter. The Value and ValueChanged writers pass a value and wrap an F#
 * function, plain or Task-returning, as an EventCallback whose receiver is the component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace AutocompleteRendering {
  static partial class FragmentBuilders {
    internal sealed partial class ComponentFragmentInvoker6
    {
        /// <summary>
        /// Has the RenderFragment shape, taking a builder and returning nothing, so a delegate over
        /// it can be given to Blazor as a parameter value; Blazor calls it later with the builder
        /// for that content, using the fragment and comp fields this object holds.
        /// </summary>
        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // DefaultArg yields the stored component when the option is Some and null when it is
            // None. The fragment's numbering starts at 0, and the next free index it returns is
            // dropped because nothing else is written after it in this call.
            int _result = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Extends an earlier attribute chain with an ItemDot parameter whose value is a RenderFragment
    /// over the node fragment, so the new attribute lands right after whatever render wrote.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ItemDotAttrChain
    {
        /// <summary>
        /// Earlier attribute writer; it runs first and so decides which sequence number ItemDot
        /// receives.
        /// </summary>
        public global::Fun.Blazor.AttrRenderFragment render;

        /// <summary>
        /// Node content for the ItemDot RenderFragment; it is not run while the attributes are
        /// being written.
        /// </summary>
        public global::Fun.Blazor.NodeRenderFragment fragment;

        public ItemDotAttrChain(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }

        /// <summary>
        /// Example: with index 4 and a render that writes two attributes and returns 6, ItemDot is
        /// added at 6 and 7 is returned for the next writer.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Running render before adding ItemDot keeps the sequence numbers rising within one
            // builder.
            int num = this.render.Invoke(comp, builder, index);
            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = num;
            string attributeName = "ItemDot";
            // The component is captured now, at attribute time, so when the fragment runs later it
            // receives the component that wrote this attribute.
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> someComp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // A new holder is made on each call and the RenderFragment delegate is bound to its
            // Invoke; the node fragment itself runs only when the receiving component renders the
            // ItemDot parameter.
            target.AddAttribute(sequence, attributeName, new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentInvoker6(fragment, someComp).Invoke));
            // The ItemDot attribute uses exactly one sequence number, so the next free one is num
            // + 1.
            return num + 1;
        }
    }

    /// <summary>
    /// Holds a sequence of node fragments and has no behavior of its own; the constructor stores
    /// the reference without enumerating it, so a lazy sequence is walked only by code that reads
    /// the field.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class FragmentSequence10
    {
        public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;

        public FragmentSequence10(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    /// <summary>
    /// Holder behind the RenderFragment that ItemDotFragmentWriter stores: it keeps the node
    /// fragment and the component option until Blazor calls Invoke.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentCaller2
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        /// <summary>
        /// Some when made by ItemDotFragmentWriter, though the wrapped component can itself be
        /// null.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public ComponentFragmentCaller2(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Not run when the attribute is written; Blazor calls it through the RenderFragment
        /// delegate with the builder for the ItemDot content.
        /// </summary>
        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // Falls back to null only when comp is None; numbering inside the fragment starts at 0
            // and its returned next index is discarded.
            int _result = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Writes the ItemDot parameter on its own at the given index, with no earlier attribute writer
    /// in front of it.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ItemDotFragmentWriter
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        public ItemDotFragmentWriter(global::Fun.Blazor.NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Example: index 0 puts ItemDot at sequence 0 and returns 1.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = index;
            string attributeName = "ItemDot";
            // Wrapping comp as Some means DefaultArg in the holder returns comp itself, giving
            // null only if comp was null.
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> someComp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The fragment is deferred behind a new ComponentFragmentCaller2, so the attribute
            // value is a delegate, not rendered output.
            target.AddAttribute(sequence, attributeName, new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentCaller2(fragment, someComp).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Joins two attribute writers into one: render writes first and render2 continues from the
    /// number it returns, so both share one rising counter.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class AttrRenderPair2
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render2;

        public AttrRenderPair2(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Example: index 2, render writes one attribute and returns 3, render2 writes two and
            // returns 5, so the pair returns 5. The same comp and builder go to both writers.
            return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Writes x as text content at the given index and uses one sequence number; comp is not used.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentWriter7
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public object x;

        public ContentWriter7(object x)
        {
            this.x = x;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // AddContent with an object writes the value's string form as a text frame rather than
            // an attribute.
            builder.AddContent(index, this.x);
            return index + 1;
        }
    }

    /// <summary>
    /// RenderFragment holder for ItemDotFragmentWrapper, carrying the node fragment and the
    /// component option until Blazor renders the ItemDot content.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class OptionalComponentFragment
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public OptionalComponentFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // Returns comp's value when Some and null when None, then runs the fragment from
            // sequence 0; the index it returns is not needed.
            int _result = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Writes the ItemDot parameter at the given index with a new OptionalComponentFragment behind
    /// the RenderFragment, and uses one sequence number.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ItemDotFragmentWrapper
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        public ItemDotFragmentWrapper(global::Fun.Blazor.NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = index;
            string attributeName = "ItemDot";
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> someComp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // A new holder and delegate are made on each call, carrying the component passed to
            // this Invoke.
            target.AddAttribute(sequence, attributeName, new global::Microsoft.AspNetCore.Components.RenderFragment(new OptionalComponentFragment(fragment, someComp).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Joins two attribute writers: render2 starts at the number render returns, and its result
    /// becomes the chain's result.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChainedAttrRender4
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render2;

        public ChainedAttrRender4(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Example: index 0 with a render that writes one attribute and returns 1, and a
            // render2 that writes one more and returns 2, gives 2.
            return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Adds x as text at index, ignoring comp, and hands back index + 1 for the next writer.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentAdder2
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public object x;

        public ContentAdder2(object x)
        {
            this.x = x;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Text frames take a sequence number just like attributes, so content mixed into a
            // chain must also return the next free index.
            builder.AddContent(index, this.x);
            return index + 1;
        }
    }

    /// <summary>
    /// Holder whose Invoke serves as the ItemDot RenderFragment written by ItemDotFragmentEmitter.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentRunner11
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public ComponentFragmentRunner11(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Because the RenderFragment shape returns nothing, the int from the fragment is kept only
        /// in a local.
        /// </summary>
        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // DefaultArg unwraps comp, giving null for None; the fragment starts numbering at 0 in
            // the builder Blazor supplies.
            int _result = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Writes ItemDot at the given index with the node fragment deferred behind a
    /// ComponentFragmentRunner11; the attribute uses exactly one sequence number.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ItemDotFragmentEmitter
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        public ItemDotFragmentEmitter(global::Fun.Blazor.NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = index;
            string attributeName = "ItemDot";
            // comp is wrapped as Some here, so the holder hands back comp itself rather than its
            // null fallback.
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> someComp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The delegate is bound to a fresh runner, so each call captures the component passed
            // in on that call.
            target.AddAttribute(sequence, attributeName, new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentRunner11(fragment, someComp).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Runs render then render2 with one comp and builder, threading the sequence number so
    /// render2's first frame comes right after render's last.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class AttrRenderChain3
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render2;

        public AttrRenderChain3(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Example: if render writes nothing and returns index unchanged, say 7, render2 also
            // starts at 7.
            return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Text-content writer: puts x's string form at index and returns the next number.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentAppender5
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public object x;

        public ContentAppender5(object x)
        {
            this.x = x;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // comp goes unused here; only the builder and index matter.
            builder.AddContent(index, this.x);
            return index + 1;
        }
    }

    /// <summary>
    /// Keeps the node fragment and the component option for the RenderFragment that
    /// ItemDotFragmentBuilder stores.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentExecutor2
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public ComponentFragmentExecutor2(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            // Calls the fragment with the unwrapped component, or null for None, starting from
            // sequence 0; the returned next index is unused.
            int _result = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Writes the ItemDot parameter at the given index with a ComponentFragmentExecutor2 behind the
    /// RenderFragment.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ItemDotFragmentBuilder
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        public ItemDotFragmentBuilder(global::Fun.Blazor.NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Example: index 3 writes ItemDot at 3 and returns 4.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = index;
            string attributeName = "ItemDot";
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> someComp = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The executor keeps fragment and the captured component, so rendering ItemDot later
            // reruns the same fragment with that component.
            target.AddAttribute(sequence, attributeName, new global::Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragmentExecutor2(fragment, someComp).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Two-step attribute chain: render, then render2 from the number render returns; the
    /// sequence's result is render2's.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class AttrRenderSequence3
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render2;

        public AttrRenderSequence3(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Example: render given 1 that writes two attributes returns 3, render2 writes at 3
            // and returns 4, so the whole returns 4.
            return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Adds a Value parameter after an earlier attribute chain; x is captured when the object is
    /// built and is written as it was then.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueAttrFragment<T>
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        public T x;

        public ValueAttrFragment(global::Fun.Blazor.AttrRenderFragment render, T x)
        {
            this.render = render;
            this.x = x;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // render runs first so Value's sequence number follows its frames.
            int num = this.render.Invoke(comp, builder, index);
            // With T unconstrained this resolves to the object overload of AddAttribute, so a
            // value-type x is boxed.
            builder.AddAttribute(num, "Value", this.x);
            // Example: a render returning 5 puts Value at 5, and this returns 6.
            return num + 1;
        }
    }

    /// <summary>
    /// Adapts an F# function returning Unit to the Action&lt;T&gt; shape that
    /// EventCallback.Factory.Create accepts.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueActionWrapper<T>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn;

        public ValueActionWrapper(global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
        {
            this.fn = fn;
        }

        internal void Invoke(T value)
        {
            // The Unit result is dropped; only the function's side effects matter to the callback.
            this.fn.Invoke(value);
        }
    }

    /// <summary>
    /// Writes a binding pair, Value and ValueChanged, with no earlier writer in front of it.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueBindingFragment<T>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public T value;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn;

        public ValueBindingFragment(T value, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
        {
            this.value = value;
            this.fn = fn;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Example: index 3 puts Value at 3 and ValueChanged at 4, and the method returns 5;
            // writing Value first keeps the two numbers in order.
            builder.AddAttribute(index, "Value", this.value);
            // The callback's receiver is comp, so Blazor routes the event through that component,
            // and a ComponentBase re-renders after fn runs; fn receives the new value as T through
            // a new wrapper made on each call.
            builder.AddAttribute<T>(index + 1, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new ValueActionWrapper<T>(fn).Invoke));
            return index + 2;
        }
    }

    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComposedAttrRender
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render2;

        public ComposedAttrRender(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // comp and builder pass unchanged to both writers; only the index moves between them.
            return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Turns the Unit-returning F# function into an Action&lt;T&gt; for the ValueChanged
    /// EventCallback built by ValueChangedFragment.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChangedActionWrapper<T>
    {
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn;

        public ChangedActionWrapper(global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
        {
            this.fn = fn;
        }

        internal void Invoke(T value)
        {
            this.fn.Invoke(value);
        }
    }

    /// <summary>
    /// Adds a ValueChanged callback after an earlier attribute chain without writing Value itself.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueChangedFragment<T>
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn;

        public ValueChangedFragment(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.Unit> fn)
        {
            this.render = render;
            this.fn = fn;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // render runs first, so with render returning 6 the callback goes at 6 and 7 is
            // returned.
            int num = this.render.Invoke(comp, builder, index);
            // comp is the receiver, so the event is handled through that component; the F#
            // function is reached through a new ChangedActionWrapper on each call.
            builder.AddAttribute<T>(num, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new ChangedActionWrapper<T>(fn).Invoke));
            return num + 1;
        }
    }

    /// <summary>
    /// Adapts a Task-returning F# function to Func&lt;T, Task&gt; so that an async handler can back
    /// an EventCallback&lt;T&gt;.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class AsyncValueHandler<T>
    {
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn;

        public AsyncValueHandler(global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn)
        {
            this.fn = fn;
        }

        internal global::System.Threading.Tasks.Task Invoke(T x)
        {
            // Task<Unit> is a Task, so the function's task is returned as is and the EventCallback
            // can await it; the Unit value is never read.
            return this.fn.Invoke(x);
        }
    }

    /// <summary>
    /// Adds a ValueChanged callback after an earlier chain whose handler is asynchronous, without
    /// writing Value.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class AsyncValueChangedFragment<T>
    {
        public global::Fun.Blazor.AttrRenderFragment render;

        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn;

        public AsyncValueChangedFragment(global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<T, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn)
        {
            this.render = render;
            this.fn = fn;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Example: render given 0 that returns 2 places ValueChanged at 2, and 3 is returned.
            int num = this.render.Invoke(comp, builder, index);
            // Blazor awaits the Func<T, Task> handler's task, so a ComponentBase receiver renders
            // again once the task completes.
            builder.AddAttribute<T>(num, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<T>(comp, new AsyncValueHandler<T>(fn).Invoke));
            return num + 1;
        }
    }
  }
}
