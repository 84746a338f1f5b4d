/*
 * Builds small render steps for a Blazor render tree: steps that write a stored value as text
 * content, steps that hand a fragment to a component as its NoRecordsContent or LoadingContent
 * parameter, and steps that run two other steps one after another. Every step takes the current
 * component, the RenderTreeBuilder and a starting sequence index, writes its frames, and returns
 * the next free index. The caller feeds that returned index into the following step, so sequence
 * numbers stay strictly increasing across a whole chain. The runner classes turn a
 * NodeRenderFragment into a plain RenderFragment delegate. That delegate renders the wrapped
 * fragment later, into its own frame sequence starting at zero, with the component that was
 * captured when the attribute was written.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
namespace AutocompleteRendering
{
  static partial class FragmentBuilders
  {
    /// <summary>
    /// Render step that writes one stored object as a single text content frame and uses exactly
    /// one sequence number.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ObjectContent
    {
              /// <summary>
              /// Holds the object to be shown; it is hidden from debugger views.
              /// RenderTreeBuilder.AddContent with an object argument renders the value's text
              /// form, so any type works here.
              /// </summary>
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public object Value;
      public ObjectContent(object value)
      {
        this.Value = value;
      }
      /// <summary>
      /// Writes the content at the given index and returns the index just after it. For example,
      /// called with index 3 it writes a text frame at sequence 3 and returns 4 for the next step.
      /// The component argument is not used.
      /// </summary>
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, this.Value);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to a Blazor RenderFragment. It stores the fragment together with
    /// the component it should render against, and its Invoke method has the RenderFragment
    /// signature so it can be turned into that delegate.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ComponentFragmentRunner5
    {
              /// <summary>
              /// The fragment to render when the RenderFragment delegate runs.
              /// </summary>
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
              /// <summary>
              /// The owning component wrapped in an F# option. It is captured when the attribute is
              /// written and unwrapped only when the delegate runs.
              /// </summary>
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public FSharpOption<IComponent> comp;
      /// <summary>
      /// Runs when Blazor invokes the RenderFragment, which happens in a later render pass, not
      /// while the attribute is being written.
      /// </summary>
      public void Invoke(RenderTreeBuilder tb) {
        // Starts at sequence 0 because a RenderFragment renders into its own frame sequence, apart
        // from the outer one. DefaultArg gives null for an empty option. The returned next index
        // is dropped because nothing follows inside this delegate.
        _ = (this.fragment).Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      public ComponentFragmentRunner5(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Render step that passes a stored fragment to the current component as a
    /// RenderFragment-valued attribute named NoRecordsContent.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class NoRecordsAttributeRenderer
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
      /// <summary>
      /// Builds a fresh runner on each call, so the delegate always renders against the component
      /// passed to this call.
      /// </summary>
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Wraps the component in Some. If comp is null, DefaultArg in the runner still yields
        // null, so the inner fragment sees null either way.
        ComponentFragmentRunner5 runner = new ComponentFragmentRunner5(fragment, FSharpOption<IComponent>.Some(comp));
        RenderTreeBuilder target = builder;
        int position = index;
        // The name must match a RenderFragment parameter of the component being built; Blazor
        // matches attributes to parameters by name.
        string attributeName = "NoRecordsContent";
        // Blazor requires attribute frames to come directly after OpenComponent or OpenElement,
        // before any child content. A step chain that uses this must therefore place it ahead of
        // content steps. The runner's Invoke method is passed as the RenderFragment delegate.
        target.AddAttribute(position, attributeName, (object) new RenderFragment(runner.Invoke));
        // An attribute takes one sequence number, so called with index 4 this writes at 4 and
        // returns 5.
        return index + 1;
      }

      public NoRecordsAttributeRenderer(Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Combines two attribute render steps into one step that runs them in order, so a chain of any
    /// length can be built by nesting pairs.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class SequentialRenderFragments
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.AttrRenderFragment render2;
              /// <summary>
              /// The first step to run. Unlike render2, it is visible in debugger views.
              /// </summary>
              public Fun.Blazor.AttrRenderFragment render;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Runs render first and passes its result as the start index of render2, and the result of
        // render2 is returned. Example: with index 5, if render writes two frames and returns 7,
        // render2 starts at 7. If render2 then writes one frame, the total result is 8. Swapping
        // the two calls would change frame order and sequence numbers.
        return (this.render2).Invoke(comp, builder, (this.render).Invoke(comp, builder, index));
      }

      /// <summary>
      /// The constructor takes render before render2, which is the order of execution, even though
      /// the fields are declared in the other order.
      /// </summary>
      public SequentialRenderFragments(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
    }

    /// <summary>
    /// Same behavior as ObjectContent: a single text content frame holding the stored value, one
    /// sequence number used.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ObjectContentSecond
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public object Value;
      public ObjectContentSecond(object value)
      {
        this.Value = value;
      }
      /// <summary>
      /// Writes at index and returns index + 1; the component is ignored.
      /// </summary>
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, this.Value);
        return index + 1;
      }
    }

    /// <summary>
    /// Same RenderFragment adapter as ComponentFragmentRunner5, used by
    /// NoRecordsAttributeRendererSecond.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ComponentFragmentRunnerSecond
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public FSharpOption<IComponent> comp;
      public void Invoke(RenderTreeBuilder tb) {
        // Renders the fragment into the delegate's own sequence starting at 0, passing the
        // captured component or null.
        _ = (this.fragment).Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      public ComponentFragmentRunnerSecond(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Second step of the same kind: sets NoRecordsContent to a RenderFragment built from the
    /// stored fragment and takes one sequence number.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class NoRecordsAttributeRendererSecond
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // A new runner is made on each call, so the component is captured per render rather than
        // stored in this object.
        ComponentFragmentRunnerSecond runner = new ComponentFragmentRunnerSecond(fragment, FSharpOption<IComponent>.Some(comp));
        RenderTreeBuilder target = builder;
        int position = index;
        string attributeName = "NoRecordsContent";
        // Must run while the component frame is open and before its content frames, like any
        // attribute frame.
        target.AddAttribute(position, attributeName, (object) new RenderFragment(runner.Invoke));
        return index + 1;
      }

      public NoRecordsAttributeRendererSecond(Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Runs render and then render2, threading the sequence index from the first into the second.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class SequentialRenderFragmentsSecond
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.AttrRenderFragment render2;
              public Fun.Blazor.AttrRenderFragment render;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The result is whatever render2 returns after starting from the index render returned.
        return (this.render2).Invoke(comp, builder, (this.render).Invoke(comp, builder, index));
      }

      public SequentialRenderFragmentsSecond(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
    }

    /// <summary>
    /// Writes the stored value as one text content frame at the given index and returns index + 1.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ObjectContentThird
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public object Value;
      public ObjectContentThird(object value)
      {
        this.Value = value;
      }
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, this.Value);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps a fragment and an optional component so the pair can serve as a RenderFragment
    /// delegate for NoRecordsAttributeRendererThird.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ComponentFragmentRunnerThird
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public FSharpOption<IComponent> comp;
      public void Invoke(RenderTreeBuilder tb) {
        // Sequence 0 is the start of this delegate's own frame range. The returned index is not
        // needed.
        _ = (this.fragment).Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      public ComponentFragmentRunnerThird(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Third NoRecordsContent attribute step; its behavior matches NoRecordsAttributeRenderer.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class NoRecordsAttributeRendererThird
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        ComponentFragmentRunnerThird runner = new ComponentFragmentRunnerThird(fragment, FSharpOption<IComponent>.Some(comp));
        RenderTreeBuilder target = builder;
        int position = index;
        string attributeName = "NoRecordsContent";
        // Attribute frame at index; the delegate only renders the fragment when Blazor later calls
        // it.
        target.AddAttribute(position, attributeName, (object) new RenderFragment(runner.Invoke));
        return index + 1;
      }

      public NoRecordsAttributeRendererThird(Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Sequential pair of attribute steps; the second starts where the first stopped.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class SequentialRenderFragmentsThird
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.AttrRenderFragment render2;
              public Fun.Blazor.AttrRenderFragment render;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Example: index 0, render returns 1, render2 writes at 1 and returns 2, and this step
        // returns 2.
        return (this.render2).Invoke(comp, builder, (this.render).Invoke(comp, builder, index));
      }

      public SequentialRenderFragmentsThird(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
    }

    /// <summary>
    /// RenderFragment adapter used by LoadingAfterRender; it renders the fragment with the captured
    /// component.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ComponentFragmentRunnerFourth
    {
              /// <summary>
              /// Unlike most fields in these classes, this field is not hidden from debugger views.
              /// </summary>
              public Fun.Blazor.NodeRenderFragment fragment;
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public FSharpOption<IComponent> comp;
      public void Invoke(RenderTreeBuilder tb) {
        // Renders from sequence 0 with the unwrapped component, or null if the option is empty.
        _ = (this.fragment).Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      public ComponentFragmentRunnerFourth(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Render step that first runs another attribute step and then adds a LoadingContent attribute
    /// right after it, merging a sequential pair and a loading step into one object.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class LoadingAfterRender
    {
              public Fun.Blazor.AttrRenderFragment render;
              public Fun.Blazor.NodeRenderFragment fragment;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The inner step runs first, and its returned index is where the LoadingContent attribute
        // goes. This keeps sequence numbers increasing without overlap.
        int next = (this.render).Invoke(comp, builder, index);
        // The runner captures the same component that was passed to the inner step.
        ComponentFragmentRunnerFourth runner = new ComponentFragmentRunnerFourth(fragment, FSharpOption<IComponent>.Some(comp));
        RenderTreeBuilder target = builder;
        int position = next;
        // Must match the name of the receiving component's RenderFragment parameter.
        string attributeName = "LoadingContent";
        // Written after every attribute the inner step wrote, so it is still inside the attribute
        // section as long as the inner step only wrote attributes.
        target.AddAttribute(position, attributeName, (object) new RenderFragment(runner.Invoke));
        // Example: index 2, render writes two attributes and returns 4, LoadingContent goes at 4,
        // and the result is 5.
        return next + 1;
      }

      /// <summary>
      /// render is the step that runs first; fragment becomes the LoadingContent delegate.
      /// </summary>
      public LoadingAfterRender(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.NodeRenderFragment fragment) {
        this.render = render;
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Holds a sequence of NodeRenderFragment values and nothing else; it has no render method of
    /// its own.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class FragmentList9
    {
              /// <summary>
              /// Stored as the reference that was given, without being enumerated. A lazy sequence
              /// is therefore not evaluated here, and changes to the underlying collection stay
              /// visible through this field.
              /// </summary>
              public System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> fragments;
      public FragmentList9(System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// RenderFragment adapter for LoadingAttributeRenderer; it pairs the fragment with the
    /// component option.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ComponentFragmentRunnerFifth
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public FSharpOption<IComponent> comp;
      public void Invoke(RenderTreeBuilder tb) {
        // Renders the fragment into the delegate's fresh sequence starting at 0; the resulting
        // index is discarded.
        _ = (this.fragment).Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      public ComponentFragmentRunnerFifth(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Render step that sets LoadingContent to a RenderFragment wrapping the stored fragment and
    /// takes one sequence number.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class LoadingAttributeRenderer
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        ComponentFragmentRunnerFifth runner = new ComponentFragmentRunnerFifth(fragment, FSharpOption<IComponent>.Some(comp));
        RenderTreeBuilder target = builder;
        int position = index;
        string attributeName = "LoadingContent";
        // Attribute frame at index. The returned index + 1 is where the next step must start.
        target.AddAttribute(position, attributeName, (object) new RenderFragment(runner.Invoke));
        return index + 1;
      }

      public LoadingAttributeRenderer(Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Runs two attribute steps in order, passing the first's returned index to the second.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class SequentialRenderFragmentsFourth
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.AttrRenderFragment render2;
              public Fun.Blazor.AttrRenderFragment render;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Nesting these pairs gives a chain of any length, with each inner result feeding the next
        // start index.
        return (this.render2).Invoke(comp, builder, (this.render).Invoke(comp, builder, index));
      }

      public SequentialRenderFragmentsFourth(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
    }

    /// <summary>
    /// Text content step matching ObjectContent: one frame holding the stored value.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ObjectContentFourth
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public object Value;
      public ObjectContentFourth(object value)
      {
        this.Value = value;
      }
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        // Uses exactly one sequence number; called with 6, it returns 7.
        builder.AddContent(index, this.Value);
        return index + 1;
      }
    }

    /// <summary>
    /// RenderFragment adapter for LoadingAttributeRendererSecond.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ComponentFragmentRunnerFifth2
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public FSharpOption<IComponent> comp;
      public void Invoke(RenderTreeBuilder tb) {
        // The captured component is unwrapped only when the delegate runs, and null is used for an
        // empty option.
        _ = (this.fragment).Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      public ComponentFragmentRunnerFifth2(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Second LoadingContent attribute step, built like LoadingAttributeRenderer.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class LoadingAttributeRendererSecond
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        ComponentFragmentRunnerFifth2 runner = new ComponentFragmentRunnerFifth2(fragment, FSharpOption<IComponent>.Some(comp));
        RenderTreeBuilder target = builder;
        int position = index;
        string attributeName = "LoadingContent";
        // Creates the delegate from a new runner holding this call's component and writes it as
        // the attribute value at index.
        target.AddAttribute(position, attributeName, (object) new RenderFragment(runner.Invoke));
        return index + 1;
      }

      public LoadingAttributeRendererSecond(Fun.Blazor.NodeRenderFragment fragment) {
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Sequential pair of attribute steps; order of execution is render, then render2.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class SequentialRenderFragmentsFifth
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.AttrRenderFragment render2;
              public Fun.Blazor.AttrRenderFragment render;
      public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The inner call is evaluated first because it supplies the start index argument for
        // render2.
        return (this.render2).Invoke(comp, builder, (this.render).Invoke(comp, builder, index));
      }

      public SequentialRenderFragmentsFifth(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }
    }

    /// <summary>
    /// Text content step matching ObjectContent; it writes the stored value at the given index.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ObjectContentFifth
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public object Value;
      public ObjectContentFifth(object value)
      {
        this.Value = value;
      }
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        // Returns index + 1 so that a following step does not reuse this sequence number.
        builder.AddContent(index, this.Value);
        return index + 1;
      }
    }

    /// <summary>
    /// Pairs a fragment with an optional component and exposes a RenderFragment-compatible Invoke
    /// method.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ComponentFragmentRunnerSixth
    {
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public FSharpOption<IComponent> comp;
      public void Invoke(RenderTreeBuilder tb) {
        // Starts the fragment at sequence 0 inside the delegate's own frame range and passes the
        // component or null.
        _ = (this.fragment).Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      public ComponentFragmentRunnerSixth(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed partial class FragmentHolder3
    {
              /// <summary>
              /// The only state in this object: one fragment, hidden from debugger views.
              /// </summary>
              [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
              public Fun.Blazor.NodeRenderFragment fragment;
      /// <summary>
      /// Stores the given fragment as it is, without checking it or rendering it.
      /// </summary>
      public FragmentHolder3(Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }
    }

  }

}
