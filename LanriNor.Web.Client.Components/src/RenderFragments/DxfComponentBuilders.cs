/*
 * Builds Blazor render-tree pieces for showing a DXF file: an inline viewer box with a button in
 * its top-right corner, a MudBlazor icon button that opens a full-screen dialog showing the file,
 * and a full-size container div whose element reference is shared with work run after rendering.
 * The render pieces take the current component, a RenderTreeBuilder and a starting sequence
 * number, write their frames, and return the next free number, so a caller chains them by passing
 * each returned number to the next piece. A button click flows through OpenDxfDialogHandler to
 * DialogFragmentFactory and then DialogContentFragment, which lays out the dialog's title and
 * body. ContainerRefSetter and AfterRenderTask hold the same FSharpRef cell: the setter fills it
 * during rendering and the after-render function reads what was stored.
 */
using System;
using Fun.Blazor;
namespace RenderFragments
{
  internal static partial class DxfComponentBuilders
  {
    /// <summary>
    /// Attribute fragment that puts a render key on whatever component or element was opened on the
    /// builder just before it runs; DxfDisplayerComponent calls it straight after OpenComponent.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class KeyFragment
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;
      public KeyFragment(string k) => this.Key = k;
      /// <summary>
      /// SetKey adds no frame and uses no sequence number, so the index comes back unchanged. For
      /// example, called with 1 it returns 1, and the next attribute is written at 1.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object)Key);
        return index;
      }
    }
    [System.Serializable]
    internal sealed partial class AfterRenderTask : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>
    {
      /// <summary>
      /// Holds the file name, the JS runtime and the element-reference cell for the function that
      /// DxfRenderFunc registers on the component hook. A new instance is created on each
      /// DxfRenderFunc invocation, so it never holds values from an earlier call.
      /// </summary>
      public string dxfFile;
      public Microsoft.JSInterop.IJSRuntime js;
      /// <summary>
      /// This is the same cell object that DxfContainerFragment passes to ContainerRefSetter. Its
      /// contents are null, which F# uses for None, until the div's reference has been captured.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> containerRef;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AfterRenderTask(string dxfFile, Microsoft.JSInterop.IJSRuntime js, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> containerRef)
      {
        this.dxfFile = dxfFile;
        this.js = js;
        this.containerRef = containerRef;
      }
    }
    /// <summary>
    /// Callback that Blazor invokes with the captured reference of the container div. It writes
    /// that reference into the shared cell so that code running after the render can reach the
    /// element.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContainerRefSetter
    {
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> containerRef;
      public ContainerRefSetter(global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> containerRef) => this.containerRef = containerRef;
      /// <summary>
      /// Each call replaces the cell contents with Some of the new reference. If the element is
      /// rendered again and captured again, the cell holds the latest reference, not the first one.
      /// </summary>
      internal void Invoke(Microsoft.AspNetCore.Components.ElementReference x)
      {
        var x_23 = (Microsoft.AspNetCore.Components.ElementReference)x;
        this.containerRef.contents = global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>.Some(x_23);
      }
    }
    /// <summary>
    /// Renders the div that serves as the DXF container. It fills its parent and records its
    /// element reference into the cell it was given.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DxfContainerFragment
    {
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> containerRef;
      public DxfContainerFragment(global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> containerRef) => this.containerRef = containerRef;
      /// <summary>
      /// Writes the div at index, the style attribute at index+1 and the reference capture at
      /// index+2, then returns index+3. With index 0 the numbers are 0, 1 and 2, and the return
      /// value is 3.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        var x_3 = index + 1;
        // The StringBuilder is borrowed from a shared pool. ToString runs inside the try, so the
        // string already exists before the finally block hands the builder back, and the builder
        // is returned even if AddAttribute throws.
        System.Text.StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // The string produced is "width: 100%; height: 100%; ", so the div takes the full size
          // of whatever element contains it.
          builder.AddAttribute(x_3, "style", ((object)stringBuilder.Append("width").Append(": ").Append("100%").Append("; ").Append("height").Append(": ").Append("100%").Append("; ")).ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }

        var x_6 = x_3 + 1;
        // Blazor assigns element references during rendering, before after-render callbacks run.
        // Because of that, the cell holds Some by the time work registered for after render reads
        // it.
        builder.AddElementReferenceCapture(x_6, new System.Action<Microsoft.AspNetCore.Components.ElementReference>(new ContainerRefSetter(this.containerRef).Invoke));
        var x_7 = x_6 + 1;
        // Closing an element uses no sequence number, so the return value is the number after the
        // capture.
        builder.CloseElement();
        return x_7;
      }
    }
    /// <summary>
    /// RenderFn for the DIComponent opened by DxfDisplayerComponent. It receives the hook and JS
    /// runtime tuple, which is the same type the DIComponent is opened with, and returns the
    /// container fragment.
    /// </summary>
    [System.Serializable]
    internal sealed class DxfRenderFunc : global::Microsoft.FSharp.Core.FSharpFunc<Tuple<IComponentHook, Microsoft.JSInterop.IJSRuntime>, global::System.Threading.Tasks.Task<NodeRenderFragment>>
    {
      public string dxfFile;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DxfRenderFunc(string dxfFile) => this.dxfFile = dxfFile;
      /// <summary>
      /// Splits the tuple into the hook and the JS runtime. It then creates a fresh empty cell,
      /// registers an AfterRenderTask that shares that cell, and returns a container fragment bound
      /// to the same cell.
      /// </summary>
      public override global::System.Threading.Tasks.Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, Microsoft.JSInterop.IJSRuntime> x)
      {
        var x_1 = x.Item1;
        var x_2 = x.Item2;
        // Passing null creates the cell holding None. A separate cell per invocation means two
        // viewers never write into each other's element reference.
        var containerRef = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>>(null);
        // The task is registered before the fragment renders, but it holds the cell itself rather
        // than a copy of its contents. When the task runs after rendering, it therefore sees the
        // reference stored by ContainerRefSetter.
        x_1.AddFirstAfterRenderTask((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>)new AfterRenderTask(dxfFile, x_2, containerRef));
        // The fragment is ready without awaiting anything, so the Task is created already
        // completed.
        return global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new DxfContainerFragment(containerRef).Invoke));
      }
    }
    /// <summary>
    /// Places a DIComponent whose RenderFn is a DxfRenderFunc for the stored file, and gives that
    /// DIComponent a freshly generated key.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DxfDisplayerComponent
    {
      public string dxfFile;
      public DxfDisplayerComponent(string dxfFile) => this.dxfFile = dxfFile;
      /// <summary>
      /// The component is opened at index. KeyFragment is called with index+1 and returns it
      /// unchanged, RenderFn goes at index+1, IsStatic at index+2, and the method returns index+3.
      /// With index 0 it writes 0, 1 and 2 and returns 3.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, Microsoft.JSInterop.IJSRuntime>>>(index);
        var x_1 = index + 1;
        // A new GUID is generated each time this runs, so the key differs on every render. Blazor
        // then cannot match the old DIComponent to the new one, so it disposes the old instance
        // and creates a new one instead of updating it.
        var x_2 = new AttrRenderFragment(new KeyFragment("DIComponent-" + global::System.Guid.NewGuid().ToString()).Invoke);
        var x_3 = x_2.Invoke(comp, builder, x_1);
        // DxfRenderFunc captures only the file name; the hook and the JS runtime reach it as its
        // tuple argument.
        builder.AddAttribute(x_3, "RenderFn", (object)new DxfRenderFunc(dxfFile));
        var x_4 = x_3 + 1;
        // Passed as false here, while DxfButtonComponent passes true for its own DIComponent.
        builder.AddAttribute(x_4, "IsStatic", (object)false);
        var sequence = x_4 + 1;
        builder.CloseComponent();
        return sequence;
      }
    }
    /// <summary>
    /// Innermost piece of the attribute chain built in DxfButtonFragment. It supplies the
    /// MudIconButton Icon and Variant parameters.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class IconVariantAttributes
    {
      public string IconName;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Variant Variant;
      public IconVariantAttributes(string a, MudBlazor.Variant x)
      {
        this.IconName = a;
        this.Variant = x;
      }
      /// <summary>
      /// Writes Icon at index and Variant at index+1, then returns index+2. The outer Color and
      /// Size pieces continue numbering from that returned value.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Icon", (object)this.IconName);
        var x_1 = index + 1;
        builder.AddAttribute(x_1, "Variant", (object)this.Variant);
        return x_1 + 1;
      }
    }
    /// <summary>
    /// Runs the wrapped attribute fragment first, then adds Color at the number it returned.
    /// Because of this, Color is written after every attribute of the inner chain.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ColorAttribute
    {
      public MudBlazor.Color Color;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      public ColorAttribute(MudBlazor.Color a, AttrRenderFragment render)
      {
        this.Color = a;
        this.render = render;
      }
      /// <summary>
      /// Example: wrapping IconVariantAttributes and called with 1, the inner piece writes at 1 and
      /// 2 and returns 3. Color is then written at 3, and the method returns 4.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var sequence = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(sequence, "Color", (object)this.Color);
        return sequence + 1;
      }
    }
    /// <summary>
    /// Same wrapping pattern as ColorAttribute, adding Size after the inner chain. In
    /// DxfButtonFragment it is the outermost piece, so Size is the last of the chained attributes.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SizeAttribute
    {
      public MudBlazor.Size Size;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      public SizeAttribute(MudBlazor.Size a, AttrRenderFragment render)
      {
        this.Size = a;
        this.render = render;
      }
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var sequence = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(sequence, "Size", (object)this.Size);
        return sequence + 1;
      }
    }
    /// <summary>
    /// Adapts the MouseEventArgs click delegate to the dialog's close function. The mouse arguments
    /// are discarded, and null is passed because F# represents unit as null.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CloseClickHandler
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close;
      public CloseClickHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close) => this.close = close;
      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) => this.close.Invoke((global::Microsoft.FSharp.Core.Unit)null);
    }
    /// <summary>
    /// Renders a MudIconButton pinned to the top-right corner that calls close when clicked. It is
    /// used as the whole TitleContent when the dialog has no title.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CloseButtonFragment
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close;
      public CloseButtonFragment(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close) => this.close = close;
      /// <summary>
      /// Opens the button at index, then writes style at index+1, Icon at index+2 and OnClick at
      /// index+3, and returns index+4.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudIconButton>(index);
        var x_1 = index + 1;
        System.Text.StringBuilder stringBuilder1 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // The style puts the button at top 0px and right 0px with absolute positioning, so it
          // sits against the corner of its nearest positioned ancestor. Its background comes from
          // the MudBlazor palette variable, so it covers whatever lies underneath.
          builder.AddAttribute(x_1, "style", stringBuilder1.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append
                        ("background-color")
                      .Append(": ")
                      .Append("var(--mud-palette-background)")
                      .Append("; ")
                      .ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder1);
        }

        var x_3 = x_1 + 1;
        // The Icon parameter is given as SVG markup text rather than a component.
        builder.AddAttribute(x_3, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        var x_4 = x_3 + 1;
        // EventCallback.Factory.Create uses comp as the receiver. Blazor therefore lets that
        // component handle the event, which normally re-renders it after close runs.
        builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(x_4, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new CloseClickHandler(this.close).Invoke)));
        var x_5 = x_4 + 1;
        builder.CloseComponent();
        return x_5;
      }
    }
    /// <summary>
    /// Turns a NodeRenderFragment into a Blazor RenderFragment so that it can be passed as a
    /// component parameter.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class FragmentRunner
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
      public FragmentRunner(NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }
      /// <summary>
      /// A None component becomes null through DefaultArg. Numbering starts at 0 because the
      /// fragment is rendered inside its own region when the receiving component adds it, so its
      /// sequence numbers do not clash with the caller's.
      /// </summary>
      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
    }
    /// <summary>
    /// Sets the TitleContent parameter of the component currently open on the builder, using the
    /// given node fragment. This uses exactly one sequence number.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TitleContentFragment
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      public TitleContentFragment(NodeRenderFragment fragment) => this.fragment = fragment;
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var builder1 = builder;
        var index1 = index;
        var name = "TitleContent";
        var component = global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // The current component is passed along as Some, so event callbacks inside the title, such
        // as the close button's OnClick, use the dialog's host component as their receiver.
        var fragment = new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentRunner(this.fragment, component).Invoke);
        builder1.AddAttribute(index1, name, (object)fragment);
        return index + 1;
      }
    }
    /// <summary>
    /// Passes the call straight to the attribute fragment it wraps. The returned index is whatever
    /// the wrapped fragment returned.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WrapperFragment
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;
      public WrapperFragment(AttrRenderFragment render2) => this.render2 = render2;
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }
    /// <summary>
    /// Renders a value as a text node; the component argument is not used.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ContentFragment
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;
      public ContentFragment(object x) => this.Content = x;
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent _arg7, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // AddContent with an object writes the value's string form as text, so markup characters
        // in a title are shown literally rather than parsed. It uses one sequence number.
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }
    /// <summary>
    /// Click handler for the close button in the titled dialog header. Like CloseClickHandler, it
    /// ignores the mouse arguments and calls close with the unit value.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogCloseHandler
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close;
      public DialogCloseHandler(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close) => this.close = close;
      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) => this.close.Invoke((global::Microsoft.FSharp.Core.Unit)null);
    }
    /// <summary>
    /// Builds the header for a titled dialog: a div with class dialog-title holding the title,
    /// followed by a corner close button.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogTitleFragment
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment title;
      public DialogTitleFragment(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> close, NodeRenderFragment title)
      {
        this.close = close;
        this.title = title;
      }
      /// <summary>
      /// The header is wrapped in a region, so all the numbers inside it restart from 0. To the
      /// caller the whole header costs one number, which is why sequence+1 is returned.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
        var p = this.title;
        var comp1 = comp;
        var renderTreeBuilder = builder;
        // The class attribute goes at 1 inside the region, and the title fragment starts at 2.
        builder.AddAttribute(1, "class", "dialog-title");
        // When the title is a ContentFragment, it writes its text at 2 and returns 3. In that case
        // the button is opened at 3, style goes at 4, Icon at 5 and OnClick at 6.
        int sequence1 = p.Invoke(comp1, renderTreeBuilder, 2);
        // The div is closed before the button is opened, so the button is a sibling of the title
        // div inside the region rather than a child of it.
        builder.CloseElement();
        int x_9 = sequence1;
        builder.OpenComponent<MudBlazor.MudIconButton>(x_9);
        var x_10 = x_9 + 1;
        System.Text.StringBuilder stringBuilder1 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Same corner placement and background as the button in CloseButtonFragment.
          builder.AddAttribute(x_10, "style", stringBuilder1.Append("position").Append(": ").Append("absolute").Append("; ").Append("top").Append(": ").Append(0).Append("px; ").Append("right").Append(": ").Append(0).Append("px; ").Append
                        ("background-color")
                      .Append(": ")
                      .Append("var(--mud-palette-background)")
                      .Append("; ")
                      .ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder1);
        }

        var x_11 = x_10 + 1;
        builder.AddAttribute(x_11, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        var x_12 = x_11 + 1;
        builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(x_12, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new DialogCloseHandler(this.close).Invoke)));
        builder.CloseComponent();
        // The region must be closed after the component and before returning, so that later frames
        // written by the caller fall outside it.
        builder.CloseRegion();
        return sequence + 1;
      }
    }
    /// <summary>
    /// Turns the titled header fragment into a RenderFragment for DialogTitleWrapper. Like
    /// FragmentRunner, it falls back to a null component and starts numbering at 0.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogBodyRunner
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
      public DialogBodyRunner(NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
    }
    /// <summary>
    /// Sets TitleContent for the titled branch of DialogContentFragment, wrapping its fragment
    /// through DialogBodyRunner. It uses one sequence number.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogTitleWrapper
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      public DialogTitleWrapper(NodeRenderFragment fragment) => this.fragment = fragment;
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var builder1 = builder;
        var index1 = index;
        var name = "TitleContent";
        var component = global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        var fragment = new global::Microsoft.AspNetCore.Components.RenderFragment(new DialogBodyRunner(this.fragment, component).Invoke);
        builder1.AddAttribute(index1, name, (object)fragment);
        return index + 1;
      }
    }
    /// <summary>
    /// Passes the call straight to the wrapped attribute fragment and returns its index. In the
    /// titled branch, this is the attribute fragment that DialogContentFragment actually invokes.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogBodyWrapper
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;
      public DialogBodyWrapper(AttrRenderFragment render2) => this.render2 = render2;
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }
    /// <summary>
    /// Turns the adaptive DXF viewer fragment into the RenderFragment passed as the dialog's
    /// DialogContent parameter.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogContentRunner
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
      public DialogContentRunner(NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) => this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
    }
    /// <summary>
    /// Renders the MudDialog shown by OpenDxfDialogHandler. Its header depends on whether a title
    /// was supplied, and its body shows the DXF file.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogContentFragment
    {
      public string dxfFile;
      public string dialogTitle;
      public LanriNor.Client.Share.Dialogs.FunDialogProps ctx;
      public DialogContentFragment(string dxfFile, string dialogTitle, LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
      {
        this.dxfFile = dxfFile;
        this.dialogTitle = dialogTitle;
        this.ctx = ctx;
      }
      /// <summary>
      /// The dialog is opened at index, TitleContent goes at index+1 and DialogContent at index+2,
      /// and the method returns index+3. With index 0 the numbers are 0, 1 and 2, and the return
      /// value is 3.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudDialog>(index);
        var x_1 = index + 1;
        // Both header variants call this same close function from the dialog properties, so either
        // button closes the dialog that ShowFunDialog opened.
        var close = this.ctx.Close;
        AttrRenderFragment attrRenderFragment1;
        // A null or empty title chooses the button-only header. For example, when DxfButtonFactory
        // receives no title it passes "", so this branch is taken.
        if (string.IsNullOrEmpty(this.dialogTitle))
        {
          // Without a title, TitleContent holds nothing but the corner close button.
          var fragment = new NodeRenderFragment(new CloseButtonFragment(close).Invoke);
          var fragmentWrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentFragment(fragment).Invoke));
          var attrRenderFragment2 = fragmentWrapper.Item;
          attrRenderFragment1 = new AttrRenderFragment(new WrapperFragment(attrRenderFragment2).Invoke);
        }
        else
        {
          // With a title, the text is rendered through ContentFragment, so it is shown as plain
          // text inside the dialog-title div.
          var x2 = (object)this.dialogTitle;
          var title = new NodeRenderFragment(new ContentFragment(x2).Invoke);
          var fragment = new NodeRenderFragment(new DialogTitleFragment(close, title).Invoke);
          var fragmentWrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new DialogTitleWrapper(fragment).Invoke));
          var attrRenderFragment2 = fragmentWrapper.Item;
          attrRenderFragment1 = new AttrRenderFragment(new DialogBodyWrapper(attrRenderFragment2).Invoke);
        }

        var attrRenderFragment3 = attrRenderFragment1;
        // The viewer fragment is wrapped as a constant adaptive value. It is built once per call
        // to this method and is only used for DialogContent below.
        var fragment1 = new Fun.Blazor.DslAdaptive.AdaptiviewBuilder((global::Microsoft.FSharp.Core.FSharpOption<object>)null, global::Microsoft.FSharp.Core.FSharpOption<bool>.Some(true), (global::Microsoft.FSharp.Core.FSharpOption<bool>)null).Run(FSharp.
            Data.
            Adaptive.
            AValModule.
            constant<NodeRenderFragment>(LanriNor.Client.Components.DxfDisplayer.Create(this.dxfFile)));
        // The chosen title attribute is written first, and DialogContent takes the number it
        // returns.
        var x_2 = attrRenderFragment3.Invoke(comp, builder, x_1);
        var x_3 = builder;
        var num1 = x_2;
        var name = "DialogContent";
        var component1 = global::Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // The body RenderFragment receives this dialog's host component as Some, which
        // DialogContentRunner unwraps.
        var fragment2 = new global::Microsoft.AspNetCore.Components.RenderFragment(new DialogContentRunner(fragment1, component1).Invoke);
        x_3.AddAttribute(num1, name, (object)fragment2);
        var x_5 = x_2 + 1;
        builder.CloseComponent();
        return x_5;
      }
    }
    /// <summary>
    /// Function given to ShowFunDialog. When called with the dialog's properties, it returns the
    /// dialog content fragment for the stored file and title.
    /// </summary>
    [System.Serializable]
    internal sealed class DialogFragmentFactory : global::Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public string dxfFile;
      public string dialogTitle;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DialogFragmentFactory(string dxfFile, string dialogTitle)
      {
        this.dxfFile = dxfFile;
        this.dialogTitle = dialogTitle;
      }
      /// <summary>
      /// Each call builds a new DialogContentFragment bound to the properties it received, so the
      /// close function always belongs to the dialog being rendered.
      /// </summary>
      public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx) => new NodeRenderFragment(new DialogContentFragment(dxfFile, dialogTitle, ctx).Invoke);
    }
    /// <summary>
    /// Click handler of the DXF button. It opens the dialog with the file and title that were
    /// captured when the button was rendered.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class OpenDxfDialogHandler
    {
      public string dxfFile;
      public MudBlazor.IDialogService dialog;
      public string dialogTitle;
      public OpenDxfDialogHandler(string dxfFile, MudBlazor.IDialogService dialog, string dialogTitle)
      {
        this.dxfFile = dxfFile;
        this.dialog = dialog;
        this.dialogTitle = dialogTitle;
      }
      /// <summary>
      /// Every click opens a new full-screen dialog that the Escape key can close. Each click also
      /// creates a new DialogFragmentFactory.
      /// </summary>
      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0) => LanriNor.Client.Share.Dialogs.ShowFunDialog(this.dialog, new MudBlazor.DialogOptions()
      {
        FullScreen = new bool?(true), CloseOnEscapeKey = new bool?(true)
      }, (global::Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>)new DialogFragmentFactory(this.dxfFile, this.dialogTitle));
    }
    /// <summary>
    /// Renders the MudIconButton that opens the DXF dialog. All of its options except the variant
    /// have already been given their defaults by DxfButtonFactory.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DxfButtonFragment
    {
      public string dxfFile;
      public global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant;
      public MudBlazor.IDialogService dialog;
      public string dialogTitle;
      public MudBlazor.Color Color;
      public MudBlazor.Size Size;
      public string Icon;
      public DxfButtonFragment(
        string dxfFile,
        global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant,
        MudBlazor.IDialogService dialog,
        string dialogTitle,
        MudBlazor.Color a,
        MudBlazor.Size b,
        string c)
      {
        this.dxfFile = dxfFile;
        this.variant = variant;
        this.dialog = dialog;
        this.dialogTitle = dialogTitle;
        this.Color = a;
        this.Size = b;
        this.Icon = c;
      }
      /// <summary>
      /// The button is opened at index. The attribute chain writes Icon at index+1, Variant at
      /// index+2, Color at index+3 and Size at index+4, OnClick goes at index+5, and the method
      /// returns index+6.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudIconButton>(index);
        var x_1 = index + 1;
        // A variant of None, which is null, becomes Outlined. Only the variant gets its default
        // here rather than in DxfButtonFactory.
        var variant = global::Microsoft.FSharp.Core.Operators.DefaultArg<MudBlazor.Variant>(this.variant, MudBlazor.Variant.Outlined);
        var x2 = new AttrRenderFragment(new IconVariantAttributes(this.Icon, variant).Invoke);
        var x3 = new AttrRenderFragment(new ColorAttribute(this.Color, x2).Invoke);
        // The pieces are built from the inside out, but they write in the order Icon, Variant,
        // Color, Size. This is because each outer piece runs the one it wraps before adding its
        // own attribute.
        var x4 = new AttrRenderFragment(new SizeAttribute(this.Size, x3).Invoke);
        var num1 = x4.Invoke(comp, builder, x_1);
        // The click handler captures the dialog service that the DIComponent supplied, together
        // with the file and title.
        builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(num1, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new OpenDxfDialogHandler(this.dxfFile, this.dialog, this.dialogTitle).Invoke)));
        var sequence = num1 + 1;
        builder.CloseComponent();
        return sequence;
      }
    }
    /// <summary>
    /// RenderFn for the DIComponent that DxfButtonComponent opens. It receives the dialog service
    /// and fills in defaults for the options that were left empty.
    /// </summary>
    [System.Serializable]
    internal sealed class DxfButtonFactory : global::Microsoft.FSharp.Core.FSharpFunc<MudBlazor.IDialogService, global::System.Threading.Tasks.Task<NodeRenderFragment>>
    {
      public string dxfFile;
      public global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant;
      public global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Color> color;
      public global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Size> size;
      public global::Microsoft.FSharp.Core.FSharpOption<string> title;
      public global::Microsoft.FSharp.Core.FSharpOption<string> icon;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DxfButtonFactory(
        string dxfFile,
        global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant,
        global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Color> color,
        global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Size> size,
        global::Microsoft.FSharp.Core.FSharpOption<string> title,
        global::Microsoft.FSharp.Core.FSharpOption<string> icon)
      {
        this.dxfFile = dxfFile;
        this.variant = variant;
        this.color = color;
        this.size = size;
        this.title = title;
        this.icon = icon;
      }
      public override global::System.Threading.Tasks.Task<NodeRenderFragment> Invoke(MudBlazor.IDialogService dialog)
      {
        // Defaults: an empty title, Info color and Medium size. An empty title later selects the
        // header that has no title text.
        var dialogTitle = global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(this.title, "");
        var a = global::Microsoft.FSharp.Core.Operators.DefaultArg<MudBlazor.Color>(this.color, MudBlazor.Color.Info);
        var b = global::Microsoft.FSharp.Core.Operators.DefaultArg<MudBlazor.Size>(this.size, MudBlazor.Size.Medium);
        // Default icon markup, used when no icon was given.
        var c = global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(this.icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7.52 21.48C4.25 19.94 1.91 16.76 1.55 13H.05C.56 19.16 5.71 24 12 24l.66-.03-3.81-3.81-1.33 1.32zm.89-6.52c-.19 0-.37-.03-.52" +
          "-.08-.16-.06-.29-.13-.4-.24-.11-.1-.2-.22-.26-.37-.06-.14-.09-.3-.09-.47h-1.3c0 .36.07.68.21.95.14.27.33.5.56.69.24.18.51.32.82.41.3.1.62.15.96.15.37 0 .72-.05 1.03-.15.32-.1.6-" +
          ".25.83-.44s.42-.43.55-.72c.13-.29.2-.61.2-.97 0-.19-.02-.38-.07-.56-.05-.18-.12-.35-.23-.51-.1-.16-.24-.3-.4-.43-.17-.13-.37-.23-.61-.31.2-.09.37-.2.52-.33.15-.13.27-.27.37-.42.1" +
          "-.15.17-.3.22-.46.05-.16.07-.32.07-.48 0-.36-.06-.68-.18-.96-.12-.28-.29-.51-.51-.69-.2-.19-.47-.33-.77-.43C9.1 8.05 8.76 8 8.39 8c-.36 0-.69.05-1 .16-.3.11-.57.26-.79.45-.21.19-.38." +
          "41-.51.67-.12.26-.18.54-.18.85h1.3c0-.17.03-.32.09-.45s.14-.25.25-.34c.11-.09.23-.17.38-.22.15-.05.3-.08.48-.08.4 0 .7.1.89.31.19.2.29.49.29.86 0 .18-.03.34-.08.49-.05.15-.14.27-.25.37-.11.1" +
          "-.25.18-.41.24-.16.06-.36.09-.58.09H7.5v1.03h.77c.22 0 .42.02.6.07s.33.13.45.23c.12.11.22.24.29.4.07.16.1.35.1.57 0 .41-.12.72-.35.93-.23.23-.55.33-.95.33zm8.55-5.92c-.32-.33-.7-.59-1.14-.77-.4" +
          "3-.18-.92-.27-1.46-.27H12v8h2.3c.55 0 1.06-.09 1.51-.27.45-.18.84-.43 1.16-.76.32-.33.57-.73.74-1.19.17-.47.26-.99.26-1.57v-.4c0-.58-.09-1.1-.26-1.57-.18-.47-.43-.87-.75-1.2zm-.39 3.16" +
          "c0 .42-.05.79-.14 1.13-.1.33-.24.62-.43.85-.19.23-.43.41-.71.53-.29.12-.62.18-.99.18h-.91V9.12h.97c.72 0 1.27.23 1.64.69.38.46.57 1.12.57 1.99v.4zM12 0l-.66.03 3.81 3.81 1.33-1.33c3.27 1.55 5.61" +
          " 4.72 5.96 8.48h1.5C23.44 4.84 18.29 0 12 0z\"/>");
        // The variant is passed on still optional, because DxfButtonFragment applies its own
        // default for it.
        var x2 = new DxfButtonFragment(this.dxfFile, this.variant, dialog, dialogTitle, a, b, c);
        return global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(x2.Invoke));
      }
    }
    /// <summary>
    /// Places a DIComponent keyed by the file name, whose RenderFn produces the DXF dialog button.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DxfButtonComponent
    {
      public string dxfFile;
      public global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant;
      public global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Color> color;
      public global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Size> size;
      public global::Microsoft.FSharp.Core.FSharpOption<string> title;
      public global::Microsoft.FSharp.Core.FSharpOption<string> icon;
      public DxfButtonComponent(
        string dxfFile,
        global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant> variant,
        global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Color> color,
        global::Microsoft.FSharp.Core.FSharpOption<MudBlazor.Size> size,
        global::Microsoft.FSharp.Core.FSharpOption<string> title,
        global::Microsoft.FSharp.Core.FSharpOption<string> icon)
      {
        this.dxfFile = dxfFile;
        this.variant = variant;
        this.color = color;
        this.size = size;
        this.title = title;
        this.icon = icon;
      }
      /// <summary>
      /// The component is opened at index. SetKey uses no number, RenderFn goes at index+1 and
      /// IsStatic at index+2, and the method returns index+3.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<MudBlazor.IDialogService>>(index);
        var x_1 = index + 1;
        // Keying by the file name lets Blazor keep the same DIComponent across renders for the
        // same file. Blazor rejects sibling components that share a key, so two of these buttons
        // side by side must show different files.
        builder.SetKey((object)this.dxfFile);
        var x_2 = x_1;
        builder.AddAttribute(x_2, "RenderFn", (object)new DxfButtonFactory(this.dxfFile, this.variant, this.color, this.size, this.title, this.icon));
        var x_3 = x_2 + 1;
        builder.AddAttribute(x_3, "IsStatic", (object)true);
        var sequence = x_3 + 1;
        builder.CloseComponent();
        return sequence;
      }
    }
    /// <summary>
    /// Renders the inline viewer: a box 200px tall holding the DXF display, with a dialog button
    /// overlaid in its top-right corner.
    /// </summary>
    [System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DxfViewerFragment
    {
      public string dxfFile;
      public DxfViewerFragment(string dxfFile) => this.dxfFile = dxfFile;
      /// <summary>
      /// The outer div is opened at index and its style written at index+1. The display fragment
      /// starts at index+2, and the overlay div and button continue from the numbers it returns.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        var x_1 = index + 1;
        System.Text.StringBuilder stringBuilder1 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Relative positioning makes the absolutely positioned overlay below place itself
          // against this box rather than against the page.
          builder.AddAttribute(x_1, "style", stringBuilder1.Append("width").Append(": ").Append("100%").Append("; ").Append("height").Append(": ").Append(200).Append("px; ").Append("position").Append(": ").Append
                        ("relative")
                      .Append("; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder1);
        }

        var x_2 = x_1 + 1;
        var fragment = LanriNor.Client.Components.DxfDisplayer.Create(this.dxfFile);
        // x_3 depends on how many numbers the display fragment used, so the numbers that follow it
        // are not fixed offsets from index.
        var x_3 = fragment.Invoke(comp, builder, x_2);
        builder.OpenElement(x_3, ((IElementBuilder)DslElements_generated.div).Name);
        var x_5 = x_3 + 1;
        System.Text.StringBuilder stringBuilder2 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // The overlay sits 4px from the top and right edges, and its z-index of 1 stacks it
          // above the display.
          builder.AddAttribute(x_5, "style", stringBuilder2.Append("position").Append(": ").Append("absolute").Append("; ").Append("right").Append(": ").Append(4).Append("px; ").Append("top").Append(": ").Append(4).Append
                        ("px; ")
                      .Append("z-index")
                      .Append(": ")
                      .Append(1)
                      .Append("; ")
                      .ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder2);
        }

        var x_6 = x_5 + 1;
        // The button asks for the Filled variant and Default color, leaves size and title empty,
        // and supplies its own icon markup.
        var num1 = LanriNor.Client.Components.DxfDisplayer.Btn(this.dxfFile, Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant>.Some(MudBlazor.Variant.Filled), Microsoft.FSharp.Core.FSharpOption<MudBlazor.Color>.Some(MudBlazor.Color.Default), null, null, Microsoft.FSharp.
            Core.
            FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 14H5v5h5v-2H7v-3zm-2-4h2V7h3V5H5v5zm12 7h-3v2h5v-5h-2v3zM14 5v2h3v3h2V5h-5z\"/>")).Invoke(comp, builder, x_6);
        // The first close ends the overlay div and the second ends the outer box. Closing uses no
        // sequence numbers, so the value returned by the button is returned unchanged.
        builder.CloseElement();
        var sequence = num1;
        builder.CloseElement();
        return sequence;
      }
    }
  }
}
