/*
 * Supplies shared Blazor UI pieces built as Fun.Blazor render fragments: loading indicators backed
 * by MudBlazor components or by a CSS-animated element, CSS declaration operations for Fun.Css
 * style builders, and a fragment that writes the shared script tags. Each NodeRenderFragment takes
 * the component, the RenderTreeBuilder and a starting sequence number, and returns the next free
 * sequence number. Callers chain fragments by passing each result into the next. loadingOverlay
 * chains OverlayAttributes and pureLoader this way, and sharedJsInterop does the same over
 * ScriptTags. Each style operation wraps the incoming CombineKeyValue, so earlier declarations are
 * written first and its own are appended after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fun.Blazor;
using Fun.Blazor.Internal;
using Fun.Css.Internal;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;

namespace LanriNor.Client.Share
{
  /// <summary>
  /// Every property here builds a new delegate each time it is read, so callers get a fresh
  /// fragment on each access.
  /// </summary>
  public static class Loader
  {
    /// <summary>
    /// One style block that defines several loader animations. In this file only pureLoader emits
    /// it, and that loader's element uses the .pure.loader rules together with their :before and
    /// :After pseudo-elements.
    /// </summary>
    internal static string LoaderMarkup
    {
      get
      {
        // The closing delimiter of this raw string starts at column zero, so no leading whitespace
        // is trimmed from the CSS lines.
        return """
<style>

    .wrap {
      display: flex;
      flex-wrap: wrap;
      gap: 10px;
    }

    .box {
      border-radius: 10px;
      padding: 10px;
    }

    .dot-elastic {
      position: relative;
      color: #132ec2;
      width: 5px;
      height: 5px;
      border-radius: 5px;
      background-color: currentcolor;
      animation: dot-elastic 1s infinite linear;
    }

    .dot-elastic::before, .dot-elastic::after {
      content: '';
      display: inline-block;
      position: absolute;
      top: 0;
    }

    .dot-elastic::before {
      left: -15px;
      width: 5px;
      height: 5px;
      border-radius: 5px;
      background-color: currentcolor;
      animation: dot-elastic-before 1s infinite linear;
    }

    .dot-elastic::after {
      left: 15px;
      width: 5px;
      height: 5px;
      border-radius: 5px;
      background-color: currentcolor;
      animation: dot-elastic-after 1s infinite linear;
    }

    @keyframes dot-elastic-before {
      0% {
        transform: translateX(0) scale(1);
      }
      25% {
        transform: translateX(-15px) scale(1.5);
      }
      50%, 100% {
        transform: translateX(0) scale(1);
      }
    }

    @keyframes dot-elastic {
      0% {
        transform: scale(1);
      }
      25%, 75% {
        transform: scale(1.5);
      }
      50% {
        transform: scale(1);
      }
    }

    @keyframes dot-elastic-after {
      0% {
        transform: translateX(0) scale(1);
      }
      25% {
        transform: translateX(15px) scale(1.5);
      }
      50%, 100% {
        transform: translateX(0) scale(1);
      }
    }
    /* Pulse */
    .dot-pulse {
      position: relative;
      left: -9999px;
      width: 10px;
      height: 10px;
      border-radius: 5px;
      background-color: #9880ff;
      color: #9880ff;
      box-shadow: 9999px 0 0 -5px;
      animation: dot-pulse 1.5s infinite linear;
      animation-delay: .25s;
    }
    .dot-pulse::before, .dot-pulse::after {
      content: '';
      display: inline-block;
      position: absolute;
      top: 0;
      width: 10px;
      height: 10px;
      border-radius: 5px;
      background-color: #9880ff;
      color: #9880ff;
    }
    .dot-pulse::before {
      box-shadow: 9984px 0 0 -5px;
      animation: dot-pulse-before 1.5s infinite linear;
      animation-delay: 0s;
    }
    .dot-pulse::after {
      box-shadow: 10014px 0 0 -5px;
      animation: dot-pulse-after 1.5s infinite linear;
      animation-delay: .5s;
    }

    @keyframes dot-pulse-before {
      0% {
        box-shadow: 9984px 0 0 -5px;
      }
      30% {
        box-shadow: 9984px 0 0 2px;
      }
      60%, 100% {
        box-shadow: 9984px 0 0 -5px;
      }
    }
    @keyframes dot-pulse {
      0% {
        box-shadow: 9999px 0 0 -5px;
      }
      30% {
        box-shadow: 9999px 0 0 2px;
      }
      60%, 100% {
        box-shadow: 9999px 0 0 -5px;
      }
    }
    @keyframes dot-pulse-after {
      0% {
        box-shadow: 10014px 0 0 -5px;
      }
      30% {
        box-shadow: 10014px 0 0 2px;
      }
      60%, 100% {
        box-shadow: 10014px 0 0 -5px;
      }
    }
    
    .pure.loader {
        width: 80px;
        height: 40px;
        border-bottom: 5px solid currentcolor;
        border-radius: 0 0 40px 40px;
        position: relative;
        animation: pure-load 1s ease-in infinite;
    }

    .pure.loader:before {
        position: absolute;
        content: '';
        width: 40px;
        height: 18px;
        border-bottom: 5px solid currentcolor;
        border-radius: 0 0 40px 40px;
        top: 100%;
        left: 50%;
        transform: translateX(-50%);
        animation: pure-load-center 1s ease-in infinite;
    }

    .pure.loader:After {
        position: absolute;
        content: '';
        width: 60px;
        height: 60px;
        border: 5px solid #888;
        border-radius: 50%;
        top: -75%;
        left: 50%;
        transform: translateX(-50%);
        animation: pure-load-top 1s ease-in infinite;
    }
    @keyframes pure-load {
        0% {
            transform: rotate(0deg);
        }
        50% {
            transform: rotate(180deg);
        }
        100% {
            transform: rotate(360deg);
        }
    }
    @keyframes pure-load-center {
        0% {
            height: 10px;
            border-width: 5px;
        }
        50% {
            height: 20px;
            border-width: 0px;
        }
        100% {
            height: 10px;
            border-width: 5px;
        }
    }

    @keyframes pure-load-top {
        0% {
            transform: translateX(-50%) rotate(0deg);
        }
        50% {
            transform: translateX(-50%) rotate(90deg);
        }
        100% {
            transform: translateX(-50%) rotate(360deg);
        }
    }

    .flip {
        width: 35px;
        height: 35px;
        border-radius: 50%;
        position: relative;
        border: 5px solid currentcolor;
        perspective: 500px;
    }


    .flip:after {
        content: "";
        border: 5px solid currentcolor;
        width: 35px;
        height: 35px;
        position: absolute;
        top: 50%;
        left: 50%;
        border-radius: 50%;
        transform: translate(-50%, -50%) rotateY(45deg);
        animation: flip 2s ease-in-out infinite;
    }

    @keyframes flip {
        0% {
            transform: translate(-50%, -50%) rotateY(45deg);
        }
        25% {
            transform: translate(-50%, -50%) rotateY(90deg);
        }
        50% {
            transform: translate(-50%, -50%) rotateY(-45deg)
        }
        75% {
            transform: translate(-50%, -50%) rotateY(360deg);
        }
    }

    /* */
    .mtl.loader {
        position: relative;
        width: 100px;
        height: 100px;
        border: 5px solid currentcolor;
        border-radius: 50%;
    }

    .mtl.loader span:nth-child(1) {
        position: absolute;
        width: 5px;
        height: 20px;
        background: currentcolor;
        top: 50%;
        left: 50%;
        border-radius: 20px;
        transform-origin: 0 0;
        animation: loading-1 2s linear infinite;
    }
    .mtl.loader span:nth-child(2) {
        position: absolute;
        width: 50px;
        height: 50px;
        background: none;
        top: 50%;
        left: 50%;
        border-radius: 50%;
        transform-origin: 0 0;
        border-bottom: 4.5px solid currentcolor;
        animation: loading-2 1s linear infinite;
    }
    /* Animation for 1st span element */
    @keyframes loading-1 {
    0% {
        transform: rotate(0deg) translate(16px, 2px);
    }
    50% {
        transform: rotate(250deg) translate(16px, 2px);
    }
    100% {
        transform: rotate(360deg) translate(16px, 2px);
    }
    }
    /* Animation for 2nd span element */
    @keyframes loading-2 {
    0% {
        transform: rotate(0deg) translate(16px, 16px);
    }
    50% {
        transform: rotate(90deg) translate(16px, 16px);
    }
    100% {
        transform: rotate(360deg) translate(16px, 16px);
    }
    }
  </style>
