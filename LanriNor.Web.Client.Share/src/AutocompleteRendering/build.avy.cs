/*
 * Builds Blazor render-tree pieces for an autocomplete-style component out of Fun.Blazor fragment
 * delegates, each of which takes the component, a RenderTreeBuilder and a sequence index and
 * returns the next free index. Attribute writers add a single component parameter, either
 * NoItemsTemplate or BeforeItemsTemplate, whose value is a RenderFragment that later replays a
 * stored node fragment. Chain types run two attribute fragments one after the other, passing the
 * index returned by the first into the second. Content appenders write one content frame. The
 * index each piece returns must be what the next piece receives, so that every frame in one
 * builder gets its own sequence number.
 */
using System;
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering
{
  internal static partial class FragmentBuilders
  {
internal sealed partial class ComponentFragmentRenderer2
{
  /// <summary>
  /// Keeps the node fragment together with the optional component so both are still at hand when
  /// Blazor later calls the RenderFragment made from Invoke.
  /// </summary>
  public ComponentFragmentRenderer2(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
  {
    this.fragment = fragment;
    this.comp = comp;
  }
  
  /// <summary>
  /// Matches the RenderFragment signature, so a bound Invoke can serve as the value of a template
  /// parameter.
  /// </summary>
  internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
  {
    // Unwraps the stored option, giving null when it holds no component, and renders the fragment
    // into the builder Blazor supplies, numbering from 0 in that builder rather than from the
    // outer index. The returned next index is not used, since nothing is rendered after it here.
    int a = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
  }
}

/// <summary>
/// Attribute fragment that sets the NoItemsTemplate parameter to a deferred render of the stored
/// node fragment. It uses exactly one sequence number.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class NoItemsAttributeWrapper
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  public NoItemsAttributeWrapper(global::Fun.Blazor.NodeRenderFragment fragment)
  {
    this.fragment = fragment;
  }
  
  /// <summary>
  /// Writes the parameter at the given index and returns index + 1; for example, called with 4 it
  /// writes the NoItemsTemplate attribute at 4 and returns 5 for the next writer.
  /// </summary>
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
    int sequence = index;
    string name = "NoItemsTemplate";
    // Wraps the current component in Some so the deferred renderer passes this same component to
    // the node fragment, not one captured later.
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    // A new renderer is built on each call, so each render gets a RenderFragment bound to the
    // component of that call.
    ComponentFragmentRenderer2 renderer = new ComponentFragmentRenderer2(this.fragment, comp2);
    
    // The value is a RenderFragment that Blazor calls only when it renders the template; the node
    // fragment does not run at this point.
    builder2.AddAttribute(sequence, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(renderer.Invoke));
    return index + 1;
  }
}

/// <summary>
/// Combines two attribute fragments into one that writes the frames of the first, then those of the
/// second.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class SequentialAttrRenderer
{
  public global::Fun.Blazor.AttrRenderFragment render;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.AttrRenderFragment render2;
  
  public SequentialAttrRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
  {
    this.render = render;
    this.render2 = render2;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // Index threading: render runs first from index and its result becomes render2's start; if
    // index is 2 and render writes two frames it returns 4, render2 starts at 4, and its own
    // return value is the overall result. Swapping the order would change both the frame order and
    // the sequence numbers.
    return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
  }
}

/// <summary>
/// Node fragment that emits one content frame holding a captured value, for example text.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ContentWrapper2
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public object x;
  
  public ContentWrapper2(object x)
  {
    this.x = x;
  }
  
  /// <summary>
  /// The component argument is not used because plain content needs nothing from the component.
  /// </summary>
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // Adds the stored object as content at the current sequence number; returning index + 1 keeps
    // the next frame from reusing that number.
    builder.AddContent(index, this.x);
    return index + 1;
  }
}

/// <summary>
/// Deferred renderer used by NoItemsTemplateAttribute; it holds a node fragment and the component
/// option until Blazor calls Invoke.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ComponentFragmentWrapper
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
  
  public ComponentFragmentWrapper(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
  {
    this.fragment = fragment;
    this.comp = comp;
  }
  
  internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
  {
    // DefaultArg gives the component inside the option, or null when the option is empty, and the
    // fragment then renders from sequence 0 into the builder it was given.
    int a = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
  }
}

/// <summary>
/// Another NoItemsTemplate writer, working the same way as NoItemsAttributeWrapper but paired with
/// ComponentFragmentWrapper as its deferred renderer.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class NoItemsTemplateAttribute
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  public NoItemsTemplateAttribute(global::Fun.Blazor.NodeRenderFragment fragment)
  {
    this.fragment = fragment;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
    int sequence = index;
    string name = "NoItemsTemplate";
    // Captures the component of this call in an option so the RenderFragment created below can
    // hand it back to the node fragment.
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    ComponentFragmentWrapper wrapper = new ComponentFragmentWrapper(this.fragment, comp2);
    
    // Only the RenderFragment delegate is stored as the parameter value; the wrapper keeps the
    // fragment and component alive until Blazor renders it.
    builder2.AddAttribute(sequence, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(wrapper.Invoke));
    return index + 1;
  }
}

