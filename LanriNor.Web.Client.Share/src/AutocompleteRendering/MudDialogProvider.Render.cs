/*
 * Builds pieces of a Blazor render tree as small function objects that share one calling shape:
 * take the component, a RenderTreeBuilder and a starting sequence number, write frames, and return
 * the number after the last one used. Attribute writers set a TitleContent or DialogContent
 * parameter to a RenderFragment that wraps a node fragment. Adapter classes turn such a node
 * fragment back into a plain RenderFragment by calling it with the captured component and a
 * sequence that restarts at 0. Pair classes chain two attribute fragments so the second starts
 * where the first stopped, and content classes append a single content frame.
 */
namespace AutocompleteRendering
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Runtime.InteropServices;
  using Microsoft.FSharp.Core;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using static Microsoft.FSharp.Core.Operators;
  using Microsoft.AspNetCore.Components.Web;
  using MudBlazor;
  using Heron.MudCalendar;
  using Fun.Blazor;

  internal static partial class FragmentBuilders
  {
    /// <summary>
    /// Adapts a node fragment, which needs a component and a start index, into the one-argument
    /// RenderFragment shape that a component parameter expects; TitleContentAttrWriter creates one
    /// per render call.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalFragmentInvoker
    {
      /// <summary>
      /// The node fragment to run when the wrapped RenderFragment is rendered; it is the same
      /// instance the owning writer captured.
      /// </summary>
      public NodeRenderFragment fragment;

      /// <summary>
      /// Wrapped in an option so that DefaultArg can supply null when no component is present; the
      /// writers in this file always pass Some of the current component.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // The nested fragment is rendered by the receiving component into its own frame range, so
        // numbering restarts at 0 here; the index it returns has no use once that fragment is done
        // and is dropped.
        int next = this.fragment(DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Runs an attribute fragment first and then adds a TitleContent parameter right after it, so
    /// the attributes and the title slot are written in one pass at consecutive sequence numbers.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentAttrWriter
    {
      public AttrRenderFragment render;

      public NodeRenderFragment fragment;

      public TitleContentAttrWriter(AttrRenderFragment render, NodeRenderFragment fragment)
      {
        this.render = render;
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The attribute fragment may write any number of frames; j is the first free sequence
        // number after them, e.g. index 5 with two attributes gives j = 7.
        int j = this.render(comp, builder, index);
        RenderTreeBuilder target = builder;
        int position = j;
        // The name must exactly match a RenderFragment parameter on the component being built,
        // because Blazor binds attributes to parameters by name.
        string attr = "TitleContent";
        FSharpOption<IComponent> iComponent = FSharpOption<IComponent>.Some(comp);
        // A new adapter is built on each call, so the RenderFragment captures the component passed
        // to this particular Invoke rather than one from an earlier render.
        RenderFragment renderFragment = new OptionalFragmentInvoker(this.fragment, iComponent).Invoke;
        target.AddAttribute(position, attr, (object)renderFragment);
        // Exactly one frame was added at j, so the next writer starts at j + 1; following the
        // example above, 8 is returned.
        return j + 1;
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments as its only state; it has no method of its own, and
    /// whoever reads the field decides when the sequence is enumerated.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentListHolder2
    {
      public IEnumerable<NodeRenderFragment> fragments;

      public FragmentListHolder2(IEnumerable<NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Same adapter shape as OptionalFragmentInvoker: it turns a node fragment plus an optional
    /// component into a RenderFragment, and it is created by TitleContentComponentWriter.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentRunner10
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ComponentFragmentRunner10(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Starts the nested fragment at sequence 0 and drops the returned index, since the nested
        // tree is numbered on its own.
        int next = this.fragment(DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Writes only the TitleContent parameter, with no preceding attribute fragment, so the slot
    /// lands at the exact index the caller passes in.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentComponentWriter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentComponentWriter(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        // Unlike TitleContentAttrWriter, nothing is written before the attribute, so the incoming
        // index is used as is.
        int position = index;
        string attr = "TitleContent";
        FSharpOption<IComponent> iComponent = FSharpOption<IComponent>.Some(comp);
        RenderFragment renderFragment = new ComponentFragmentRunner10(this.fragment, iComponent).Invoke;
        target.AddAttribute(position, attr, (object)renderFragment);
        // One attribute frame was written, so for index 3 this returns 4 for the next step in the
        // chain.
        return index + 1;
      }
    }

    /// <summary>
    /// Joins two attribute fragments into one by feeding the index returned by the first into the
    /// second.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChainedRenderPair2
    {
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public ChainedRenderPair2(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Order matters: render runs first and render2 starts at its result, e.g. index 0 with the
        // first writing two frames makes render2 start at 2, and the value render2 returns goes
        // back to the caller.
        return this.render2(comp, builder, this.render(comp, builder, index));
      }
    }

    /// <summary>
    /// Appends one content frame holding an arbitrary value; how that value is shown, for example
    /// as text or as a fragment, depends on the AddContent overload chosen for its runtime type.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentWriter5
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentWriter5(object content)
      {
        this.Content = content;
      }

      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
      {
        // Content is typed as object, so the object overload of AddContent is used whatever the
        // stored value is.
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Another adapter from a node fragment and optional component to a RenderFragment;
    /// TitleContentThunkWriter is the type that creates it.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalFragmentThunk
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalFragmentThunk(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = this.fragment(DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Sets the TitleContent parameter at the given index and wraps the captured node fragment
    /// through OptionalFragmentThunk, then returns index + 1.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentThunkWriter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentThunkWriter(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int position = index;
        string attr = "TitleContent";
        FSharpOption<IComponent> iComponent = FSharpOption<IComponent>.Some(comp);
        RenderFragment renderFragment = new OptionalFragmentThunk(this.fragment, iComponent).Invoke;
        target.AddAttribute(position, attr, (object)renderFragment);
        return index + 1;
      }
    }

    /// <summary>
    /// Composes two attribute fragments in sequence, threading the returned index from the first
    /// into the second exactly as ChainedRenderPair2 does.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SequentialRenderPair
    {
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public SequentialRenderPair(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      /// <summary>
      /// If render writes no frames it returns index unchanged, and render2 then starts at that
      /// same number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2(comp, builder, this.render(comp, builder, index));
      }
    }

    /// <summary>
    /// Appends a single content frame at the given index and reports one frame used by returning
    /// index + 1.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentAppender3
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentAppender3(object content)
      {
        this.Content = content;
      }

      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps a node fragment and optional component as a RenderFragment for TitleContentCallWriter,
    /// restarting numbering at 0 inside the nested fragment.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalFragmentCall
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalFragmentCall(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = this.fragment(DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Adds a TitleContent parameter at the incoming index whose value runs the captured node
    /// fragment with this call's component through OptionalFragmentCall.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentCallWriter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentCallWriter(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int position = index;
        string attr = "TitleContent";
        FSharpOption<IComponent> iComponent = FSharpOption<IComponent>.Some(comp);
        RenderFragment renderFragment = new OptionalFragmentCall(this.fragment, iComponent).Invoke;
        target.AddAttribute(position, attr, (object)renderFragment);
        return index + 1;
      }
    }

    /// <summary>
    /// Chains two attribute fragments; the combined result is whatever index render2 returns after
    /// starting where render stopped.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SequentialRenderChain2
    {
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public SequentialRenderChain2(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2(comp, builder, this.render(comp, builder, index));
      }
    }

    /// <summary>
    /// Writes its stored value as one content frame and returns the following sequence number.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentAdder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentAdder(object content)
      {
        this.Content = content;
      }

      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapter used by TitleContentCaller: it calls the captured node fragment with the unwrapped
    /// component, or null when the option is empty, starting at sequence 0.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalFragmentCaller
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalFragmentCaller(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = this.fragment(DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Writes the TitleContent parameter at the given index and consumes one sequence number for
    /// it.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentCaller
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentCaller(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int position = index;
        string attr = "TitleContent";
        FSharpOption<IComponent> iComponent = FSharpOption<IComponent>.Some(comp);
        RenderFragment renderFragment = new OptionalFragmentCaller(this.fragment, iComponent).Invoke;
        target.AddAttribute(position, attr, (object)renderFragment);
        return index + 1;
      }
    }

    /// <summary>
    /// Another two-step composition of attribute fragments in which the second starts at the index
    /// the first returns.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RenderChain3
    {
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public RenderChain3(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2(comp, builder, this.render(comp, builder, index));
      }
    }

    /// <summary>
    /// Adapter for the DialogContent slot; it has the same behaviour as the TitleContent adapters,
    /// and DialogContentRenderWriter creates it.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogFragmentInvoker
    {
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DialogFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = this.fragment(DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Mirrors TitleContentAttrWriter for the DialogContent parameter: preceding attributes first,
    /// then the dialog content slot immediately after them.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogContentRenderWriter
    {
      public AttrRenderFragment render;

      public NodeRenderFragment fragment;

      public DialogContentRenderWriter(AttrRenderFragment render, NodeRenderFragment fragment)
      {
        this.render = render;
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // j marks where the preceding attributes ended; with index 10 and one attribute written, j
        // is 11.
        int j = this.render(comp, builder, index);
        RenderTreeBuilder target = builder;
        int position = j;
        // Must match the target component's parameter name exactly, as with TitleContent.
        string attr = "DialogContent";
        FSharpOption<IComponent> iComponent = FSharpOption<IComponent>.Some(comp);
        RenderFragment renderFragment = new DialogFragmentInvoker(this.fragment, iComponent).Invoke;
        target.AddAttribute(position, attr, (object)renderFragment);
        // Accounts for the single DialogContent frame written at j, so 12 follows the example
        // above.
        return j + 1;
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments as its only state, with no behaviour of its own.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentSequence8
    {
      public IEnumerable<NodeRenderFragment> fragments;

      public FragmentSequence8(IEnumerable<NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Turns the captured node fragment into a RenderFragment for DialogContentCaller, passing the
    /// component from the option or null.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogFragmentCaller
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DialogFragmentCaller(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = this.fragment(DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Writes only the DialogContent parameter at the caller's index, with no attribute fragment
    /// before it.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogContentCaller
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public DialogContentCaller(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// A new DialogFragmentCaller is created per call, so the nested content sees the component
      /// from this render.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int position = index;
        string attr = "DialogContent";
        FSharpOption<IComponent> iComponent = FSharpOption<IComponent>.Some(comp);
        RenderFragment renderFragment = new DialogFragmentCaller(this.fragment, iComponent).Invoke;
        target.AddAttribute(position, attr, (object)renderFragment);
        return index + 1;
      }
    }

    /// <summary>
    /// Composes two attribute fragments so the second continues numbering from the first.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComposedRenderPair
    {
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public ComposedRenderPair(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The inner call is evaluated first, so render always writes its frames before render2,
        // which keeps their sequence numbers ascending in write order.
        return this.render2(comp, builder, this.render(comp, builder, index));
      }
    }

    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ContentHolder
    {
      /// <summary>
      /// Holds a value of any type as its only state; no method in this part of the class reads it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      /// <summary>
      /// Stores the reference as given, without copying or checking it, so null is accepted.
      /// </summary>
      public ContentHolder(object content)
      {
        this.Content = content;
      }
    }
  }
}
