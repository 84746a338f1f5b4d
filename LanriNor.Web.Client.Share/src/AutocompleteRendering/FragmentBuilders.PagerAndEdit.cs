/*
 * These classes are small render steps for Blazor markup built with Fun.Blazor. Each Invoke takes
 * the owning component, a RenderTreeBuilder and a starting sequence number, writes its frames, and
 * returns the next free number, so steps can be chained without reusing a number. Attribute pairs
 * run the first fragment and feed the number it returns into the second. The PagerContent steps
 * set a child-content parameter whose RenderFragment later replays a node fragment from sequence 0
 * with the owner component. The remaining steps append one attribute after an earlier fragment: a
 * ReadOnly flag, or commit/cancel click callbacks built from F# functions and bound to the owning
 * component.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using System.Text.Json;

namespace AutocompleteRendering;
static partial class FragmentBuilders {
    internal sealed partial class PagerContentFragment
    {
        /// <summary>
        /// Only stores the node fragment; nothing is rendered until Invoke runs and, later, until
        /// the receiving component renders the parameter.
        /// </summary>
        public PagerContentFragment(Fun.Blazor.NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
        /// <summary>
        /// Writes exactly one attribute frame, so the number returned is always one more than the
        /// number received, whatever the wrapped fragment contains.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            // The attribute takes the caller's own number; the wrapped fragment's frames get their
            // numbers inside the RenderFragment, not here.
            int sequence = index;
            // Blazor matches this name against the receiving component's parameters, so it must
            // equal that parameter's name exactly.
            string attributeName = "PagerContent";
            // The owner is wrapped as an F# option so the deferred renderer receives the same
            // component that is rendering this attribute now.
            Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // A new RenderFragment delegate is built on every Invoke; the node fragment runs only
            // when the receiving component invokes this parameter, not during this call.
            target.AddAttribute(sequence, attributeName, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.ComponentFragmentRenderer2(fragment, owner).Invoke));
            // Example: index 5 puts PagerContent at sequence 5 and returns 6 for the next step.
            return index + 1;
        }
    }
    /// <summary>
    /// Runs two attribute fragments one after the other as if they were one.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class ChainedAttrFragment
    {
        /// <summary>
        /// Runs first; the number it returns becomes render2's starting number.
        /// </summary>
        public Fun.Blazor.AttrRenderFragment render;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render2;
        public ChainedAttrFragment(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
            this.render = render;
            this.render2 = render2;
        }
        /// <summary>
        /// The inner call runs first, so render's frames come before render2's. Example: index 3,
        /// render writes two frames and returns 5, render2 starts at 5 and its return value is
        /// passed straight back.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }
    /// <summary>
    /// Writes one content frame from a value chosen when the step was built.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class ContentFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;
        public ContentFragment(object content) {
            this.Content = content;
        }
        /// <summary>
        /// AddContent with an object argument adds a text frame built from the value's string form;
        /// the step always uses one sequence number.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }
    /// <summary>
    /// Adapts a node fragment to Blazor's RenderFragment shape, which takes only the builder, by
    /// carrying the owner component alongside it.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class NodeFragmentInvoker
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment fragment;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
        public NodeFragmentInvoker(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }
        /// <summary>
        /// A RenderFragment body is a fresh sequence region, so numbering restarts at 0 here rather
        /// than continuing from the outer builder's numbers.
        /// </summary>
        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
            // DefaultArg passes null as the component when comp is None; the number returned is
            // not needed because nothing follows inside this region.
            int next = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }
    /// <summary>
    /// Sets the PagerContent parameter like PagerContentFragment, but replays the node fragment
    /// through NodeFragmentInvoker.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class PagerContentNodeFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment fragment;
        public PagerContentNodeFragment(Fun.Blazor.NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
        /// <summary>
        /// Uses one sequence number for the attribute; the node fragment's own numbering starts at
        /// 0 inside the deferred RenderFragment.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = index;
            string attributeName = "PagerContent";
            // Some(comp) is built even if comp is null, and DefaultArg then passes that null on to
            // the fragment.
            Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The delegate captures fragment and owner at this moment, so later changes to the
            // fragment field do not affect a RenderFragment already handed to Blazor.
            target.AddAttribute(sequence, attributeName, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.NodeFragmentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }
    /// <summary>
    /// Same two-step chaining as ChainedAttrFragment: render writes first and render2 continues
    /// from the number it returns.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class AttrFragmentChain
    {
        public Fun.Blazor.AttrRenderFragment render;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render2;
        public AttrFragmentChain(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
            this.render = render;
            this.render2 = render2;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // The order of the calls fixes the order of the frames; swapping render and render2
            // would swap their attributes in the tree.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }
    /// <summary>
    /// Despite its name it writes a content frame, not an attribute, and uses one sequence number.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class ContentAttrFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;
        public ContentAttrFragment(object content) {
            this.Content = content;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // Example: index 8 writes the text at 8 and returns 9.
            builder.AddContent(index, Content);
            return index + 1;
        }
    }
    /// <summary>
    /// Turns a node fragment plus an optional owner into a builder-only callback suitable for a
    /// RenderFragment.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class NodeFragmentThunk
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment fragment;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
        public NodeFragmentThunk(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }
        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
            // Starts at 0 inside the new render region and passes null when no owner is set; the
            // returned number is dropped.
            int next = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }
    /// <summary>
    /// Puts a PagerContent parameter on the component being built, with NodeFragmentThunk as the
    /// deferred renderer.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class PagerContentThunk
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment fragment;
        public PagerContentThunk(Fun.Blazor.NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = index;
            string attributeName = "PagerContent";
            Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // The RenderFragment created here runs the node fragment only when the receiving
            // component renders PagerContent.
            target.AddAttribute(sequence, attributeName, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.NodeFragmentThunk(fragment, owner).Invoke));
            // One frame was written, so the next step starts one higher.
            return index + 1;
        }
    }
    /// <summary>
    /// Joins two attribute fragments by threading the sequence number from the first into the
    /// second.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class AttrFragmentSequence
    {
        public Fun.Blazor.AttrRenderFragment render;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render2;
        public AttrFragmentSequence(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
            this.render = render;
            this.render2 = render2;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // Example: index 0, render returns 1 after one frame, render2 writes at 1 and whatever
            // it returns is the result.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }
    /// <summary>
    /// Writes the stored value as one text frame at the given number.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class ObjectContentFragment
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;
        public ObjectContentFragment(object content) {
            this.Content = content;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // The component argument is unused; only the builder and number matter for plain
            // content.
            builder.AddContent(index, Content);
            return index + 1;
        }
    }
    /// <summary>
    /// Wraps a node fragment and its owner so Blazor can call it with just a builder.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class NodeFragmentRunner
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment fragment;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
        public NodeFragmentRunner(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }
        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
            // Restarting at 0 is correct because the outer builder's numbers do not carry into a
            // RenderFragment body.
            int next = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
        }
    }
    /// <summary>
    /// Another PagerContent step, replaying its node fragment through NodeFragmentRunner.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class PagerContentRunner
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.NodeRenderFragment fragment;
        public PagerContentRunner(Fun.Blazor.NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
            int sequence = index;
            string attributeName = "PagerContent";
            Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // A new runner and delegate are made per render, each holding the fragment and owner
            // current at that moment.
            target.AddAttribute(sequence, attributeName, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.NodeFragmentRunner(fragment, owner).Invoke));
            return index + 1;
        }
    }
    /// <summary>
    /// Chains two attribute fragments so callers can treat the pair as one fragment.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class AttrFragmentPairing
    {
        public Fun.Blazor.AttrRenderFragment render;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render2;
        public AttrFragmentPairing(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
            this.render = render;
            this.render2 = render2;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // render2 receives whatever number render returns, so neither needs to know how many
            // frames the other writes.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }
    /// <summary>
    /// Runs an earlier attribute fragment and then always adds ReadOnly set to true.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class ReadOnlyAttrFragment
    {
        public Fun.Blazor.AttrRenderFragment render;
        public ReadOnlyAttrFragment(Fun.Blazor.AttrRenderFragment render) {
            this.render = render;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // The earlier fragment writes first; its return value is where the new attribute goes.
            int next = render.Invoke(comp, builder, index);
            // Placed after the earlier attributes so the sequence numbers keep increasing; Blazor
            // matches ReadOnly by name against the component's parameters.
            builder.AddAttribute(next, "ReadOnly", true);
            // Example: index 4, render writes frames 4 and 5 and returns 6, ReadOnly is written at
            // 6, and 7 is returned.
            return next + 1;
        }
    }
    /// <summary>
    /// Like ReadOnlyAttrFragment, but the ReadOnly value comes from a field instead of being fixed
    /// to true.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class ReadOnlyFlagAttrFragment
    {
        public Fun.Blazor.AttrRenderFragment render;
        /// <summary>
        /// Read each time Invoke runs, so the value present at render time is what the component
        /// receives.
        /// </summary>
        public bool ReadOnlyValue;
        public ReadOnlyFlagAttrFragment(Fun.Blazor.AttrRenderFragment render, bool readOnlyValue) {
            this.render = render;
            this.ReadOnlyValue = readOnlyValue;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // Runs the earlier fragment first so its attributes keep their numbers.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ReadOnly", ReadOnlyValue);
            // One extra frame was written after the earlier fragment, so the result is one past
            // its return value.
            return next + 1;
        }
    }
    /// <summary>
    /// Adapts an F# function returning unit into a plain void handler for a mouse event.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class MouseClickHandler2
    {
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> Handler;
        public MouseClickHandler2(Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> handler) {
            this.Handler = handler;
        }
        internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args) {
            // The F# unit result carries no data and is dropped.
            Handler.Invoke(args);
        }
    }
    /// <summary>
    /// Runs an earlier attribute fragment, then adds an OnCommitEditClick callback that calls a
    /// synchronous F# handler.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class EditClickAttrFragment
    {
        public Fun.Blazor.AttrRenderFragment render;
        /// <summary>
        /// Called with the mouse event args each time the commit click fires.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> Handler;
        public EditClickAttrFragment(Fun.Blazor.AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> handler) {
            this.render = render;
            this.Handler = handler;
        }
        /// <summary>
        /// Uses one sequence number beyond whatever the earlier fragment consumed.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            // The owner component is passed as the callback's receiver, so Blazor routes the event
            // through it; for a ComponentBase receiver this re-renders it after the handler runs.
            // The handler wrapper and callback are rebuilt on each render.
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnCommitEditClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new FragmentBuilders.MouseClickHandler2(Handler).Invoke)));
            // Example: render returns 10, the callback is written at 10, and 11 is returned.
            return next + 1;
        }
    }
    /// <summary>
    /// Adapts an F# function returning Task of unit into a function returning a plain Task.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class AsyncMouseClickHandler
    {
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> Handler;
        public AsyncMouseClickHandler(Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> handler) {
            this.Handler = handler;
        }
        /// <summary>
        /// A Task of unit is already a Task, so it is returned as is and Blazor can await the
        /// handler's completion.
        /// </summary>
        internal System.Threading.Tasks.Task Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args) {
            return Handler.Invoke(args);
        }
    }
    /// <summary>
    /// Like EditClickAttrFragment, but the commit handler is asynchronous.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class AsyncCommitEditAttrFragment
    {
        public Fun.Blazor.AttrRenderFragment render;
        /// <summary>
        /// Its returned task is awaited by Blazor before any re-render of the receiver that the
        /// event triggers.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> Handler;
        public AsyncCommitEditAttrFragment(Fun.Blazor.AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> handler) {
            this.render = render;
            this.Handler = handler;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            // Choosing the Func-returning-Task overload lets Blazor wait for the handler; the
            // owner component is still the receiver.
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnCommitEditClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new System.Func<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task>(new FragmentBuilders.AsyncMouseClickHandler(Handler).Invoke)));
            // Only the callback attribute is added here, so the result is one past the earlier
            // fragment's number.
            return next + 1;
        }
    }
    /// <summary>
    /// Wraps a synchronous F# handler for the cancel click as a void method.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class CancelClickHandler
    {
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> Handler;
        public CancelClickHandler(Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> handler) {
            this.Handler = handler;
        }
        internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args) {
            // Only the side effect matters; the unit result is discarded.
            Handler.Invoke(args);
        }
    }
    /// <summary>
    /// Runs an earlier attribute fragment and then adds an OnCancelEditClick callback from a
    /// synchronous handler.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class CancelEditClickAttrFragment
    {
        public Fun.Blazor.AttrRenderFragment render;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> Handler;
        public CancelEditClickAttrFragment(Fun.Blazor.AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Microsoft.FSharp.Core.Unit> handler) {
            this.render = render;
            this.Handler = handler;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            // The event name differs from the commit steps; the callback is bound to the owner
            // component in the same way.
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnCancelEditClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new FragmentBuilders.CancelClickHandler(Handler).Invoke)));
            // Example: render returns 2, OnCancelEditClick is written at 2, and 3 is returned.
            return next + 1;
        }
    }
    /// <summary>
    /// Exposes an asynchronous F# cancel handler as a function returning Task.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class AsyncCancelClickHandler
    {
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> Handler;
        public AsyncCancelClickHandler(Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> handler) {
            this.Handler = handler;
        }
        internal System.Threading.Tasks.Task Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args) {
            // The handler's task is passed back unchanged so the caller can await it.
            return Handler.Invoke(args);
        }
    }
    /// <summary>
    /// Async form of CancelEditClickAttrFragment: the cancel callback returns a task that Blazor
    /// awaits.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class AsyncCancelEditAttrFragment
    {
        public Fun.Blazor.AttrRenderFragment render;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> Handler;
        public AsyncCancelEditAttrFragment(Fun.Blazor.AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>> handler) {
            this.render = render;
            this.Handler = handler;
        }
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            // The earlier fragment writes first, and its returned number is reused for the
            // callback attribute.
            int next = render.Invoke(comp, builder, index);
            // A new handler wrapper is created per render, keeping the F# function held in Handler
            // at that moment.
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnCancelEditClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new System.Func<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task>(new FragmentBuilders.AsyncCancelClickHandler(Handler).Invoke)));
            return next + 1;
        }
    }
    /// <summary>
    /// Turns an F# function that takes one object argument into a parameterless method.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed class UnitCallbackHandler
    {
        public Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.Unit> Handler;
        public UnitCallbackHandler(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.Unit> handler) {
            this.Handler = handler;
        }
        internal void Invoke() {
            // The argument is always null, so the wrapped function must not depend on what it
            // receives.
            Handler.Invoke((object)null);
        }
    }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure), System.Runtime.CompilerServices.SpecialName, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), System.Serializable()]
    internal sealed partial class UnitCallbackAttrFragment
    {
        /// <summary>
        /// The earlier attribute fragment this type carries alongside its handler.
        /// </summary>
        public Fun.Blazor.AttrRenderFragment render;
        /// <summary>
        /// Has the same function type that UnitCallbackHandler wraps, so it can be adapted into a
        /// parameterless call.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.Unit> Handler;
        /// <summary>
        /// Only stores the two values; no frames are written when the object is built.
        /// </summary>
        public UnitCallbackAttrFragment(Fun.Blazor.AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.Unit> handler) {
            this.render = render;
            this.Handler = handler;
        }
    }
}