""";

      }
    }
    /// <summary>
    /// Renders a small indeterminate MudProgressCircular. It uses three sequence numbers, index
    /// through index+2, and returns index+3.
    /// </summary>
    public static NodeRenderFragment circularLoader
    {
      get
      {
        return (comp, builder, index) =>
        {
          builder.OpenComponent<MudProgressCircular>(index);
          // The key comes from Random.Shared.Next() and changes on each render. Blazor's diff
          // therefore cannot match it to the previous instance, and it replaces the component
          // instead of reusing it.
          builder.SetKey("loader" + Random.Shared.Next().ToString());
          // The enum is cast to object so that the object-typed AddAttribute overload is the one
          // chosen.
          builder.AddAttribute(index + 1, "Size", (object)MudBlazor.Size.Small);
          builder.AddAttribute(index + 2, "Indeterminate", true);
          builder.CloseComponent();
          return index + 3;
        };
      }
    }

    /// <summary>
    /// linear loader
    /// </summary>
    public static NodeRenderFragment linearLoader
    {
      // Works like circularLoader but renders a MudProgressLinear in the primary color. It uses
      // the same three-number sequence layout and the same per-render random key.
      get
      {
        return (comp, builder, index) =>
        {
          builder.OpenComponent<MudProgressLinear>(index);
          builder.SetKey("loader" + Random.Shared.Next().ToString());
          builder.AddAttribute(index + 1, "Color", (object)MudBlazor.Color.Primary);
          builder.AddAttribute(index + 2, "Indeterminate", true);
          builder.CloseComponent();
          return index + 3;
        };
      }
    }

    /// <summary>
    /// 纯css实现的loading
    /// </summary>
    public static NodeRenderFragment pureLoader
    {
      get
      {
        return (comp, builder, index) =>
        {
          // The whole style block is emitted as raw markup every time this renders, so several
          // loaders on one page each repeat the same style block. The style block and the loader
          // element use three sequence numbers.
          builder.AddMarkupContent(index, LoaderMarkup);
          // The div gets no children. Its shape and motion come entirely from the .pure.loader
          // rules in LoaderMarkup.
          builder.OpenElement(index + 1, "div");
          builder.AddAttribute(index + 2, "class", "pure loader");
          builder.CloseElement();
          return index + 3;
        };
      }
    }

    /// <summary>
    /// Wraps pureLoader in a visible, absolutely positioned MudOverlay with a dark background.
    /// </summary>
    public static NodeRenderFragment loadingOverlay
    {
      get
      {
        return (comp, builder, index) =>
        {
          builder.OpenComponent<MudOverlay>(index);
          // OverlayAttributes starts writing at index+1 and returns the slot after its three
          // attributes. For example, with index 0 the overlay is at 0, the attributes are at 1 to
          // 3, next is 4, ChildContent goes at 4, and the fragment returns 5.
          int next = OverlayAttributes.Invoke(comp, builder, index + 1);
          // ChildContent is a separate RenderFragment with its own builder, so pureLoader's
          // sequence numbers restart at 0 there and cannot clash with the outer ones. The lambda
          // captures comp from the outer call.
          builder.AddAttribute(next, "ChildContent", new RenderFragment(tb => pureLoader.Invoke(comp, tb, 0)));
          builder.CloseComponent();
          return next + 1;
        };
      }
    }
      /// <summary>
      /// An attribute-only fragment that follows the same contract as the node fragments. It must
      /// be invoked between OpenComponent and CloseComponent, which is where loadingOverlay calls
      /// it.
      /// </summary>
      internal static AttrRenderFragment OverlayAttributes
      {
        get
        {
          return (comp, builder, index) =>
          {
            builder.AddAttribute(index, "Visible", true);
            builder.AddAttribute(index + 1, "Absolute", true);
            builder.AddAttribute(index + 2, "DarkBackground", true);
            return index + 3;
          };
        }
      }
    }
}
 
namespace LanriNor.Client.Share
{
/// <summary>
/// Custom operations for Fun.Css style computation expressions. Each one returns a new
/// CombineKeyValue that first runs the previous combination on the StringBuilder and then appends
/// its own name/value pairs.
/// </summary>
public static class Styles
{
/// <summary>
/// flexCenter
/// </summary>
[CustomOperation("flexCenter")]
public static CombineKeyValue FlexCenter(StyleBuilder _, [InlineIfLambda] CombineKeyValue comb)
{
// The appended text is "height: 100%; width: 100%; display: flex; flex-direction: column;
// align-items: center; justify-content: center; ". A later operation that sets the same property
// wins, because CSS uses the last declaration.
return new CombineKeyValue((StringBuilder sb) => comb.Invoke(sb).Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content").Append(": ").Append("center").Append("; "));
}

[CustomOperation("flexCenterHorizontal")]
public static CombineKeyValue FlexCenterHorizontal(StyleBuilder _, [InlineIfLambda] CombineKeyValue comb)
{
// Centers content on both axes without setting a size or direction. It appends "display: flex;
// align-items: center; justify-content: center; ".
return new CombineKeyValue((StringBuilder sb) => comb.Invoke(sb).Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content").Append(": ").Append("center").Append("; "));
}

[CustomOperation("stack")]
public static CombineKeyValue Stack(StyleBuilder _, [InlineIfLambda] CombineKeyValue comb)
{
// Produces a full-height flex column whose children stretch across its width. Overflow is hidden,
// so content that is too large is clipped rather than scrolled.
return new CombineKeyValue((StringBuilder sb) => comb.Invoke(sb).Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ").Append("stretch").Append("; ").Append("overflow").Append(": ").Append("hidden").Append("; "));
}

/// <summary>
/// Inside a style expression, callers write the CustomOperation name "strench", not the method name
/// Stretch.
/// </summary>
[CustomOperation("strench")]
public static CombineKeyValue Stretch(StyleBuilder _, [InlineIfLambda] CombineKeyValue comb)
{
// flex: 1 makes the element grow into the free space of a flex parent. overflow-y: auto gives it a
// vertical scrollbar when its content is taller, while horizontal overflow stays hidden.
return new CombineKeyValue((StringBuilder sb) => comb.Invoke(sb).Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; "));
}
}
}
namespace LanriNor.Client.Share
{
/// <summary>
/// sharedJsInterop
/// </summary>
public static partial class JsInterop
{
/// <summary>
/// Seven fragments, each writing one script element, in the order they appear in the array. A new
/// array is built on every read.
/// </summary>
internal static IEnumerable<NodeRenderFragment> ScriptTags
{
get
{
return new NodeRenderFragment[]
{
(comp, builder, index) =>
{
builder.OpenElement(index, "script");
// The concatenation yields "/_content/LanriNor.Web.Client.Share/chart.js". The other entries build
// their paths the same way with a different file name.
builder.AddAttribute(index + 1, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/chart.js"));
builder.CloseElement();
// Each plain script tag uses two sequence numbers, one for the element and one for src.
return index + 2;
},
(comp, builder, index) =>
{
builder.OpenElement(index, "script");
builder.AddAttribute(index + 1, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/panzoom.min.js"));
builder.CloseElement();
return index + 2;
},
(comp, builder, index) =>
{
builder.OpenElement(index, "script");
builder.AddAttribute(index + 1, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/image-zoom.js"));
builder.CloseElement();
return index + 2;
},
(comp, builder, index) =>
{
builder.OpenElement(index, "script");
builder.AddAttribute(index + 1, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/es-module-shims.js"));
builder.CloseElement();
return index + 2;
},
(comp, builder, index) =>
{
builder.OpenElement(index, "script");
builder.AddAttribute(index + 1, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/html5-qrcode.min.js"));
builder.CloseElement();
return index + 2;
},
(comp, builder, index) =>
{
builder.OpenElement(index, "script");
builder.AddAttribute(index + 1, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/index.js"));
builder.CloseElement();
return index + 2;
},
(comp, builder, index) =>
{
builder.OpenElement(index, "script");
// This last tag carries three attributes, async, type module and src, so it uses four sequence
// numbers and returns index+4.
builder.AddAttribute(index + 1, "async", (object)true);
builder.AddAttribute(index + 2, "type", (object)"module");
builder.AddAttribute(index + 3, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/ezcad@0.0.2.js"));
builder.CloseElement();
return index + 4;
},
};
}
}
/// <summary>
/// check if the <see cref="T:Microsoft.JSInterop.IJSRuntime"/> is an in process javascript runtime
/// </summary>
/// <param name="js">the javascript runtime to check</param>
public static bool IsInProcessRuntime(IJSRuntime js)
{
// Returns true only when the runtime implements IJSInProcessRuntime. A null argument also fails
// the type test and gives false.
if (js is not IJSInProcessRuntime) {
return false;
}
return true;
}
/// <summary>
/// sharedJsInterop
/// </summary>
public static NodeRenderFragment sharedJsInterop
{
get
{
return (comp, builder, index) =>
{
// Threads the sequence counter through every tag in order. For example, starting at 10, the six
// plain tags use two numbers each and bring next to 22, and the module tag uses four, so 26 is
// returned.
int next = index;
foreach (var tag in ScriptTags)
{
next = tag.Invoke(comp, builder, next);
}
return next;
};
}
}
}
}