/// <summary>
/// Two-step attribute fragment: render writes first, render2 goes on from the index render returns.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class SequentialAttrChain
{
  public global::Fun.Blazor.AttrRenderFragment render;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.AttrRenderFragment render2;
  
  public SequentialAttrChain(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
  {
    this.render = render;
    this.render2 = render2;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // Inner call first, outer call second, so render2 gets the index after render's last frame,
    // and its return value goes back to the caller.
    return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
  }
}

/// <summary>
/// Writes the captured object as a single content frame and moves the sequence forward by one.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ContentAppender2
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public object x;
  
  public ContentAppender2(object x)
  {
    this.x = x;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // With index 7 this adds content at 7 and returns 8.
    builder.AddContent(index, this.x);
    return index + 1;
  }
}

/// <summary>
/// Holds the node fragment and component option for NoItemsTemplateWrapper until the template is
/// rendered.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ComponentFragmentHolder
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
  
  public ComponentFragmentHolder(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
  {
    this.fragment = fragment;
    this.comp = comp;
  }
  
  internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
  {
    // The fragment's returned index is dropped because the RenderFragment ends here and adds no
    // frames after it.
    int a = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
  }
}

/// <summary>
/// Sets NoItemsTemplate to a RenderFragment backed by ComponentFragmentHolder and takes one
/// sequence number.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class NoItemsTemplateWrapper
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  public NoItemsTemplateWrapper(global::Fun.Blazor.NodeRenderFragment fragment)
  {
    this.fragment = fragment;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
    int sequence = index;
    string name = "NoItemsTemplate";
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    ComponentFragmentHolder holder = new ComponentFragmentHolder(this.fragment, comp2);
    
    // Adds the template parameter at the incoming index; the deferred fragment keeps its own
    // numbering from 0 when it runs.
    builder2.AddAttribute(sequence, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(holder.Invoke));
    return index + 1;
  }
}

/// <summary>
/// Chains two attribute fragments so their frames follow each other with no gaps or overlaps in
/// sequence numbers.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class AttrChainRenderer
{
  public global::Fun.Blazor.AttrRenderFragment render;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.AttrRenderFragment render2;
  
  public AttrChainRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
  {
    this.render = render;
    this.render2 = render2;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // render2 always starts where render stopped; its result is what the chain returns.
    return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
  }
}

/// <summary>
/// Deferred renderer for BeforeItemsAttrRenderer, holding the BeforeItemsTemplate node fragment and
/// the component it should receive.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ComponentFragmentHost
{
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
  
  public ComponentFragmentHost(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
  {
    this.fragment = fragment;
    this.comp = comp;
  }
  
  internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
  {
    // The option always holds the component from BeforeItemsAttrRenderer, so the fragment gets
    // that component (null only if that component was null) and renders from 0.
    int a = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
  }
}

/// <summary>
/// Writes a prior attribute fragment and then the BeforeItemsTemplate parameter, so the template
/// attribute always comes after render's frames.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class BeforeItemsAttrRenderer
{
  public global::Fun.Blazor.AttrRenderFragment render;
  
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  public BeforeItemsAttrRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.NodeRenderFragment fragment)
  {
    this.render = render;
    this.fragment = fragment;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // Runs render first; its return value a is the first free sequence number after render's
    // frames.
    int a = this.render.Invoke(comp, builder, index);
    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
    // The template attribute takes sequence a, not the original index, since render may have used
    // index and following numbers; with index 0 and two frames written, a is 2.
    int sequence = a;
    string name = "BeforeItemsTemplate";
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    ComponentFragmentHost host = new ComponentFragmentHost(this.fragment, comp2);
    
    // Wraps the host's Invoke in a RenderFragment so the BeforeItemsTemplate content renders only
    // when Blazor asks for it.
    builder2.AddAttribute(sequence, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(host.Invoke));
    // Returns a + 1 for the slot just used; with the example above that is 3.
    return a + 1;
  }
}

/// <summary>
/// Holds a sequence of node fragments and nothing more; no rendering logic is present in this type.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class FragmentList10
{
  /// <summary>
  /// The sequence is stored as given, without being enumerated or copied.
  /// </summary>
  public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;
  
  public FragmentList10(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
  {
    this.fragments = fragments;
  }
}

/// <summary>
/// Deferred renderer for BeforeItemsAttributeWrapper; Invoke renders the stored fragment with the
/// stored component into the builder Blazor supplies.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ComponentFragmentCaller
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
  
  public ComponentFragmentCaller(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
  {
    this.fragment = fragment;
    this.comp = comp;
  }
  
  internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
  {
    // Renders with the unwrapped component starting at sequence 0.
    int a = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
  }
}

/// <summary>
/// Sets BeforeItemsTemplate to a RenderFragment that replays the stored node fragment, and uses
/// exactly one sequence number at the incoming index.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class BeforeItemsAttributeWrapper
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  public BeforeItemsAttributeWrapper(global::Fun.Blazor.NodeRenderFragment fragment)
  {
    this.fragment = fragment;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
    int sequence = index;
    string name = "BeforeItemsTemplate";
    // The component of this call is wrapped in Some so the deferred render later uses that same
    // instance.
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    ComponentFragmentCaller caller = new ComponentFragmentCaller(this.fragment, comp2);
    
    builder2.AddAttribute(sequence, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(caller.Invoke));
    // index + 1 hands the next writer the slot after the template attribute.
    return index + 1;
  }
}

