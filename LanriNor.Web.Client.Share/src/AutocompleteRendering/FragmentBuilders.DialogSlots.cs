/*
 * Builds the pieces that fill a dialog's named slots and write content into a Blazor render tree.
 * Each holder captures a render fragment or a value and has an Invoke that writes into a
 * RenderTreeBuilder at a given sequence number and returns the next free one, so pieces can be
 * chained. The slot writers add a "DialogContent" or "DialogActions" attribute whose value is a
 * RenderFragment. When the receiving component runs that RenderFragment, the captured node
 * fragment is replayed on a fresh builder from sequence 0, with the owning component that was
 * captured. The two-step combiners pass the first piece's returned sequence number to the second
 * piece, and the content writers append one plain value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
namespace AutocompleteRendering
{
  internal static partial class FragmentBuilders
  {
    internal sealed partial class ContentHolder
    {
      /// <summary>
      /// Writes the held Content as one frame at index and returns index + 1, the next free
      /// sequence number; comp is not used. For index 7 the frame gets sequence 7 and the caller
      /// continues at 8.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Pairs a node fragment with an optional owning component, so the pair can become a
    /// RenderFragment delegate that Blazor calls later with its own builder.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentRenderAction
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;
      /// <summary>
      /// The owning component is held as an F# option; DefaultArg turns None into a null component
      /// when rendering.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      FSharpOption<IComponent> comp;

      public ComponentRenderAction(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment, 
      #nullable enable
      FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Its signature matches RenderFragment, so this method can be passed as one. Numbering
      /// starts at 0 because the builder given here belongs to the slot's own child content, which
      /// is numbered apart from the parent tree. Nothing follows the fragment in this tree, so its
      /// returned index is not passed on.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int rendered = this.fragment.Invoke(
        #nullable disable
        Operators.DefaultArg<IComponent>(comp, null)
        #nullable enable
        , tb, 0);
      }
    }

    /// <summary>
    /// Writes the dialog body slot: one call adds a single "DialogContent" attribute whose value is
    /// the captured fragment as child content.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DialogContentWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;

      public DialogContentWrapper(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// Adds the attribute at sequence index and returns index + 1, so a chain that reaches this
      /// writer at 4 continues at 5. Blazor accepts attributes only right after a component or
      /// element frame is opened and before any child content, so this writer must run ahead of
      /// content writers within the same frame.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int sequence = index;
        string name = "DialogContent";
        // The current component is wrapped as Some, so the deferred fragment renders with this
        // owner rather than with null.
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        // The RenderFragment is not run here. It runs when the dialog component renders its
        // DialogContent parameter, possibly more than once.
        target.AddAttribute(sequence, name, new RenderFragment(
        #nullable disable
        new FragmentBuilders.ComponentRenderAction(
        #nullable enable
        fragment, 
        #nullable disable
        owner).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Joins two attribute fragments so they act as one fragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ChainedRender2
    {
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2;

      public ChainedRender2(
      #nullable enable
      Fun.Blazor.AttrRenderFragment render, 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // render runs first and its returned index becomes render2's start, so their sequence
        // numbers never overlap. If render starts at 2 and writes two frames, it returns 4,
        // render2 starts at 4, and the call returns whatever render2 returns. Swapping the two
        // would change both the frame order and the numbers Blazor compares when diffing.
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Captures one value so it can be appended as content inside a chain.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ContentHolder2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentHolder2(object content)
      {
        this.Content = content;
      }

      /// <summary>
      /// Uses one sequence number and ignores comp.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Deferred renderer built by DialogContentBuilder. Like ComponentRenderAction, it replays the
    /// fragment later with the captured owner.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentSink
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      FSharpOption<IComponent> comp;

      public ComponentSink(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment, 
      #nullable enable
      FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Runs the captured fragment into the slot's builder from sequence 0, passing the owner, or
      /// null when comp is None.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int rendered = this.fragment.Invoke(
        #nullable disable
        Operators.DefaultArg<IComponent>(comp, null)
        #nullable enable
        , tb, 0);
      }
    }

    /// <summary>
    /// Another "DialogContent" slot writer; it pairs with ComponentSink and writes the same single
    /// attribute frame.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DialogContentBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;

      public DialogContentBuilder(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// Uses one sequence number for the attribute and returns index + 1. The captured fragment is
      /// written only when the slot is rendered.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int sequence = index;
        string name = "DialogContent";
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(sequence, name, new RenderFragment(
        #nullable disable
        new FragmentBuilders.ComponentSink(
        #nullable enable
        fragment, 
        #nullable disable
        owner).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Runs render and then render2 as one step, passing the sequence counter from one to the
    /// other.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RenderSequence
    {
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2;

      public RenderSequence(
      #nullable enable
      Fun.Blazor.AttrRenderFragment render, 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // render2 starts where render stopped, and the result is the first free number after both.
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Captures one value to append as a content frame.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ContentWriter6
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentWriter6(object content)
      {
        this.Content = content;
      }

      /// <summary>
      /// Writes Content at index and returns index + 1; the component argument is ignored.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Deferred renderer built by DialogContentEmitter, holding the fragment and its owner until
    /// the slot is rendered.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentDispatch
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      FSharpOption<IComponent> comp;

      public ComponentDispatch(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment, 
      #nullable enable
      FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Called with the slot's builder, where numbering starts again at 0. The owner is passed
      /// unwrapped, or as null if it is None.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int rendered = this.fragment.Invoke(
        #nullable disable
        Operators.DefaultArg<IComponent>(comp, null)
        #nullable enable
        , tb, 0);
      }
    }

    /// <summary>
    /// A further "DialogContent" slot writer, paired with ComponentDispatch; it has the same
    /// one-frame output and the same ordering rule.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DialogContentEmitter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;

      public DialogContentEmitter(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// Adds the attribute at index and moves the counter on by one.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int sequence = index;
        string name = "DialogContent";
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(sequence, name, new RenderFragment(
        #nullable disable
        new FragmentBuilders.ComponentDispatch(
        #nullable enable
        fragment, 
        #nullable disable
        owner).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Chains two attribute fragments in order, giving render2 the index that render returns.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RenderPipeline
    {
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2;

      public RenderPipeline(
      #nullable enable
      Fun.Blazor.AttrRenderFragment render, 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Deferred renderer for the actions slot written by DialogFooterRender.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentPusher
    {
      public 
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public 
      #nullable enable
      FSharpOption<IComponent> comp;

      public ComponentPusher(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment, 
      #nullable enable
      FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Renders the actions fragment into the slot's builder from sequence 0, with the owner
      /// captured when the slot was written.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int rendered = this.fragment.Invoke(
        #nullable disable
        Operators.DefaultArg<IComponent>(comp, null)
        #nullable enable
        , tb, 0);
      }
    }

    /// <summary>
    /// Combines an attribute fragment with a "DialogActions" slot. The attribute fragment writes
    /// first, and the slot attribute takes the next free number, so both stay in the attribute
    /// section of the same frame.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DialogFooterRender
    {
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render;
      public 
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;

      public DialogFooterRender(
      #nullable enable
      Fun.Blazor.AttrRenderFragment render, 
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment)
      {
        this.render = render;
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // nextIndex is where render stopped, and the DialogActions attribute takes that number.
        int nextIndex = this.render.Invoke(comp, builder, index);
        RenderTreeBuilder target = builder;
        int sequence = nextIndex;
        string name = "DialogActions";
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(sequence, name, new RenderFragment(
        #nullable disable
        new FragmentBuilders.ComponentPusher(
        #nullable enable
        fragment, 
        #nullable disable
        owner).Invoke));
        // Returns one past the slot attribute. If render starts at 3 and writes two frames, it
        // returns 5; the slot uses 5 and the method returns 6.
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Stores a sequence of node fragments and does no rendering itself. The sequence is kept as
    /// given, so it is not enumerated until code that reads this field enumerates it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class FragmentSequence9
    {
      public IEnumerable
      #nullable enable
      <Fun.Blazor.NodeRenderFragment> fragments;

      public FragmentSequence9(IEnumerable
      #nullable enable
      <Fun.Blazor.NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Deferred renderer built by DialogActionsWrapper.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentWriter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      FSharpOption<IComponent> comp;

      public ComponentWriter(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment, 
      #nullable enable
      FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Replays the actions fragment on the slot's builder from sequence 0.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int rendered = this.fragment.Invoke(
        #nullable disable
        Operators.DefaultArg<IComponent>(comp, null)
        #nullable enable
        , tb, 0);
      }
    }

    /// <summary>
    /// Writes the "DialogActions" slot by itself. Unlike DialogFooterRender, no attribute fragment
    /// runs first, so the slot takes the incoming index.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DialogActionsWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;

      public DialogActionsWrapper(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// Uses a single sequence number, index, and returns index + 1 for the next piece in the
      /// chain.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int sequence = index;
        string name = "DialogActions";
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(sequence, name, new RenderFragment(
        #nullable disable
        new FragmentBuilders.ComponentWriter(
        #nullable enable
        fragment, 
        #nullable disable
        owner).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Chains two attribute fragments in order, so the second picks up the sequence number where
    /// the first stopped.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RenderChain4
    {
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2;

      public RenderChain4(
      #nullable enable
      Fun.Blazor.AttrRenderFragment render, 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Captures one value to append as a content frame in a chain.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ContentAppender4
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentAppender4(object content)
      {
        this.Content = content;
      }

      /// <summary>
      /// Writes the value at index and returns index + 1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Deferred renderer built by DialogActionsBuilder; it keeps the fragment and owner for a later
    /// RenderFragment call.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentCapture
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      FSharpOption<IComponent> comp;

      public ComponentCapture(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment, 
      #nullable enable
      FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Replays the fragment from sequence 0 on the builder that belongs to the slot.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int rendered = this.fragment.Invoke(
        #nullable disable
        Operators.DefaultArg<IComponent>(comp, null)
        #nullable enable
        , tb, 0);
      }
    }

    /// <summary>
    /// Another "DialogActions" slot writer, paired with ComponentCapture; it writes the same single
    /// attribute frame.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DialogActionsBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;

      public DialogActionsBuilder(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// The attribute must come before any child content in the open frame; the method consumes
      /// one sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int sequence = index;
        string name = "DialogActions";
        FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(sequence, name, new RenderFragment(
        #nullable disable
        new FragmentBuilders.ComponentCapture(
        #nullable enable
        fragment, 
        #nullable disable
        owner).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Chains two attribute fragments, running render before render2 and threading the index
    /// between them.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RenderCombiner
    {
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2;

      public RenderCombiner(
      #nullable enable
      Fun.Blazor.AttrRenderFragment render, 
      #nullable enable
      Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Captures one value to append as a content frame.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ContentEmitter2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentEmitter2(object content)
      {
        this.Content = content;
      }

      /// <summary>
      /// Writes the value at index, returns index + 1 and ignores comp.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Holds a node fragment and its owning component in the same form as the other deferred
    /// renderers, ready to serve as a RenderFragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentApplier
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      FSharpOption<IComponent> comp;

      public ComponentApplier(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment, 
      #nullable enable
      FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Renders the fragment from sequence 0 with the owner, or with null when the option is None.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int rendered = this.fragment.Invoke(
        #nullable disable
        Operators.DefaultArg<IComponent>(comp, null)
        #nullable enable
        , tb, 0);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class FragmentHolder6
    {
      /// <summary>
      /// Holds the node fragment passed to the constructor.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment;

      public FragmentHolder6(
      #nullable enable
      Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }
    }
  }
}
