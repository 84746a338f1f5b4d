/*
 * Builds Blazor component attributes as composable steps, each taking a component, a
 * RenderTreeBuilder and a sequence number, and returning the next free sequence number. Most
 * attribute steps first run the step they wrap and then append one attribute at the number it
 * returned. Chaining them this way writes attributes in order with strictly increasing sequence
 * numbers and no overlaps. Node fragments become a RenderFragment parameter named CustomGraphics
 * by capturing the owning component and replaying the fragment into the child builder from
 * sequence 0. SelectedIndexBinder emits a value attribute plus its Changed callback, wrapping an
 * F# function as an EventCallback tied to the component.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
namespace AutocompleteRendering;
internal static partial class FragmentBuilders {
  internal sealed partial class CustomGraphicsAfterRender {
    /// <summary>
    /// Lets the wrapped step write first, then adds CustomGraphics at the number it returned. For
    /// example, if index is 4 and render writes two attributes, num is 6, CustomGraphics goes at 6,
    /// and 7 is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      RenderTreeBuilder builder2 = builder;
      int sequence = num;
      // The component is captured as Some(comp), so the child fragment renders for the same owner
      // when Blazor later invokes the RenderFragment, rather than during this call.
      RenderFragment value = new RenderFragment(new ComponentFragmentRenderer2(fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
      builder2.AddAttribute(sequence, "CustomGraphics", value);
      return num + 1;
    }
  }
  /// <summary>
  /// Holds a sequence of node fragments, stored exactly as passed to the constructor.
  /// </summary>
  internal sealed class FragmentSequence {
    public IEnumerable<NodeRenderFragment> fragments;
    public FragmentSequence(IEnumerable<NodeRenderFragment> fragments) {
      this.fragments = fragments;
    }
  }
  /// <summary>
  /// Adapts a node fragment, which needs a component, a builder and a start index, to the
  /// RenderFragment shape, which only receives a builder, by storing the component alongside it.
  /// </summary>
  internal sealed class ComponentFragmentRunner {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public ComponentFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      // Numbering restarts at 0 because the fragment writes into the builder supplied when the
      // RenderFragment runs, not into the outer builder. DefaultArg yields null if comp is None.
      fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, default(IComponent)), tb, 0);
    }
  }
  internal sealed class CustomGraphicsNode {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    public CustomGraphicsNode(NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    /// <summary>
    /// Adds a single CustomGraphics attribute at index without running any preceding step, so it
    /// can only start a chain; the result is index + 1.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      RenderTreeBuilder builder2 = builder;
      int sequence = index;
      RenderFragment value = new RenderFragment(new ComponentFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
      builder2.AddAttribute(sequence, "CustomGraphics", value);
      return index + 1;
    }
  }
  /// <summary>
  /// Composes two attribute steps by threading the sequence number: whatever the first returns
  /// becomes the starting number of the second.
  /// </summary>
  internal sealed class RenderChain {
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render2;
    public RenderChain(AttrRenderFragment render, AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      // For index 0, if render writes attributes at 0 and 1 it returns 2; render2 then starts at
      // 2, and its own result is passed back to the caller.
      return render2.Invoke(comp, builder, num);
    }
  }
  internal sealed class ContentRenderer {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Content;
    public ContentRenderer(object content) {
      this.Content = content;
    }
    /// <summary>
    /// Adds Content as child content at index and consumes exactly one sequence number.
    /// </summary>
    internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Content);
      return index + 1;
    }
  }
  /// <summary>
  /// Behaves the same as ComponentFragmentRunner; it is created by CustomGraphicsNodeAlt.
  /// </summary>
  internal sealed class ComponentFragmentRunnerAlt {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public ComponentFragmentRunnerAlt(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, default(IComponent)), tb, 0);
    }
  }
  /// <summary>
  /// Same as CustomGraphicsNode, but wraps the fragment in ComponentFragmentRunnerAlt.
  /// </summary>
  internal sealed class CustomGraphicsNodeAlt {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    public CustomGraphicsNodeAlt(NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      RenderTreeBuilder builder2 = builder;
      int sequence = index;
      RenderFragment value = new RenderFragment(new ComponentFragmentRunnerAlt(fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
      builder2.AddAttribute(sequence, "CustomGraphics", value);
      return index + 1;
    }
  }
  /// <summary>
  /// Same composition as RenderChain: the first step's returned number feeds the second.
  /// </summary>
  internal sealed class RenderChainAlt {
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render2;
    public RenderChainAlt(AttrRenderFragment render, AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      return render2.Invoke(comp, builder, num);
    }
  }
  /// <summary>
  /// Same as ContentRenderer: one content frame, one sequence number.
  /// </summary>
  internal sealed class ContentRendererAlt {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Content;
    public ContentRendererAlt(object content) {
      this.Content = content;
    }
    internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Content);
      return index + 1;
    }
  }
  /// <summary>
  /// Behaves the same as ComponentFragmentRunner; it is created by CustomGraphicsNodeTwo.
  /// </summary>
  internal sealed class ComponentFragmentRunnerTwo {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public ComponentFragmentRunnerTwo(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, default(IComponent)), tb, 0);
    }
  }
  /// <summary>
  /// Same as CustomGraphicsNode, but wraps the fragment in ComponentFragmentRunnerTwo.
  /// </summary>
  internal sealed class CustomGraphicsNodeTwo {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    public CustomGraphicsNodeTwo(NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      RenderTreeBuilder builder2 = builder;
      int sequence = index;
      RenderFragment value = new RenderFragment(new ComponentFragmentRunnerTwo(fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
      builder2.AddAttribute(sequence, "CustomGraphics", value);
      return index + 1;
    }
  }
  /// <summary>
  /// Same composition as RenderChain.
  /// </summary>
  internal sealed class RenderChainTwo {
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render2;
    public RenderChainTwo(AttrRenderFragment render, AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      return render2.Invoke(comp, builder, num);
    }
  }
  /// <summary>
  /// Same as ContentRenderer.
  /// </summary>
  internal sealed class ContentRendererTwo {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public object Content;
    public ContentRendererTwo(object content) {
      this.Content = content;
    }
    internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Content);
      return index + 1;
    }
  }
  /// <summary>
  /// Behaves the same as ComponentFragmentRunner; it is created by CustomGraphicsNodeThree.
  /// </summary>
  internal sealed class ComponentFragmentRunnerThree {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public ComponentFragmentRunnerThree(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      this.fragment = fragment;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, default(IComponent)), tb, 0);
    }
  }
  /// <summary>
  /// Same as CustomGraphicsNode, but wraps the fragment in ComponentFragmentRunnerThree.
  /// </summary>
  internal sealed class CustomGraphicsNodeThree {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    public CustomGraphicsNodeThree(NodeRenderFragment fragment) {
      this.fragment = fragment;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      RenderTreeBuilder builder2 = builder;
      int sequence = index;
      RenderFragment value = new RenderFragment(new ComponentFragmentRunnerThree(fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
      builder2.AddAttribute(sequence, "CustomGraphics", value);
      return index + 1;
    }
  }
  /// <summary>
  /// Same composition as RenderChain.
  /// </summary>
  internal sealed class RenderChainThree {
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render2;
    public RenderChainThree(AttrRenderFragment render, AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      return render2.Invoke(comp, builder, num);
    }
  }
  /// <summary>
  /// Appends a ChartType parameter after the wrapped step's attributes.
  /// </summary>
  internal sealed class ChartTypeRenderer {
    public AttrRenderFragment render;
    public ChartType ChartType;
    public ChartTypeRenderer(AttrRenderFragment render, ChartType chartType) {
      this.render = render;
      this.ChartType = chartType;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // The wrapped step must run first so ChartType lands at the number after its attributes.
      // Starting at 5 with one prior attribute, ChartType is written at 6 and 7 is returned.
      int num = render.Invoke(comp, builder, index);
      // Boxing the enum selects the object overload of AddAttribute, so the value reaches the
      // component parameter unchanged.
      builder.AddAttribute(num, "ChartType", (object)ChartType);
      return num + 1;
    }
  }
  /// <summary>
  /// Appends a Width parameter after the wrapped step; the string is passed through as given, with
  /// no parsing or unit handling.
  /// </summary>
  internal sealed class WidthRenderer {
    public AttrRenderFragment render;
    public string Width;
    public WidthRenderer(AttrRenderFragment render, string width) {
      this.render = render;
      this.Width = width;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      builder.AddAttribute(num, "Width", (object)Width);
      return num + 1;
    }
  }
  /// <summary>
  /// Appends a Height parameter after the wrapped step; like Width, it is passed as an unparsed
  /// string.
  /// </summary>
  internal sealed class HeightRenderer {
    public AttrRenderFragment render;
    public string Height;
    public HeightRenderer(AttrRenderFragment render, string height) {
      this.render = render;
      this.Height = height;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      builder.AddAttribute(num, "Height", (object)Height);
      return num + 1;
    }
  }
  /// <summary>
  /// Appends a LegendPosition parameter, a MudBlazor Position value, after the wrapped step's
  /// attributes.
  /// </summary>
  internal sealed class LegendPositionRenderer {
    public AttrRenderFragment render;
    public Position LegendPosition;
    public LegendPositionRenderer(AttrRenderFragment render, Position legendPosition) {
      this.render = render;
      this.LegendPosition = legendPosition;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      builder.AddAttribute(num, "LegendPosition", (object)LegendPosition);
      return num + 1;
    }
  }
  /// <summary>
  /// One-way SelectedIndex: it writes only the value, with no Changed callback, so changes made
  /// inside the component are not reported back.
  /// </summary>
  internal sealed class SelectedIndexRenderer {
    public AttrRenderFragment render;
    public int SelectedIndex;
    public SelectedIndexRenderer(AttrRenderFragment render, int selectedIndex) {
      this.render = render;
      this.SelectedIndex = selectedIndex;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      builder.AddAttribute(num, "SelectedIndex", (object)SelectedIndex);
      return num + 1;
    }
  }
  /// <summary>
  /// Turns an F# int-to-unit function into a method that fits Action&lt;int&gt;; the Unit result is
  /// discarded.
  /// </summary>
  internal sealed class IntCallbackAdapter {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, Unit> fn;
    public IntCallbackAdapter(FSharpFunc<int, Unit> fn) {
      this.fn = fn;
    }
    internal void Invoke(int delegateArg0) {
      fn.Invoke(delegateArg0);
    }
  }
  /// <summary>
  /// Two-way binding for SelectedIndex: it carries the current value and the function to call when
  /// the component reports a new index.
  /// </summary>
  internal sealed class SelectedIndexBinder {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int value;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, Unit> fn;
    public SelectedIndexBinder(int value, FSharpFunc<int, Unit> fn) {
      this.value = value;
      this.fn = fn;
    }
    /// <summary>
    /// Starts directly at index without a preceding step, and consumes two sequence numbers.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // The value and its callback go at consecutive numbers. For index 3, SelectedIndex is
      // written at 3, SelectedIndexChanged at 4, and 5 is returned.
      builder.AddAttribute(index, "SelectedIndex", (object)value);
      // Passing comp as the receiver makes Blazor dispatch the event through that component, so a
      // ComponentBase receiver re-renders after fn runs. The name is formed by appending Changed
      // to the parameter name, following Blazor's binding convention.
      builder.AddAttribute<int>(index + 1, ("SelectedIndex") + ("Changed"), EventCallback.Factory.Create<int>((object)comp, new Action<int>(new IntCallbackAdapter(fn).Invoke)));
      return index + 2;
    }
  }
  /// <summary>
  /// Same composition as RenderChain: the second step starts where the first stopped.
  /// </summary>
  internal sealed class RenderChainFour {
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render2;
    public RenderChainFour(AttrRenderFragment render, AttrRenderFragment render2) {
      this.render = render;
      this.render2 = render2;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      return render2.Invoke(comp, builder, num);
    }
  }
  /// <summary>
  /// Same adapter as IntCallbackAdapter: it forwards the int to fn and drops the Unit result.
  /// </summary>
  internal sealed class IntCallbackAdapterAlt {
    public FSharpFunc<int, Unit> fn;
    public IntCallbackAdapterAlt(FSharpFunc<int, Unit> fn) {
      this.fn = fn;
    }
    internal void Invoke(int delegateArg0) {
      fn.Invoke(delegateArg0);
    }
  }
  internal sealed partial class RenderWithCallback {
    /// <summary>
    /// Pairs an attribute step with fn, the int callback; the constructor stores both as given.
    /// </summary>
    public AttrRenderFragment render;
    public FSharpFunc<int, Unit> fn;
    public RenderWithCallback(AttrRenderFragment render, FSharpFunc<int, Unit> fn) {
      this.render = render;
      this.fn = fn;
    }
  }
}
