/*
 * Builds the Blazor render fragments for a dialog: a title row with a close button pinned to the
 * top-right corner, and a body that runs inside its own dependency-injection scope. Each renderer
 * takes the owning component, the RenderTreeBuilder and a sequence number, and returns the next
 * free sequence number, so fragments chain one after another. The close handlers turn a mouse
 * click into a call of the caller's onClose function. RenderFnWrapper creates a service scope for
 * each hook, disposes it when the hook is disposed, and cascades the scoped provider to the
 * wrapped node. DIComponentBuilder, ScopedHookProvider and DialogBodyFragment share one scopedHook
 * reference cell.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Fun.Blazor;
using MudBlazor;
namespace ToolDuploColumns
{
  internal static partial class ColumnFragments2
  {
    /// <summary>
    /// Selector that reads the optional location id from a ToolDuploFilter; it is stateless, so the
    /// single Instance below can be reused.
    /// </summary>
    [Serializable]
    internal sealed class DzdSelector : FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuploFilter, FSharpOption<int>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DzdSelector()
      {
      }

      /// <summary>
      /// Returns the filter's option as it is, so a filter without a location yields None.
      /// </summary>
      public override FSharpOption<int> Invoke(LanriNor.Client.Process.ToolDuplo.ToolDuploFilter x)
      {
        return x.locationIdValue;
      }

      /// <summary>
      /// Shared instance, since the selector has no fields and every copy behaves the same.
      /// </summary>
      internal static readonly DzdSelector Instance = new DzdSelector();
    }

    /// <summary>
    /// Adapts a Blazor mouse click to the caller's unit-to-unit close function.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class CloseClickHandler
    {
      /// <summary>
      /// Close function captured when the button is rendered and invoked on each click.
      /// </summary>
      public FSharpFunc<Unit, Unit> onClose;

      public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
      {
        {
          this.onClose = onClose;
        }
      }

      /// <summary>
      /// The mouse event arguments are ignored, because closing does not depend on where or how the
      /// click happened.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
      {
        // F# represents the unit value as null, so passing null is the normal way to call a
        // unit-taking function.
        this.onClose.Invoke((Unit)null);
      }
    }

    /// <summary>
    /// Renders a standalone MudIconButton that closes the dialog; it uses four sequence numbers,
    /// one for the component and one for each of its three attributes.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class CloseButtonRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseButtonRenderer(FSharpFunc<Unit, Unit> onClose)
      {
        {
          this.onClose = onClose;
        }
      }

      /// <summary>
      /// Example: with index 10 the component opens at 10, style takes 11, Icon 12 and OnClick 13,
      /// and the method returns 14 for the next fragment.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The attributes added below belong to this component until CloseComponent is called, so
        // they must be added before it.
        builder.OpenComponent<global::MudBlazor.MudIconButton>(index);
        int styleIndex = index + 1;
        // A pooled StringBuilder avoids allocating a new builder each time the style string is
        // produced.
        System.Text.StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        // The try/finally returns the builder to the pool even if building the string or adding
        // the attribute throws.
        try {
          // Produces "position: absolute; top: 0px; right: 0px; background-color:
          // var(--mud-palette-background); ", which pins the button to the top-right of its
          // nearest positioned ancestor and paints it with the MudBlazor background colour.
          builder.AddAttribute(styleIndex, "style", styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
        }
        finally {
          // The string is already built by ToString, so returning the builder here cannot change
          // the attribute value.
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }

        int iconIndex = styleIndex + 1;
        // MudBlazor takes the icon as SVG markup in a string; this literal is passed unchanged.
        builder.AddAttribute(iconIndex, "Icon", (object)"\u003cpath d=\u0022M0 0h24v24H0z\u0022 fill=\u0022none\u0022/\u003e\u003cpath d=\u0022M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\u0022/\u003e");
        int clickIndex = iconIndex + 1;
        // The component is given as the callback receiver, so Blazor dispatches the click through
        // that component; a new CloseClickHandler wraps onClose for each render.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));

        builder.CloseComponent();
        // One past the last attribute sequence, so the next fragment does not reuse a number.
        return clickIndex + 1;
      }
    }

    /// <summary>
    /// Wraps a node fragment as a plain Blazor RenderFragment, supplying the component when one is
    /// present.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class OptionalComponentRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public OptionalComponentRenderer(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        {
          this.fragment = fragment;
          this.comp = comp;
        }
      }

      /// <summary>
      /// Blazor calls this with the builder for the new fragment, whose sequence numbers start
      /// again at 0.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // DefaultArg unwraps Some(component) or gives null for None, so the inner fragment
        // receives either the owner or no component.
        this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Adds a node fragment as the dialog's TitleContent parameter.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class FragmentAttrAdapter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;

      public FragmentAttrAdapter(Fun.Blazor.NodeRenderFragment fragment)
      {
        {
          this.fragment = fragment;
        }
      }

      /// <summary>
      /// Uses one sequence number for the attribute and returns index + 1.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The current component is wrapped in Some, so the inner renderer passes this same owner
        // to the title fragment.
        builder.AddAttribute(index, "TitleContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new OptionalComponentRenderer(fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));

        return index + 1;
      }
    }

    /// <summary>
    /// Forwards to a stored attribute fragment unchanged, keeping its sequence handling.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class AttrFragmentRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render2;

      public AttrFragmentRenderer(Fun.Blazor.AttrRenderFragment render2)
      {
        {
          this.render2 = render2;
        }
      }

      /// <summary>
      /// Returns whatever the wrapped fragment returns, so the sequence number advances exactly as
      /// it would without this wrapper.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }

    /// <summary>
    /// Renders a stored object as content of the current element or component.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class ContentWrapper
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;

      public ContentWrapper(object Content)
      {
        {
          this.Content = Content;
        }
      }

      /// <summary>
      /// The component argument is not needed for plain content and is ignored.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // AddContent uses one sequence number; Blazor turns the object into a text frame.
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    /// <summary>
    /// Close-click adapter used by the titled variant; like CloseClickHandler it ignores the event
    /// and calls onClose with the unit value.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DialogCloseClickHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public DialogCloseClickHandler(FSharpFunc<Unit, Unit> onClose)
      {
        {
          this.onClose = onClose;
        }
      }

      /// <summary>
      /// Called once per click; the event arguments carry nothing the close function needs.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
      {
        this.onClose.Invoke((Unit)null);
      }
    }

    /// <summary>
    /// Renders a title div followed by a close button, both inside one region so the caller spends
    /// only one sequence number.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class CloseWithTitleFragment
    {
      /// <summary>
      /// Close function invoked when the button inside the title row is clicked.
      /// </summary>
      public FSharpFunc<Unit, Unit> onClose;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment title;

      public CloseWithTitleFragment(FSharpFunc<Unit, Unit> onClose, Fun.Blazor.NodeRenderFragment title)
      {
        {
          this.onClose = onClose;
          this.title = title;
        }
      }

      /// <summary>
      /// Example: with sequence 7 and a title that adds frames at 2 and 3 and returns 4, the div is
      /// at 0, its class at 1, the button at 4, style 5, Icon 6, OnClick 7, and the method returns
      /// 8.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
      {
        // Inside a region sequence numbers restart at 0, so the fixed numbers below cannot clash
        // with the caller's numbers.
        builder.OpenRegion(sequence);
        // Takes the tag name from Fun.Blazor's div element builder rather than writing the
        // literal.
        builder.OpenElement(0, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
        // The "dialog-title" class lets a stylesheet style the title row.
        builder.AddAttribute(1, "class", "dialog-title");
        // The title starts at 2 and returns the next free number, which the button then uses; this
        // keeps numbers strictly increasing however many frames the title adds.
        int buttonIndex = this.title.Invoke(comp, builder, 2);
        // The div is closed before the button opens, so the button is a sibling of the title row
        // and not inside it.
        builder.CloseElement();

        // Opened with the number the title handed back, which keeps the region's sequence numbers
        // in order.
        builder.OpenComponent<global::MudBlazor.MudIconButton>(buttonIndex);
        int styleIndex = buttonIndex + 1;
        System.Text.StringBuilder styleBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          // Same absolute top-right style as the standalone close button, so both look the same.
          builder.AddAttribute(styleIndex, "style", styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ").ToString());
        }
        finally {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }

        int iconIndex = styleIndex + 1;
        builder.AddAttribute(iconIndex, "Icon", (object)"\u003cpath d=\u0022M0 0h24v24H0z\u0022 fill=\u0022none\u0022/\u003e\u003cpath d=\u0022M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\u0022/\u003e");

        int clickIndex = iconIndex + 1;
        // The owning component is the callback receiver, as in CloseButtonRenderer.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new DialogCloseClickHandler(onClose).Invoke)));

        builder.CloseComponent();
        // The region must be closed after the component, or the builder's open frames would be
        // unbalanced.
        builder.CloseRegion();

        // The whole region counts as one outer frame, so only one number is taken from the caller.
        return sequence + 1;
      }
    }

    /// <summary>
    /// Second copy of the optional-component wrapper, used by ContentAttrFragment; it behaves the
    /// same as OptionalComponentRenderer.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class OptionalComponentRendererAlt
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      public OptionalComponentRendererAlt(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        {
          this.fragment = fragment;
          this.comp = comp;
        }
      }

      /// <summary>
      /// Starts the wrapped fragment at 0, because this runs inside its own RenderFragment.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // With Some(component) the fragment gets the owner; with None it gets null.
        this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Adds a node fragment as the TitleContent parameter, using OptionalComponentRendererAlt for
    /// the wrapping.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class ContentAttrFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;

      public ContentAttrFragment(Fun.Blazor.NodeRenderFragment fragment)
      {
        {
          this.fragment = fragment;
        }
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Wraps the current component in Some so the fragment renders with the same owner; one
        // sequence number is used.
        builder.AddAttribute(index, "TitleContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new OptionalComponentRendererAlt(fragment, FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));

        return index + 1;
      }
    }

    /// <summary>
    /// Pass-through wrapper around an attribute fragment, the same as AttrFragmentRenderer.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class AttrFragmentWrapperAlt
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render2;

      public AttrFragmentWrapperAlt(Fun.Blazor.AttrRenderFragment render2)
      {
        {
          this.render2 = render2;
        }
      }

      /// <summary>
      /// Sequence handling stays with the wrapped fragment, whose result is returned directly.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }

    /// <summary>
    /// Attribute fragment that sets the Blazor key of the currently open component or element.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class KeyAssigner
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;

      public KeyAssigner(string Key)
      {
        {
          this.Key = Key;
        }
      }

      /// <summary>
      /// Must run right after a component or element is opened, since SetKey applies to the frame
      /// opened last.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object)this.Key);
        // A key does not take a sequence number, so the index passes through unchanged.
        return index;
      }
    }

    /// <summary>
    /// Attribute fragment that adds nothing; useful where a fragment is required but no attribute
    /// is wanted.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static class NoOpRenderer
    {
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent component, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i)
      {
        // Returns the number it was given, so the next fragment starts at the same place.
        return i;
      }
    }

    [Serializable]
    internal sealed partial class ScopedHookProvider : FSharpFunc<global::Fun.Blazor.IComponentHook, global::System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Mutable reference cell shared with DIComponentBuilder and DialogBodyFragment; it holds the
      /// hook once one is available and None before that.
      /// </summary>
      public FSharpRef<FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ScopedHookProvider(FSharpRef<FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook)
      {
        this.scopedHook = scopedHook;
      }
    }

    /// <summary>
    /// Renders a Fun.Blazor DIComponent whose render function is a ScopedHookProvider over the
    /// shared hook cell.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DIComponentBuilder
    {
      public FSharpRef<FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;

      public DIComponentBuilder(FSharpRef<FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook)
      {
        {
          this.scopedHook = scopedHook;
        }
      }

      /// <summary>
      /// Example: with index 5 the component opens at 5, the key fragment returns 6 unchanged,
      /// RenderFn takes 6, IsStatic 7, and 8 is returned.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Fun.Blazor.DIComponent<Fun.Blazor.IComponentHook>>(index);
        // The key combines a fixed prefix with a new GUID drawn on each Invoke, so no two renders
        // produce the same key.
        Fun.Blazor.AttrRenderFragment keyAttr = new global::Fun.Blazor.AttrRenderFragment(new KeyAssigner("DIComponent-" + Guid.NewGuid().ToString()).Invoke);

        // The key fragment runs before any attribute is added, as SetKey must follow the opened
        // component directly.
        int renderFnIndex = keyAttr.Invoke(comp, builder, index + 1);
        // The provider is built over the same reference cell, so it sees what other holders of
        // scopedHook write to it.
        builder.AddAttribute(renderFnIndex, "RenderFn", (object)new ScopedHookProvider(scopedHook));

        int isStaticIndex = renderFnIndex + 1;
        // IsStatic is set to false for this DIComponent.
        builder.AddAttribute(isStaticIndex, "IsStatic", (object)false);

        builder.CloseComponent();
        // One past IsStatic, the last number this fragment used.
        return isStaticIndex + 1;
      }
    }

    /// <summary>
    /// Sets the Blazor key of the open frame to a given string; it works like KeyAssigner.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DialogIdFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;

      public DialogIdFragment(string Key)
      {
        {
          this.Key = Key;
        }
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Applies to the frame opened last, so it must come before any attributes of that frame.
        builder.SetKey((object)this.Key);
        // No sequence number is used.
        return index;
      }
    }

    /// <summary>
    /// Unit-to-unit function that disposes a service scope if one was created; it is subscribed to
    /// a hook's dispose event.
    /// </summary>
    [Serializable]
    internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope> scope;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ScopeDisposer(FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope> scope)
      {
        this.scope = scope;
      }

      /// <summary>
      /// Takes and returns unit so it can be attached to an IObservable of unit.
      /// </summary>
      public override Unit Invoke(Unit unitArg)
      {
        // Tag 1 is ValueSome in FSharpValueOption, so disposal happens only when a scope exists
        // and ValueNone does nothing.
        if (this.scope.Tag == 1) {
          ((global::System.IDisposable)this.scope.Item).Dispose();
        }

        // The F# unit value is null at run time.
        return (Unit)null;
      }
    }

    /// <summary>
    /// Attribute fragment that fills in the parameters of a CascadingValue carrying an
    /// IServiceProvider.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class ServiceProviderAttrBuilder
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.IServiceProvider ServiceProvider;

      public ServiceProviderAttrBuilder(System.IServiceProvider ServiceProvider)
      {
        {
          this.ServiceProvider = ServiceProvider;
        }
      }

      /// <summary>
      /// Example: with index 1 it sets Name at 1, IsFixed at 2 and Value at 3, and returns 4.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Descendants receive the value by this cascading name, so the name here and the one they
        // ask for must match.
        builder.AddAttribute(index, "Name", (object)"fun-blazor-scoped-services");

        int isFixedIndex = index + 1;
        // IsFixed true tells Blazor the value will not change, so it does not track subscribers or
        // notify them.
        builder.AddAttribute(isFixedIndex, "IsFixed", (object)true);

        int valueIndex = isFixedIndex + 1;
        // The provider passed in, which in RenderFnWrapper is the scoped one, becomes the cascaded
        // value.
        builder.AddAttribute(valueIndex, "Value", (object)this.ServiceProvider);

        return valueIndex + 1;
      }
    }

    /// <summary>
    /// Wraps a node fragment and a fixed component as a plain Blazor RenderFragment.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class NodeRenderer2
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment node;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.AspNetCore.Components.IComponent comp;

      public NodeRenderer2(Fun.Blazor.NodeRenderFragment node, global::Microsoft.AspNetCore.Components.IComponent comp)
      {
        {
          this.node = node;
          this.comp = comp;
        }
      }

      /// <summary>
      /// Runs when Blazor renders the child content, with a fresh sequence numbering.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // Sequence numbering starts at 0 because this builder belongs to the child fragment.
        this.node.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Wraps a node inside a CascadingValue of IServiceProvider, so the node and its descendants
    /// can receive that provider.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class CascadingServiceProviderBuilder
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment node;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment serviceAttrs;

      public CascadingServiceProviderBuilder(Fun.Blazor.NodeRenderFragment node, Fun.Blazor.AttrRenderFragment serviceAttrs)
      {
        {
          this.node = node;
          this.serviceAttrs = serviceAttrs;
        }
      }

      /// <summary>
      /// Example: with index 0 the CascadingValue opens at 0, the service attributes take 1 to 3
      /// and return 4, ChildContent takes 4, and 5 is returned.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The component is opened first, so every attribute below belongs to it.
        builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<global::System.IServiceProvider>>(index);

        // The attribute fragment decides how many numbers it uses, and ChildContent takes the one
        // it returns.
        int childIndex = this.serviceAttrs.Invoke(comp, builder, index + 1);
        // The node is rendered as child content with the same owning component, so its callbacks
        // still go through that component.
        builder.AddAttribute(childIndex, "ChildContent", (MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeRenderer2(node, comp).Invoke));

        builder.CloseComponent();
        // One past ChildContent, the last number used here.
        return childIndex + 1;
      }
    }

    /// <summary>
    /// Render function for a DIComponent: it gives each hook its own service scope and wraps the
    /// node so that scope is cascaded to it.
    /// </summary>
    [Serializable]
    internal sealed class RenderFnWrapper : FSharpFunc<global::Fun.Blazor.IComponentHook, global::System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment node;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RenderFnWrapper(Fun.Blazor.NodeRenderFragment node)
      {
        this.node = node;
      }

      /// <summary>
      /// Returns a completed task, since all the work here is synchronous.
      /// </summary>
      public override System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.IComponentHook hook)
      {
        // Gets IServiceScopeFactory from the hook's provider and creates a new scope, so scoped
        // services resolved under the node are separate from those of the surrounding scope.
        FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope> scope = FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope>.NewValueSome(global::Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetService<global::Microsoft.Extensions.DependencyInjection.IServiceScopeFactory>(hook.ServiceProvider).CreateScope());
        // Subscribes the disposer to the hook's OnDispose, so the scope is disposed when the hook
        // is; without this the scope and its scoped services would stay alive after the component
        // goes away.
        global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>((IObservable<Unit>)hook.OnDispose, new ScopeDisposer(scope));

        System.IServiceProvider serviceProvider;
        // With a scope present its provider is used; otherwise the hook's own provider is
        // cascaded.
        if (scope.Tag == 1) {
          serviceProvider = scope.Item.ServiceProvider;
        }
        else {
          serviceProvider = hook.ServiceProvider;
        }

        // Builds the Name, IsFixed and Value attributes for the chosen provider.
        Fun.Blazor.AttrRenderFragment serviceAttrs = new global::Fun.Blazor.AttrRenderFragment(new ServiceProviderAttrBuilder(serviceProvider).Invoke);
        // The node is rendered inside the cascading provider, so lookups under the cascading name
        // resolve to the scoped provider.
        return Task.FromResult<Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new CascadingServiceProviderBuilder(node, serviceAttrs).Invoke));
      }
    }

    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed partial class DialogBodyFragment
    {
      /// <summary>
      /// Reference cell shared with DIComponentBuilder and ScopedHookProvider, so the hook stored
      /// in it is visible to all three.
      /// </summary>
      public FSharpRef<FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      /// <summary>
      /// Node fragment holding the dialog's body content.
      /// </summary>
      public Fun.Blazor.NodeRenderFragment dialogContent;

      public DialogBodyFragment(FSharpRef<FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook, Fun.Blazor.NodeRenderFragment dialogContent)
      {
        {
          this.scopedHook = scopedHook;
          this.dialogContent = dialogContent;
        }
      }
    }
  }
}
