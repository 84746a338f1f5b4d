/*
 * Wraps child content in a div and, after the first render, hands that div and a reference to the
 * component to JavaScript so script can call back with position or size. Render captures the
 * element reference, and OnAfterRender uses it only on the first render; if nothing was captured,
 * the script setup is skipped and no callbacks arrive. Incoming doubles are truncated to ints and
 * passed to an F# callback parameter. The builder types add OnMoved and OnResized operations that
 * attach that callback as a component attribute.
 */
namespace LanriNor.Client.Share;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;

[AutoOpen, CompilationMapping(SourceConstructFlags.Module)]
public static class MoveOrResize {
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public class MoveBar : FunBlazorComponent {
    /// <summary>
    /// Created once in the constructor and passed to the script setup, so script can call Moved on
    /// this instance.
    /// </summary>
    internal DotNetObjectReference<MoveBar> rootRef;
    internal FSharpOption<ElementReference> eleRef;
    internal IJSRuntime jsRuntime;
    /// <summary>
    /// Defaults to a no-op, so Moved can invoke OnMoved even when no callback parameter was
    /// supplied.
    /// </summary>
    internal FSharpFunc<Tuple<int, int>, Unit> onMovedHandler = FuncConvert.FromAction<Tuple<int, int>>(_ => { });
    internal RenderFragment childContent = _ => { };

    public MoveBar() {
      rootRef = DotNetObjectReference.Create(this);
    }

    [Inject]
    public IJSRuntime JS { get => jsRuntime; set => jsRuntime = value; }
    [Parameter]
    public FSharpFunc<Tuple<int, int>, Unit> OnMoved { get => onMovedHandler; set => onMovedHandler = value; }
    [Parameter]
    public RenderFragment ChildContent { get => childContent; set => childContent = value; }

    /// <summary>
    /// Called from script. The int casts truncate toward zero, so 12.7 and -3.4 become 12 and -3.
    /// </summary>
    [JSInvokable]
    public void Moved(double left, double top)
      => OnMoved.Invoke(new Tuple<int, int>((int)left, (int)top));

    /// <summary>
    /// Uses index for the div and index+1 for the reference capture, then returns index+3 as the
    /// caller's next sequence number.
    /// </summary>
    public override NodeRenderFragment Render() =>
      new NodeRenderFragment((comp, builder, index) => {
        builder.OpenElement(index, "div");
        builder.AddElementReferenceCapture(index + 1, x => eleRef = FSharpOption<ElementReference>.Some(x));
        ChildContent.Invoke(builder);
        builder.CloseElement();
        return index + 3;
      });

    /// <summary>
    /// The div only exists after the first render, so setup happens then and once. The returned
    /// task is discarded and not awaited.
    /// </summary>
    protected override void OnAfterRender(bool firstRender) {
      if (firstRender) {
        if (eleRef == null) return;
        _ = JsInterop.MakeMovedBarByRef(JS, rootRef, eleRef.Value);
      }
    }
  }

  /// <summary>
  /// Same structure as MoveBar, but reports width and height through Resized.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public class ResizeBar : FunBlazorComponent {
    internal DotNetObjectReference<ResizeBar> rootRef;
    internal FSharpOption<ElementReference> eleRef;
    internal IJSRuntime jsRuntime;
    internal FSharpFunc<Tuple<int, int>, Unit> onResizedHandler = FuncConvert.FromAction<Tuple<int, int>>(_ => { });
    internal RenderFragment childContent = _ => { };

    public ResizeBar() {
      rootRef = DotNetObjectReference.Create(this);
    }

    [Inject]
    public IJSRuntime JS { get => jsRuntime; set => jsRuntime = value; }
    [Parameter]
    public FSharpFunc<Tuple<int, int>, Unit> OnResized { get => onResizedHandler; set => onResizedHandler = value; }
    [Parameter]
    public RenderFragment ChildContent { get => childContent; set => childContent = value; }

    /// <summary>
    /// Truncated like Moved: a width of 300.9 becomes 300.
    /// </summary>
    [JSInvokable]
    public void Resized(double width, double height)
      => OnResized.Invoke(new Tuple<int, int>((int)width, (int)height));

    public override NodeRenderFragment Render() =>
      new NodeRenderFragment((comp, builder, index) => {
        builder.OpenElement(index, "div");
        builder.AddElementReferenceCapture(index + 1, x => eleRef = FSharpOption<ElementReference>.Some(x));
        ChildContent.Invoke(builder);
        builder.CloseElement();
        return index + 3;
      });

    protected override void OnAfterRender(bool firstRender) {
      if (firstRender) {
        if (eleRef == null) return;
        _ = JsInterop.MakeResizedBarByRef(JS, rootRef, eleRef.Value);
      }
    }
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public class MoveBarBuilder : ComponentWithChildBuilder<MoveBar> {
    /// <summary>
    /// Runs the preceding attribute fragment first, then adds the callback at the sequence number
    /// it returned. If render returns 5, the attribute goes at 5 and 6 is returned.
    /// </summary>
    [CustomOperation("OnMoved")]
    public AttrRenderFragment OnMoved([InlineIfLambda] AttrRenderFragment render, FSharpFunc<Tuple<int, int>, Unit> fn) =>
      new AttrRenderFragment((comp, builder, index) => {
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "OnMoved", (object)fn);
        return next + 1;
      });
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public class ResizeBarBuilder : ComponentWithChildBuilder<ResizeBar> {
    /// <summary>
    /// Chains like OnMoved, but sets the OnResized attribute.
    /// </summary>
    [CustomOperation("OnResized")]
    public AttrRenderFragment OnResized([InlineIfLambda] AttrRenderFragment render, FSharpFunc<Tuple<int, int>, Unit> fn) =>
      new AttrRenderFragment((comp, builder, index) => {
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "OnResized", (object)fn);
        return next + 1;
      });
  }
}
