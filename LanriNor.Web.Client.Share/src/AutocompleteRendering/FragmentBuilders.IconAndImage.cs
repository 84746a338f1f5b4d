/*
 * Builds Blazor render-tree writers that chain together through sequence numbers. Each attribute
 * wrapper first runs the fragment it wraps, then writes one named parameter at the number that
 * fragment returned, and hands back that number plus one. Nested wrappers therefore emit their
 * attributes innermost first, with consecutive numbers. The sequencing classes thread the number
 * through two fragments in order, and the content classes write a single content frame. The
 * InputContent classes turn a node fragment into a RenderFragment value that renders later,
 * numbering its own frames from zero.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using System.Collections.Generic;

namespace AutocompleteRendering {
  internal static partial class FragmentBuilders {
    /// <summary>
    /// Appends an Icon parameter after everything the wrapped fragment writes, passing the icon
    /// string through unchanged.
    /// </summary>
    internal sealed class IconAttributeFragment {
      public AttrRenderFragment render;
      public string Icon;

      public IconAttributeFragment(AttrRenderFragment render, string Icon) {
        this.render = render;
        this.Icon = Icon;
      }

      /// <summary>
      /// Example: called with index 3, where the wrapped fragment writes two attributes and returns
      /// 5, it writes Icon at 5 and returns 6, so the next fragment in the chain continues at 6.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The wrapped fragment must run first because its return value is the only source of the
        // next free sequence number; writing at index directly would reuse numbers the wrapped
        // fragment already took.
        int a = render.Invoke(comp, builder, index);
        // The cast to object selects the object overload of AddAttribute rather than the string
        // overload, so the value is passed as a plain component parameter.
        builder.AddAttribute(a, "Icon", (object)Icon);
        return a + 1;
      }
    }

    /// <summary>
    /// Follows the same chaining as the Icon wrapper and appends a Title parameter.
    /// </summary>
    internal sealed class TitleAttributeFragment {
      public AttrRenderFragment render;
      public string Title;

      public TitleAttributeFragment(AttrRenderFragment render, string Title) {
        this.render = render;
        this.Title = Title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Title", (object)Title);
        return a + 1;
      }
    }

    /// <summary>
    /// Appends a Size parameter; the enum is boxed so it goes through the object overload of
    /// AddAttribute.
    /// </summary>
    internal sealed class SizeAttributeFragment {
      public AttrRenderFragment render;
      public MudBlazor.Size Size;

      public SizeAttributeFragment(AttrRenderFragment render, MudBlazor.Size Size) {
        this.render = render;
        this.Size = Size;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Size", (object)Size);
        return a + 1;
      }
    }

    /// <summary>
    /// Appends a Color parameter, boxed like Size.
    /// </summary>
    internal sealed class ColorAttributeFragment {
      public AttrRenderFragment render;
      public MudBlazor.Color Color;

      public ColorAttributeFragment(AttrRenderFragment render, MudBlazor.Color Color) {
        this.render = render;
        this.Color = Color;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Color", (object)Color);
        return a + 1;
      }
    }

    /// <summary>
    /// Appends a ViewBox parameter as a string passed through the object overload.
    /// </summary>
    internal sealed class ViewBoxAttributeFragment {
      public AttrRenderFragment render;
      public string ViewBox;

      public ViewBoxAttributeFragment(AttrRenderFragment render, string ViewBox) {
        this.render = render;
        this.ViewBox = ViewBox;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "ViewBox", (object)ViewBox);
        return a + 1;
      }
    }

    /// <summary>
    /// Writes Fluid as the constant true, so unlike the next wrapper it carries no value field.
    /// </summary>
    internal sealed class FluidTrueAttributeFragment {
      public AttrRenderFragment render;

      public FluidTrueAttributeFragment(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        // A bool literal picks the bool overload of AddAttribute instead of the object overload.
        builder.AddAttribute(a, "Fluid", true);
        return a + 1;
      }
    }

    /// <summary>
    /// Writes Fluid from the stored flag, so a false value is written too rather than left out.
    /// </summary>
    internal sealed class FluidAttributeFragment {
      public AttrRenderFragment render;
      public bool Fluid;

      public FluidAttributeFragment(AttrRenderFragment render, bool Fluid) {
        this.render = render;
        this.Fluid = Fluid;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Fluid", Fluid);
        return a + 1;
      }
    }

    /// <summary>
    /// Appends a Src parameter after the wrapped attributes.
    /// </summary>
    internal sealed class SrcAttributeFragment {
      public AttrRenderFragment render;
      public string Src;

      public SrcAttributeFragment(AttrRenderFragment render, string Src) {
        this.render = render;
        this.Src = Src;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Src", (object)Src);
        return a + 1;
      }
    }

    /// <summary>
    /// Appends an Alt parameter after the wrapped attributes.
    /// </summary>
    internal sealed class AltAttributeFragment {
      public AttrRenderFragment render;
      public string Alt;

      public AltAttributeFragment(AttrRenderFragment render, string Alt) {
        this.render = render;
        this.Alt = Alt;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Alt", (object)Alt);
        return a + 1;
      }
    }

    /// <summary>
    /// Height is nullable, and boxing an int? that has no value yields a null reference. The Height
    /// parameter is therefore always written, with null when unset.
    /// </summary>
    internal sealed class HeightAttributeFragment {
      public AttrRenderFragment render;
      public int? Height;

      public HeightAttributeFragment(AttrRenderFragment render, int? Height) {
        this.render = render;
        this.Height = Height;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Height", (object)Height);
        return a + 1;
      }
    }

    /// <summary>
    /// Width behaves like Height, including writing a null value when no width is set.
    /// </summary>
    internal sealed class WidthAttributeFragment {
      public AttrRenderFragment render;
      public int? Width;

      public WidthAttributeFragment(AttrRenderFragment render, int? Width) {
        this.render = render;
        this.Width = Width;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Width", (object)Width);
        return a + 1;
      }
    }

    /// <summary>
    /// Elevation is a plain int, so the written value is always a boxed number.
    /// </summary>
    internal sealed class ElevationAttributeFragment {
      public AttrRenderFragment render;
      public int Elevation;

      public ElevationAttributeFragment(AttrRenderFragment render, int Elevation) {
        this.render = render;
        this.Elevation = Elevation;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Elevation", (object)Elevation);
        return a + 1;
      }
    }

    /// <summary>
    /// Appends an ObjectFit parameter with the boxed enum value.
    /// </summary>
    internal sealed class ObjectFitAttributeFragment {
      public AttrRenderFragment render;
      public MudBlazor.ObjectFit ObjectFit;

      public ObjectFitAttributeFragment(AttrRenderFragment render, MudBlazor.ObjectFit ObjectFit) {
        this.render = render;
        this.ObjectFit = ObjectFit;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "ObjectFit", (object)ObjectFit);
        return a + 1;
      }
    }

    /// <summary>
    /// Appends an ObjectPosition parameter with the boxed enum value.
    /// </summary>
    internal sealed class ObjectPositionAttributeFragment {
      public AttrRenderFragment render;
      public MudBlazor.ObjectPosition ObjectPosition;

      public ObjectPositionAttributeFragment(
        AttrRenderFragment render,
        MudBlazor.ObjectPosition ObjectPosition
      ) {
        this.render = render;
        this.ObjectPosition = ObjectPosition;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "ObjectPosition", (object)ObjectPosition);
        return a + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to the RenderFragment delegate shape by capturing the component
    /// it should render for.
    /// </summary>
    internal sealed class NodeFragmentInvoker3 {
      public NodeRenderFragment fragment;
      public FSharpOption<IComponent> comp;

      public NodeFragmentInvoker3(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        // The optional component is unwrapped with null as the fallback. Numbering restarts at 0
        // because the delegate fills its own child content, and the final sequence number is not
        // needed, so it is dropped.
        int a = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Writes the wrapped attributes, then an InputContent parameter whose value is a
    /// RenderFragment built from a node fragment.
    /// </summary>
    internal sealed class InputContentAttributeFragment {
      public AttrRenderFragment render;
      public NodeRenderFragment fragment;

      public InputContentAttributeFragment(AttrRenderFragment render, NodeRenderFragment fragment) {
        this.render = render;
        this.fragment = fragment;
      }

      /// <summary>
      /// Example: if the wrapped fragment returns 4, InputContent is written at 4 and 5 is
      /// returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        var c = builder;
        var e = a;
        var h = "InputContent";
        // The current component is wrapped in Some so that the deferred fragment later renders
        // with the same component it was created under.
        var b = FSharpOption<IComponent>.Some(comp);

        // The node fragment does not run here; it runs only when the receiving component invokes
        // its InputContent delegate.
        c.AddAttribute(e, h, (object)new RenderFragment(new NodeFragmentInvoker3(fragment, b).Invoke));

        return a + 1;
      }
    }

    /// <summary>
    /// Only stores a sequence of node fragments; nothing in this class renders or enumerates them.
    /// </summary>
    internal sealed class NodeFragmentList {
      public IEnumerable<NodeRenderFragment> fragments;

      public NodeFragmentList(IEnumerable<NodeRenderFragment> fragments) {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Serves as the deferred adapter for InputContentNodeFragment: it unwraps the component with a
    /// null fallback and renders from sequence 0.
    /// </summary>
    internal sealed class NodeFragmentWithComponentInvoker {
      public NodeRenderFragment fragment;
      public FSharpOption<IComponent> comp;

      public NodeFragmentWithComponentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int a = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Writes only an InputContent parameter, with no wrapped attribute fragment before it, so it
    /// uses the given index directly.
    /// </summary>
    internal sealed class InputContentNodeFragment {
      public NodeRenderFragment fragment;

      public InputContentNodeFragment(NodeRenderFragment fragment) {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var b = builder;
        var c = index;
        var e = "InputContent";
        var a = FSharpOption<IComponent>.Some(comp);

        // Example: called with index 2, it writes InputContent at 2 and returns 3.
        b.AddAttribute(c, e, (object)new RenderFragment(new NodeFragmentWithComponentInvoker(fragment, a).Invoke));

        return index + 1;
      }
    }

    /// <summary>
    /// Composes two attribute fragments so that the second continues numbering where the first
    /// stopped.
    /// </summary>
    internal sealed class SequencedAttributeFragments {
      public AttrRenderFragment render;
      public AttrRenderFragment render2;

      public SequencedAttributeFragments(AttrRenderFragment render, AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // render must run first because its result is render2's starting index. Example: starting
        // at 0, if render writes three frames and returns 3, render2 starts at 3, and the pair
        // returns whatever render2 returns.
        return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Writes one content frame at the given index and ignores comp.
    /// </summary>
    internal sealed class ContentFragment3 {
      public object Content;

      public ContentFragment3(object Content) {
        this.Content = Content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The object overload of AddContent adds the value as text content in the render tree.
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Serves as the deferred adapter for InputContentNodeRenderer, with a null fallback for the
    /// component and numbering from 0.
    /// </summary>
    internal sealed class NodeFragmentComponentInvoker {
      public NodeRenderFragment fragment;
      public FSharpOption<IComponent> comp;

      public NodeFragmentComponentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int a = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Writes an InputContent parameter at index and returns index + 1, with no wrapped attributes
    /// before it.
    /// </summary>
    internal sealed class InputContentNodeRenderer {
      public NodeRenderFragment fragment;

      public InputContentNodeRenderer(NodeRenderFragment fragment) {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var b = builder;
        var c = index;
        var e = "InputContent";
        var a = FSharpOption<IComponent>.Some(comp);

        // The delegate captures the current component, so the fragment renders for it when the
        // InputContent is invoked.
        b.AddAttribute(c, e, (object)new RenderFragment(new NodeFragmentComponentInvoker(fragment, a).Invoke));

        return index + 1;
      }
    }

    /// <summary>
    /// Runs render, then render2, feeding the first result in as the second starting index.
    /// </summary>
    internal sealed class SequencedAttributeFragmentsAlt {
      public AttrRenderFragment render;
      public AttrRenderFragment render2;

      public SequencedAttributeFragmentsAlt(AttrRenderFragment render, AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Writes one content frame at index and returns index + 1; the component argument plays no
    /// part.
    /// </summary>
    internal sealed class ContentFragmentAlt {
      public object Content;

      public ContentFragmentAlt(object Content) {
        this.Content = Content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Serves as the deferred adapter for InputContentNodeRendererAlt, falling back to a null
    /// component and rendering from sequence 0.
    /// </summary>
    internal sealed class NodeFragmentOptionalInvoker {
      public NodeRenderFragment fragment;
      public FSharpOption<IComponent> comp;

      public NodeFragmentOptionalInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int a = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Writes an InputContent parameter at index from a node fragment and returns index + 1.
    /// </summary>
    internal sealed class InputContentNodeRendererAlt {
      public NodeRenderFragment fragment;

      public InputContentNodeRendererAlt(NodeRenderFragment fragment) {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        var b = builder;
        var c = index;
        var e = "InputContent";
        var a = FSharpOption<IComponent>.Some(comp);

        // Rendering is deferred until the receiving component invokes InputContent with its own
        // builder.
        b.AddAttribute(c, e, (object)new RenderFragment(new NodeFragmentOptionalInvoker(fragment, a).Invoke));

        return index + 1;
      }
    }

    /// <summary>
    /// Chains two attribute fragments so the second picks up the sequence number the first returns.
    /// </summary>
    internal sealed class SequencedAttributeFragmentsSecond {
      public AttrRenderFragment render;
      public AttrRenderFragment render2;

      public SequencedAttributeFragmentsSecond(AttrRenderFragment render, AttrRenderFragment render2) {
        this.render = render;
        this.render2 = render2;
      }

      /// <summary>
      /// Example: if render takes index 7 and returns 9, render2 starts at 9, and its result
      /// becomes the next free number for the caller.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
      }
    }
  }
}
