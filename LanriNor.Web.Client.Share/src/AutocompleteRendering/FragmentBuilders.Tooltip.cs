/*
 * Builds parts of a Blazor render tree that set parameters named Text, Color, Arrow, Delay,
 * Duration, Placement, SelectedIcon, TooltipContent and ChildContent on a component. Each builder
 * is a small object whose Invoke matches Fun.Blazor's AttrRenderFragment or NodeRenderFragment
 * shape. Most attribute builders first run the fragment they wrap, take the sequence index it
 * returns, add one parameter at that index and return the index plus one, so chained builders
 * number their attributes in order. The pairwise combiners run two attribute fragments back to
 * back and pass the index from the first to the second. Content parameters such as TooltipContent
 * and ChildContent are not rendered at once: they are stored as RenderFragment delegates that
 * capture a node fragment and the owning component, and run later with their own numbering
 * starting at 0.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering {
internal static partial class FragmentBuilders {
  internal sealed partial class SelectedIconAttrFragment {
    /// <summary>
    /// Runs the wrapped render first so earlier attributes keep lower sequence numbers, then adds
    /// SelectedIcon at the index it returned. For example, an inner chain started at 0 that writes
    /// two attributes returns 2; SelectedIcon is added at 2 and 3 is returned to the next builder.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // The value is boxed so the object overload of AddAttribute is used; the receiving
      // component's SelectedIcon parameter must accept its runtime type when parameters are set.
      builder.AddAttribute(index2, "SelectedIcon", (object)SelectedIcon);
      // Returning index2 + 1 rather than index + 1 keeps numbering correct however many attributes
      // the wrapped chain wrote.
      return index2 + 1;
    }
  }

  /// <summary>
  /// Adds the Text parameter after the attribute chain it wraps, using the same run-then-add
  /// pattern as the other single-value builders here.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TextAttrFragment {
    /// <summary>
    /// The attribute chain built so far; Invoke calls it before adding Text, so the order of
    /// attributes follows the order in which builders were wrapped.
    /// </summary>
    public Fun.Blazor.AttrRenderFragment render;
    public string Text;
    /// <summary>
    /// The parameter x becomes Text as given; no check is made here, so whatever string the caller
    /// passes reaches the component unchanged.
    /// </summary>
    public TextAttrFragment(Fun.Blazor.AttrRenderFragment render, string x) {
      this.render = render;
      this.Text = x;
    }
    /// <summary>
    /// Returns one past the index used for Text; if the wrapped chain returns 5, Text goes at 5 and
    /// 6 is returned.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      builder.AddAttribute(index2, "Text", (object)Text);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Adapts a NodeRenderFragment to Blazor's RenderFragment shape, a method that takes only a
  /// RenderTreeBuilder, by capturing the component the node should render against.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ComponentNodeRenderer2 {
    /// <summary>
    /// Hidden from debugger variable views; this has no effect at run time.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.NodeRenderFragment render;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
    /// <summary>
    /// Both values are only stored; nothing renders until Invoke is called through the
    /// RenderFragment delegate.
    /// </summary>
    public ComponentNodeRenderer2(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
      this.render = render;
      this.comp = comp;
    }
    /// <summary>
    /// An option with no value becomes null for the fragment. Numbering starts at 0 because this
    /// fragment's frames do not continue any outer attribute chain, and the returned index is
    /// discarded since nothing follows in this fragment.
    /// </summary>
    internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
      int _ = render.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(comp) ? comp.Value : null, tb, 0);
    }
  }

  /// <summary>
  /// Turns a bool into a RenderFragment by asking Factory for the node fragment that matches the
  /// value, then wrapping it with the captured component.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class BoolChildFragmentFactory {
    /// <summary>
    /// Maps the bool supplied at render time to the node content to show; it is called on every
    /// Invoke, so true and false can yield different content.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpFunc<bool, Fun.Blazor.NodeRenderFragment> Factory;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
    /// <summary>
    /// The function arrives as fn and is kept as Factory; comp is the component captured when the
    /// ChildContent attribute was added.
    /// </summary>
    public BoolChildFragmentFactory(Microsoft.FSharp.Core.FSharpFunc<bool, Fun.Blazor.NodeRenderFragment> fn, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
      this.Factory = fn;
      this.comp = comp;
    }
    /// <summary>
    /// Called by Blazor each time the receiving component renders its RenderFragment&lt;bool&gt;;
    /// each call builds a fresh ComponentNodeRenderer2.
    /// </summary>
    internal Microsoft.AspNetCore.Components.RenderFragment Invoke(bool x) {
      // Nothing is cached, so each render asks Factory again for the node fragment.
      Fun.Blazor.NodeRenderFragment render = Factory.Invoke(x);
      // An empty option becomes null here.
      Microsoft.AspNetCore.Components.IComponent other = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(comp) ? comp.Value : null;
      // The component is wrapped again with Some before it is captured; ComponentNodeRenderer2
      // unwraps it, so when no component was captured the node fragment still receives null.
      FSharpOption<Microsoft.AspNetCore.Components.IComponent> someComp = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(other);
      // The returned delegate does nothing until Blazor invokes it with a builder.
      return new Microsoft.AspNetCore.Components.RenderFragment(new ComponentNodeRenderer2(render, someComp).Invoke);
    }
  }

  /// <summary>
  /// Adds ChildContent after the wrapped attribute chain, as a fragment that takes a bool from the
  /// receiving component.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ChildContentAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    /// <summary>
    /// Kept so that BoolChildFragmentFactory can call it later, once for each time the child
    /// content is rendered.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpFunc<bool, Fun.Blazor.NodeRenderFragment> Factory;
    public ChildContentAttrFragment(Fun.Blazor.AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<bool, Fun.Blazor.NodeRenderFragment> fn) {
      this.render = render;
      this.Factory = fn;
    }
    /// <summary>
    /// Follows the run-then-add pattern: the wrapped chain runs first and ChildContent takes the
    /// index it returns.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // ChildContent is a RenderFragment<bool>, so the receiving component chooses the bool each
      // time it renders its child content. The current comp is captured now, so the later call
      // renders against the same component that built this attribute.
      builder.AddAttribute(index2, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment<bool>(new BoolChildFragmentFactory(Factory, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
      return index2 + 1;
    }
  }

  /// <summary>
  /// Adds the MudBlazor Color parameter after the wrapped attribute chain.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ColorAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    /// <summary>
    /// Stored as given; the enum value is passed straight through to the component.
    /// </summary>
    public MudBlazor.Color Color;
    public ColorAttrFragment(Fun.Blazor.AttrRenderFragment render, MudBlazor.Color x) {
      this.render = render;
      this.Color = x;
    }
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // The enum is boxed so the object overload of AddAttribute is used, and the component
      // receives the MudBlazor.Color value.
      builder.AddAttribute(index2, "Color", (object)Color);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Writes the Text parameter in the same way as TextAttrFragment: the wrapped chain runs first
  /// and Text goes at the index it returns.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TextValueAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    public string Text;
    /// <summary>
    /// The parameter x becomes Text without any check.
    /// </summary>
    public TextValueAttrFragment(Fun.Blazor.AttrRenderFragment render, string x) {
      this.render = render;
      this.Text = x;
    }
    /// <summary>
    /// For example, if the wrapped chain returns 1, Text is added at 1 and 2 is returned.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      builder.AddAttribute(index2, "Text", (object)Text);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Stores no value: each Invoke sets Arrow to true after the wrapped chain.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ArrowSetAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    public ArrowSetAttrFragment(Fun.Blazor.AttrRenderFragment render) {
      this.render = render;
    }
    /// <summary>
    /// Adds exactly one attribute, so the returned index is one past what the wrapped chain
    /// returned.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // The bool overload of AddAttribute is used here, so no boxing takes place.
      builder.AddAttribute(index2, "Arrow", true);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Unlike ArrowSetAttrFragment, this writes the stored flag, so false can be passed to the
  /// component explicitly.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ArrowAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    public bool Arrow;
    public ArrowAttrFragment(Fun.Blazor.AttrRenderFragment render, bool x) {
      this.render = render;
      this.Arrow = x;
    }
    /// <summary>
    /// Runs the wrapped chain, adds Arrow with the stored value at the index it returned and
    /// returns that index plus one.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      builder.AddAttribute(index2, "Arrow", Arrow);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Adds the Duration parameter as a double after the wrapped attribute chain.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class DurationAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    /// <summary>
    /// Passed on unchanged; there is no range check, so negative or NaN values reach the component
    /// as given.
    /// </summary>
    public double Duration;
    public DurationAttrFragment(Fun.Blazor.AttrRenderFragment render, double x) {
      this.render = render;
      this.Duration = x;
    }
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // Boxed so the object overload of AddAttribute is used; the component's Duration parameter
      // must accept a double.
      builder.AddAttribute(index2, "Duration", (object)Duration);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Adds the Delay parameter as a double after the wrapped attribute chain.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class DelayAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    /// <summary>
    /// Passed on unchanged with no range check, in the same way as Duration.
    /// </summary>
    public double Delay;
    public DelayAttrFragment(Fun.Blazor.AttrRenderFragment render, double x) {
      this.render = render;
      this.Delay = x;
    }
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // Boxed like Duration, so the component's Delay parameter must accept a double.
      builder.AddAttribute(index2, "Delay", (object)Delay);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Adds the MudBlazor Placement parameter after the wrapped attribute chain.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class PlacementAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    public MudBlazor.Placement Placement;
    public PlacementAttrFragment(Fun.Blazor.AttrRenderFragment render, MudBlazor.Placement x) {
      this.render = render;
      this.Placement = x;
    }
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // The enum is boxed for the object overload of AddAttribute, and the component receives the
      // Placement value.
      builder.AddAttribute(index2, "Placement", (object)Placement);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Wraps a node fragment as a RenderFragment for TooltipAttrFragment, capturing the component it
  /// renders against.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TooltipNodeRenderer {
    /// <summary>
    /// The tooltip body; it runs only when the receiving component renders TooltipContent.
    /// </summary>
    public Fun.Blazor.NodeRenderFragment fragment;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
    public TooltipNodeRenderer(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    /// <summary>
    /// Unwraps comp to null when empty and starts numbering at 0, discarding the final index, in
    /// the same way as ComponentNodeRenderer2.
    /// </summary>
    internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
      int _ = fragment.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(comp) ? comp.Value : null, tb, 0);
    }
  }

  /// <summary>
  /// Adds TooltipContent after the wrapped attribute chain, passing a node fragment as a deferred
  /// RenderFragment.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TooltipAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    /// <summary>
    /// Node content for the tooltip body, as opposed to render, which writes attributes.
    /// </summary>
    public Fun.Blazor.NodeRenderFragment fragment;
    public TooltipAttrFragment(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.NodeRenderFragment fragment) {
      this.render = render;
      this.fragment = fragment;
    }
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int index2 = render.Invoke(comp, builder, index);
      // The tooltip body is deferred: the RenderFragment captures fragment and the current comp,
      // and the node fragment runs each time the receiving component renders TooltipContent, with
      // its own builder.
      builder.AddAttribute(index2, "TooltipContent", new Microsoft.AspNetCore.Components.RenderFragment(new TooltipNodeRenderer(fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
      return index2 + 1;
    }
  }

  /// <summary>
  /// Stores a sequence of node fragments; it has no Invoke and adds nothing to a render tree by
  /// itself.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class FragmentListHolder {
    public System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> fragments;
    /// <summary>
    /// The sequence reference is stored as given, so a lazy sequence is evaluated again each time a
    /// reader enumerates it.
    /// </summary>
    public FragmentListHolder(System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> fragments) {
      this.fragments = fragments;
    }
  }

  /// <summary>
  /// Wraps a node fragment as a RenderFragment for TooltipAttrNodeFragment, in the same way as
  /// TooltipNodeRenderer.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class AltTooltipNodeRenderer {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.NodeRenderFragment fragment;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
    public AltTooltipNodeRenderer(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    /// <summary>
    /// An empty comp becomes null; numbering starts at 0 and the returned index is dropped.
    /// </summary>
    internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
      int _ = fragment.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(comp) ? comp.Value : null, tb, 0);
    }
  }

  /// <summary>
  /// Adds TooltipContent without wrapping an earlier attribute chain, so it writes at the index it
  /// is given and can only follow other attributes when a caller passes that index on, as the
  /// pairwise combiners do.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TooltipAttrNodeFragment {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.NodeRenderFragment fragment;
    public TooltipAttrNodeFragment(Fun.Blazor.NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    /// <summary>
    /// If called with index 4, TooltipContent is added at 4 and 5 is returned.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb = builder;
      int index2 = index;
      string name = "TooltipContent";
      // comp is wrapped with Some so the renderer gets the same option shape as the others; a null
      // comp still reaches the node fragment as null.
      FSharpOption<Microsoft.AspNetCore.Components.IComponent> other = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
      tb.AddAttribute(index2, name, new Microsoft.AspNetCore.Components.RenderFragment(new AltTooltipNodeRenderer(fragment, other).Invoke));
      // index2 is a copy of index, so this equals the index used for TooltipContent plus one.
      return index + 1;
    }
  }

  /// <summary>
  /// Combines two attribute fragments into one, running them in order and passing the first one's
  /// returned index to the second.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class SequencedAttrFragment {
    public Fun.Blazor.AttrRenderFragment render;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.AttrRenderFragment render2;
    public SequencedAttrFragment(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    /// <summary>
    /// For example, starting at 0, if render adds three attributes it returns 3; render2 then
    /// starts at 3, and if it adds one attribute the result is 4.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int nextIndex = render.Invoke(comp, builder, index);
      // These locals are plain copies; the arguments reach render2 unchanged apart from the index.
      Microsoft.AspNetCore.Components.IComponent comp2 = comp;
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
      int index2 = nextIndex;
      // Returns render2's result, so the caller gets the next free index after both parts.
      return render2.Invoke(comp2, builder2, index2);
    }
  }

  /// <summary>
  /// Adds one content frame from any object, ignoring the component argument.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ContentAttrFragment2 {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public object Content;
    /// <summary>
    /// The value is stored as an object, so its static type is lost here.
    /// </summary>
    public ContentAttrFragment2(object x) {
      this.Content = x;
    }
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      // Because Content is typed as object, the object overload of AddContent is chosen at compile
      // time, and the value is added as text from its string form rather than by its runtime type.
      builder.AddContent(index, Content);
      // Exactly one frame is added, so the next index is one past the one used.
      return index + 1;
    }
  }

  /// <summary>
  /// Wraps a node fragment as a RenderFragment for TooltipNodeAttrFragment, capturing the component
  /// it renders against.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class FragmentNodeRenderer {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.NodeRenderFragment fragment;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
    public FragmentNodeRenderer(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    /// <summary>
    /// An empty comp becomes null; numbering starts at 0 because this fragment does not continue
    /// any outer chain, and the returned index is dropped.
    /// </summary>
    internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
      int _ = fragment.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(comp) ? comp.Value : null, tb, 0);
    }
  }

  /// <summary>
  /// Writes TooltipContent at the incoming index without running an earlier attribute chain,
  /// following the same steps as TooltipAttrNodeFragment but using FragmentNodeRenderer.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TooltipNodeAttrFragment {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.NodeRenderFragment fragment;
    public TooltipNodeAttrFragment(Fun.Blazor.NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    /// <summary>
    /// With index 2, TooltipContent goes at 2 and 3 is returned; the node fragment itself runs
    /// later, only when the receiving component renders TooltipContent.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb = builder;
      int index2 = index;
      string name = "TooltipContent";
      // Wrapped with Some so FragmentNodeRenderer can unwrap it; a null comp reaches the node
      // fragment as null.
      FSharpOption<Microsoft.AspNetCore.Components.IComponent> other = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
      tb.AddAttribute(index2, name, new Microsoft.AspNetCore.Components.RenderFragment(new FragmentNodeRenderer(fragment, other).Invoke));
      return index + 1;
    }
  }

  /// <summary>
  /// Runs two attribute fragments in order, passing the first one's returned index to the second,
  /// in the same way as SequencedAttrFragment.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class PairedAttrFragment2 {
    public Fun.Blazor.AttrRenderFragment render;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.AttrRenderFragment render2;
    public PairedAttrFragment2(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    /// <summary>
    /// If render starts at 2 and adds two attributes it returns 4, and render2 starts at 4; the
    /// final result is whatever render2 returns.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int nextIndex = render.Invoke(comp, builder, index);
      Microsoft.AspNetCore.Components.IComponent comp2 = comp;
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
      int index2 = nextIndex;
      return render2.Invoke(comp2, builder2, index2);
    }
  }

  /// <summary>
  /// Adds one content frame from any object, ignoring the component, in the same way as
  /// ContentAttrFragment2.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ObjectContentFragment4 {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public object Content;
    public ObjectContentFragment4(object x) {
      this.Content = x;
    }
    /// <summary>
    /// Content is typed as object, so the object overload of AddContent adds it as text from its
    /// string form; the next index is index + 1.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Content);
      return index + 1;
    }
  }

  /// <summary>
  /// Wraps a node fragment as a RenderFragment for TooltipContentFragment, capturing the component
  /// it renders against.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TooltipNodesRenderer {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.NodeRenderFragment fragment;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
    public TooltipNodesRenderer(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    /// <summary>
    /// An empty comp becomes null for the node fragment; numbering starts at 0 and the returned
    /// index is not used.
    /// </summary>
    internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
      int _ = fragment.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(comp) ? comp.Value : null, tb, 0);
    }
  }

  /// <summary>
  /// Writes TooltipContent at the incoming index with no wrapped attribute chain, building the
  /// deferred body through TooltipNodesRenderer.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TooltipContentFragment {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.NodeRenderFragment fragment;
    public TooltipContentFragment(Fun.Blazor.NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    /// <summary>
    /// Adds one attribute and returns index + 1; the tooltip node fragment runs only when the
    /// receiving component renders TooltipContent.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb = builder;
      int index2 = index;
      string name = "TooltipContent";
      // Wrapped with Some so TooltipNodesRenderer can unwrap it later; a null comp comes out as
      // null.
      FSharpOption<Microsoft.AspNetCore.Components.IComponent> other = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
      tb.AddAttribute(index2, name, new Microsoft.AspNetCore.Components.RenderFragment(new TooltipNodesRenderer(fragment, other).Invoke));
      return index + 1;
    }
  }

  /// <summary>
  /// Runs two attribute fragments in order and passes the first one's index to the second, like the
  /// other pairwise combiners here.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ChainedAttrFragment3 {
    public Fun.Blazor.AttrRenderFragment render;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Blazor.AttrRenderFragment render2;
    public ChainedAttrFragment3(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    /// <summary>
    /// The order matters: swapping render and render2 would change which attributes get the lower
    /// sequence numbers, and Blazor compares frames by those numbers when it updates the tree.
    /// </summary>
    internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int nextIndex = render.Invoke(comp, builder, index);
      Microsoft.AspNetCore.Components.IComponent comp2 = comp;
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder2 = builder;
      int index2 = nextIndex;
      // Returns the index after both fragments have written, so a further builder can continue the
      // numbering.
      return render2.Invoke(comp2, builder2, index2);
    }
  }
}

}