/// <summary>
/// Runs two attribute fragments one after the other, each using the index the one before it
/// returned.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class AttrPairRenderer
{
  public global::Fun.Blazor.AttrRenderFragment render;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.AttrRenderFragment render2;
  
  public AttrPairRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
  {
    this.render = render;
    this.render2 = render2;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // If render writes nothing it returns index unchanged, and render2 then starts at that same
    // index.
    return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
  }
}

/// <summary>
/// Content frame writer for a captured object; its component argument is not used.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ContentAppenderB
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public object x;
  
  public ContentAppenderB(object x)
  {
    this.x = x;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // One frame, one sequence number: the value goes in at index and index + 1 is returned.
    builder.AddContent(index, this.x);
    return index + 1;
  }
}

/// <summary>
/// Holds a node fragment and component option so BeforeItemsTemplateWrapper can expose them as a
/// RenderFragment.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ComponentFragmentInvoker4
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
  
  public ComponentFragmentInvoker4(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
  {
    this.fragment = fragment;
    this.comp = comp;
  }
  
  internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
  {
    // Option unwrapped to the component or null, then the fragment renders from 0; its return
    // value is not needed.
    int a = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
  }
}

/// <summary>
/// BeforeItemsTemplate writer using ComponentFragmentInvoker4 for deferred rendering, with the same
/// one-slot index rule as the other template writers.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class BeforeItemsTemplateWrapper
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  public BeforeItemsTemplateWrapper(global::Fun.Blazor.NodeRenderFragment fragment)
  {
    this.fragment = fragment;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
    int sequence = index;
    string name = "BeforeItemsTemplate";
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    ComponentFragmentInvoker4 invoker = new ComponentFragmentInvoker4(this.fragment, comp2);
    
    // A fresh invoker per call ties this RenderFragment to the component passed to this call.
    builder2.AddAttribute(sequence, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(invoker.Invoke));
    return index + 1;
  }
}

/// <summary>
/// Sequential pair of attribute fragments threading one running index.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class AttrPairChain
{
  public global::Fun.Blazor.AttrRenderFragment render;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.AttrRenderFragment render2;
  
  public AttrPairChain(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
  {
    this.render = render;
    this.render2 = render2;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // The nested call makes render's frames come first; render2's return is the index after both.
    return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
  }
}

/// <summary>
/// Adds one content frame from the captured object and returns the following index.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ContentAppenderC
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public object x;
  
  public ContentAppenderC(object x)
  {
    this.x = x;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg7, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    // Given index 10, content is written at 10 and 11 is returned.
    builder.AddContent(index, this.x);
    return index + 1;
  }
}

/// <summary>
/// Holds the BeforeItemsTemplate node fragment and component for BeforeItemsHolder until Blazor
/// renders the template.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ComponentFragmentRunner7
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
  
  public ComponentFragmentRunner7(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
  {
    this.fragment = fragment;
    this.comp = comp;
  }
  
  internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
  {
    // Runs the fragment with the unwrapped component, numbering from 0 inside the builder passed
    // in.
    int a = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
  }
}

/// <summary>
/// Sets BeforeItemsTemplate to a RenderFragment backed by ComponentFragmentRunner7, taking one
/// sequence number at the incoming index.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class BeforeItemsHolder
{
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.NodeRenderFragment fragment;
  
  public BeforeItemsHolder(global::Fun.Blazor.NodeRenderFragment fragment)
  {
    this.fragment = fragment;
  }
  
  internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
  {
    global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
    int sequence = index;
    string name = "BeforeItemsTemplate";
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    ComponentFragmentRunner7 runner = new ComponentFragmentRunner7(this.fragment, comp2);
    
    // The parameter value is a delegate to runner.Invoke, so the node fragment runs only when
    // Blazor renders this template.
    builder2.AddAttribute(sequence, name, (object)new global::Microsoft.AspNetCore.Components.RenderFragment(runner.Invoke));
    return index + 1;
  }
}

[global::System.Serializable]
[global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed partial class AttrChain2
{
  /// <summary>
  /// Holds the first attribute fragment; its pair render2 follows, and no Invoke that runs them is
  /// declared in this part of the class.
  /// </summary>
  public global::Fun.Blazor.AttrRenderFragment render;
  
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  public global::Fun.Blazor.AttrRenderFragment render2;
  
  /// <summary>
  /// Stores both attribute fragments in the order they are given, which for the other chain types
  /// here is the order their frames are written.
  /// </summary>
  public AttrChain2(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
  {
    this.render = render;
    this.render2 = render2;
  }
}
  }
}
