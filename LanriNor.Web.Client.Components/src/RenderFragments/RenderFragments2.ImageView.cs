/*
 * Builds parts of an image-view panel as Blazor render-tree fragments. These parts are a MudBlazor
 * button (colour, variant, small size, an "STL" label and a click handler that turns the image
 * view off), a vertical divider, a spacer, and a DI component that renders an RC-state editor
 * dialog for a tool. Each node or attribute piece exposes Invoke(comp, builder, index), writes its
 * frames starting at sequence number index and returns the next free number, so pieces chain by
 * passing one result to the next. Attribute pieces that hold a render field call it first and then
 * append their own parameter. A file-name handler switches the view flag by extension and bumps a
 * refresh counter, which lives in a FSharp.Data.Adaptive changeable value and is written inside a
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
namespace RenderFragments
{
  internal static partial class RenderFragments2
  {
    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain Blazor RenderFragment for use as a ChildContent
    /// parameter. It binds the component the fragment needs, because a RenderFragment only receives
    /// the builder.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeRenderClosure
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment childContent;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.AspNetCore.Components.IComponent comp;
      public NodeRenderClosure(global::Fun.Blazor.NodeRenderFragment childContent, global::Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // Child content renders as its own fragment, so its sequence numbers start again at 0. The
        // returned next number is unused because nothing follows it in this fragment.
        int next = childContent.Invoke(comp, tb, 0);
      }
    }
    /// <summary>
    /// Renders a MudButton whose parameters come from attributes and whose body comes from
    /// childContent. Example: with index 10 and attributes that write two parameters, the component
    /// opens at 10, the parameters take 11 and 12, ChildContent takes 13 and Invoke returns 14.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class MudButtonRender
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment attributes;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment childContent;
      public MudButtonRender(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childContent)
      {
        this.attributes = attributes;
        this.childContent = childContent;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudButton>(index);
        // Parameters are numbered from index + 1 because index itself is taken by the
        // OpenComponent frame.
        int next = attributes.Invoke(comp, builder, index + 1);
        // ChildContent is added after every other parameter, so it takes the number returned by
        // attributes. A new NodeRenderClosure is built on each render so the child gets the
        // current comp.
        builder.AddAttribute(next, "ChildContent", (global::System.MulticastDelegate) new global::Microsoft.AspNetCore.Components.RenderFragment(new global::RenderFragments.RenderFragments2.NodeRenderClosure(childContent, comp).Invoke));
        // CloseComponent uses no sequence number, so the count resumes at next + 1.
        builder.CloseComponent();
        return next + 1;
      }
    }
    /// <summary>
    /// Attribute piece that sets the button's Color parameter. Unlike the chaining pieces it holds
    /// no earlier render, so it starts a chain: it writes at index and returns index + 1.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ColorAttribute2
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::MudBlazor.Color Color;
      public ColorAttribute2(global::MudBlazor.Color color)
      {
        this.Color = color;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", (object) Color);
        return index + 1;
      }
    }
    /// <summary>
    /// Appends the Variant parameter after whatever the wrapped render writes, so parameter order
    /// follows how these pieces are nested.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class VariantAttribute2
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::MudBlazor.Variant Variant;
      public VariantAttribute2(global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Variant variant)
      {
        this.render = render;
        this.Variant = variant;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The wrapped render runs first and reports where it stopped; Variant then takes that
        // number.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Variant", (object) Variant);
        return next + 1;
      }
    }
    /// <summary>
    /// Click handler that turns the image view off by passing false to the view-flag setter. The
    /// mouse event arguments are not read.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CloseImageHandler
    {
      public global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage;
      public CloseImageHandler(global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage)
      {
        this.setIsViewImage = setIsViewImage;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
      {
        setIsViewImage.Invoke(false);
      }
    }
    /// <summary>
    /// Appends to the chain an OnClick callback that closes the image view.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ViewImageClickAttribute
    {
      public global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      public ViewImageClickAttribute(global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage, global::Fun.Blazor.AttrRenderFragment render)
      {
        this.setIsViewImage = setIsViewImage;
        this.render = render;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        // comp is given as the callback receiver. When comp handles events itself, as
        // ComponentBase does, the click is routed through it and it can re-render after the flag
        // changes.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new global::RenderFragments.RenderFragments2.CloseImageHandler(setIsViewImage).Invoke)));
        return next + 1;
      }
    }
    /// <summary>
    /// Appends a Size parameter fixed at Size.Small; it holds no size value, so every use gives the
    /// same size.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SizeAttribute2
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      public SizeAttribute2(global::Fun.Blazor.AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Size", (object) global::MudBlazor.Size.Small);
        return next + 1;
      }
    }
    /// <summary>
    /// Writes the literal text STL as one content frame, taking one sequence number.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class StlLabel
    {
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, "STL");
        return index + 1;
      }
    }
    /// <summary>
    /// Same role as NodeRenderClosure: binds comp so a node fragment can serve as a plain
    /// RenderFragment, with its sequence numbers restarting at 0.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeRenderWrapper
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment childContent;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.AspNetCore.Components.IComponent comp;
      public NodeRenderWrapper(global::Fun.Blazor.NodeRenderFragment childContent, global::Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        int next = childContent.Invoke(comp, tb, 0);
      }
    }
    /// <summary>
    /// Builds a MudButton like MudButtonRender, but its ChildContent goes through
    /// NodeRenderWrapper. Numbering is the same: component at index, parameters from index + 1,
    /// ChildContent at the number they return, and a result one past that.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class MudButtonWrapper
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment attributes;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment childContent;
      public MudButtonWrapper(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childContent)
      {
        this.attributes = attributes;
        this.childContent = childContent;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudButton>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (global::System.MulticastDelegate) new global::Microsoft.AspNetCore.Components.RenderFragment(new global::RenderFragments.RenderFragments2.NodeRenderWrapper(childContent, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }
    /// <summary>
    /// Holds the sequence of node fragments passed in, keeping the reference without copying the
    /// items.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class RenderSequence
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders;
      public RenderSequence(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders)
      {
        this.renders = renders;
      }
    }
    /// <summary>
    /// Adapts a node fragment to a plain RenderFragment when the component is optional. DefaultArg
    /// passes the contained component when comp is Some and null when it is None, so the fragment
    /// must cope with a null component.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class OptionalComponentRender
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
      public OptionalComponentRender(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // Sequence numbers start at 0 because this runs as a separate child fragment.
        int next = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent) null), tb, 0);
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class ImageViewState
    {
      /// <summary>
      /// Image-view state kept together: the I18n instance, the setter that changes the view flag,
      /// and the flag itself. isViewImage is a copied bool, so it keeps the value it had at
      /// construction.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n i18n;
      public global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage;
      public bool isViewImage;
      public ImageViewState(global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage, bool isViewImage)
      {
        this.i18n = i18n;
        this.setIsViewImage = setIsViewImage;
        this.isViewImage = isViewImage;
      }
    }
    /// <summary>
    /// Renders a MudDivider with Vertical and FlexItem both true. Example: at index 4 the component
    /// opens at 4, Vertical takes 5, FlexItem takes 6 and Invoke returns 7.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class DividerRender
    {
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudDivider>(index);
        int next;
        int verticalIndex = index + 1;
        builder.AddAttribute(verticalIndex, "Vertical", true);
        int flexItemIndex = verticalIndex + 1;
        builder.AddAttribute(flexItemIndex, "FlexItem", true);
        next = flexItemIndex + 1;
        builder.CloseComponent();
        return next;
      }
    }
    /// <summary>
    /// Reacts to a chosen file name: a name ending in .stl (any letter case) turns the image view
    /// off, and any other name turns it on. In both cases the shape refresh counter is then set one
    /// higher.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FileNameHandler : global::Microsoft.FSharp.Core.FSharpFunc<string,global::Microsoft.FSharp.Core.Unit>
    {
      public global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage;
      /// <summary>
      /// Counter value captured at construction. Invoke writes this value plus one and reads no
      /// newer value.
      /// </summary>
      public int shapeRefreshCount;
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> setShapeRefreshCount;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileNameHandler(global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage, int shapeRefreshCount, global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> setShapeRefreshCount)
      {
        this.setIsViewImage = setIsViewImage;
        this.shapeRefreshCount = shapeRefreshCount;
        this.setShapeRefreshCount = setShapeRefreshCount;
      }
      public override global::Microsoft.FSharp.Core.Unit Invoke(string fileName)
      {
        // extension stays null for a null or empty name, a name with no dot, or a name whose last
        // character is the dot; all of those cases turn the image view on.
        string extension = null;
        if (!string.IsNullOrEmpty(fileName))
        {
          int dotIndex = fileName.LastIndexOf('.');
          // Example: "part.STL" has its last dot at 4 with length 8, so extension becomes ".stl".
          // "name." has its dot at the final position 4 with length 5, so it gets no extension.
          if (dotIndex >= 0 && dotIndex < fileName.Length - 1)
            extension = fileName.Substring(dotIndex).ToLower();
        }
        // The static string.Equals accepts a null extension and compares ordinally, so only ".stl"
        // exactly, after ToLower, selects the non-image branch.
        if (string.Equals(extension, ".stl"))
          setIsViewImage.Invoke(false);
        else
          setIsViewImage.Invoke(true);
        // The counter is set after the flag, whatever the extension; the setter's result is the
        // handler's return value.
        return setShapeRefreshCount.Invoke(shapeRefreshCount + 1);
      }
    }
    /// <summary>
    /// Renders a MudSpacer with no parameters, taking one sequence number.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class SpacerRender
    {
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudSpacer>(index);
        builder.CloseComponent();
        return index + 1;
      }
    }
    /// <summary>
    /// Sets the render-tree key of the element or component currently open in the builder.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class KeyAttribute
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;
      public KeyAttribute(string key)
      {
        this.Key = key;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // SetKey attaches to the open frame and uses no sequence number, so index is returned
        // unchanged and the next piece writes at that same number.
        builder.SetKey((object) Key);
        return index;
      }
    }
    /// <summary>
    /// Render function for the DI component. Given the resolved ISystemComponent, it returns an
    /// already completed task holding that component's RC-state editor dialog for tool toolNr.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EditorDialogRenderFn : global::Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Components.ISystemComponent,global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>>
    {
      public global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit> onRCStateChanged;
      public int toolNr;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal EditorDialogRenderFn(global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit> onRCStateChanged, int toolNr)
      {
        this.onRCStateChanged = onRCStateChanged;
        this.toolNr = toolNr;
      }
      public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(LanriNor.Client.Components.ISystemComponent basicComp)
      {
        // Arguments are a Tool target built from toolNr, Size.Small wrapped in Some, two nulls,
        // and onRCStateChanged wrapped in Some so the dialog receives the change callback.
        // Task.FromResult means no asynchronous work is done here.
        return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(basicComp.RCStateEditorDialog(LanriNor.Share.RCStateTarget.NewTool(toolNr), global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.Size>.Some(global::MudBlazor.Size.Small), null, null, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit>>.Some(onRCStateChanged)));
      }
    }
    /// <summary>
    /// Renders a Fun.Blazor DIComponent for ISystemComponent, giving it a fresh key, a RenderFn
    /// that builds the editor dialog, and IsStatic set to false.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DiComponentRender
    {
      public global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit> onRCStateChanged;
      public int toolNr;
      public DiComponentRender(global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit> onRCStateChanged, int toolNr)
      {
        this.onRCStateChanged = onRCStateChanged;
        this.toolNr = toolNr;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<LanriNor.Client.Components.ISystemComponent>>(index);
        int next;
        int attrIndex = index + 1;
        string keyPrefix = "DIComponent-";
        global::Fun.Blazor.AttrRenderFragment keyAttr;
        string key;
        // A new GUID is made on every render and appended to the DIComponent- prefix. The key
        // therefore never matches the previous render's key, and Blazor's diff replaces the
        // component instead of updating it, dropping its earlier state.
        global::System.Guid guid = global::System.Guid.NewGuid();
        key = string.Concat(keyPrefix, guid.ToString());
        keyAttr = new global::Fun.Blazor.AttrRenderFragment(new global::RenderFragments.RenderFragments2.KeyAttribute(key).Invoke);
        // The key piece uses no sequence number, so RenderFn takes attrIndex. Example: at index 5
        // the component opens at 5, RenderFn takes 6, IsStatic takes 7 and Invoke returns 8.
        int renderFnIndex = keyAttr.Invoke(comp, builder, attrIndex);
        // A new EditorDialogRenderFn is built on each render, capturing the current callback and
        // tool number.
        builder.AddAttribute(renderFnIndex, "RenderFn", (object) new global::RenderFragments.RenderFragments2.EditorDialogRenderFn(onRCStateChanged, toolNr));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object) false);
        next = isStaticIndex + 1;
        builder.CloseComponent();
        return next;
      }
    }
    /// <summary>
    /// Holds a sequence of node fragments like RenderSequence, storing the reference without
    /// copying the items.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NodeSequence
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes;
      public NodeSequence(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }
    }
    [global::System.Serializable]
    internal sealed partial class AdaptiveRenderFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<int,global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit>>,global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Captured inputs for a function that turns a (counter value, setter) pair into an adaptive
      /// node fragment: the edit flag, RC-state callback, I18n, view-flag setter, current view flag
      /// and tool number. Its input type is the tuple that ValueWithSetter returns.
      /// </summary>
      public bool isEditable;
      public global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit> onRCStateChanged;
      public global::Fun.Blazor.I18n.I18n i18n;
      public global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage;
      public bool isViewImage;
      public int toolNr;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AdaptiveRenderFactory(bool isEditable, global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit> onRCStateChanged, global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage, bool isViewImage, int toolNr)
      {
        this.isEditable = isEditable;
        this.onRCStateChanged = onRCStateChanged;
        this.i18n = i18n;
        this.setIsViewImage = setIsViewImage;
        this.isViewImage = isViewImage;
        this.toolNr = toolNr;
      }
    }
    /// <summary>
    /// Assigns a fixed value to the shared changeable refresh counter; RefreshCountSetter runs it
    /// as the body of a transaction.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SetRefreshCountAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<int> shapeRefreshCount;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int Value;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SetRefreshCountAction(global::FSharp.Data.Adaptive.ChangeableValue<int> shapeRefreshCount, int value)
      {
        this.shapeRefreshCount = shapeRefreshCount;
        this.Value = value;
      }
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit)
      {
        // Writing a ChangeableValue inside a transaction lets FSharp.Data.Adaptive mark dependent
        // adaptive values out of date when the transaction ends.
        shapeRefreshCount.Value = Value;
        // F# unit is represented by null in .NET, so null is the unit result.
        return (global::Microsoft.FSharp.Core.Unit) null;
      }
    }
    /// <summary>
    /// Setter for the refresh counter in the form of an F# int -&gt; unit function. Each call opens
    /// its own transaction, so two calls make two separate changes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RefreshCountSetter : global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<int> shapeRefreshCount;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RefreshCountSetter(global::FSharp.Data.Adaptive.ChangeableValue<int> shapeRefreshCount)
      {
        this.shapeRefreshCount = shapeRefreshCount;
      }
      public override global::Microsoft.FSharp.Core.Unit Invoke(int x)
      {
        return global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,global::Microsoft.FSharp.Core.Unit>) new global::RenderFragments.RenderFragments2.SetRefreshCountAction(shapeRefreshCount, x));
      }
    }
    /// <summary>
    /// Pairs a counter value with its setter, giving the (value, setter) tuple that
    /// AdaptiveRenderFactory takes as input. The same setter is returned for every value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ValueWithSetter : global::Microsoft.FSharp.Core.FSharpFunc<int,global::System.Tuple<int,global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> setValue;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ValueWithSetter(global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit> setValue)
      {
        this.setValue = setValue;
      }
      public override global::System.Tuple<int,global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit>> Invoke(int x)
      {
        // Example: Invoke(3) yields (3, setValue).
        return new global::System.Tuple<int,global::Microsoft.FSharp.Core.FSharpFunc<int,global::Microsoft.FSharp.Core.Unit>>(x, setValue);
      }
    }
    [global::System.Serializable]
    internal sealed partial class AdaptiveNodeFactory : global::Microsoft.FSharp.Core.FSharpFunc<int,global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Captured state for a function from an int to an adaptive node fragment. It keeps the
      /// changeable refresh counter itself, along with the edit flag, RC-state callback, I18n,
      /// view-flag setter and current view flag.
      /// </summary>
      public bool isEditable;
      public global::Microsoft.FSharp.Core.FSharpFunc<short,global::Microsoft.FSharp.Core.Unit> onRCStateChanged;
      public global::Fun.Blazor.I18n.I18n i18n;
      public global::FSharp.Data.Adaptive.ChangeableValue<int> shapeRefreshCount;
      public global::Microsoft.FSharp.Core.FSharpFunc<bool,global::Microsoft.FSharp.Core.Unit> setIsViewImage;
      public bool isViewImage;
    }
  }
}
