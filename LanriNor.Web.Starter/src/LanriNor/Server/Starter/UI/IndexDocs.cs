/*
 * Follows the same steps as Index, but for the IndexDocs component. It prerenders the component in
 * Server mode, wraps the markup in a fragment, and encloses that in the PageFragments document
 * shell rather than the HtmlFragments one.
 */
using Fun.Blazor;

using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;

using System;
using System.Collections.Generic;


namespace LanriNor.Server.Starter.UI;

[Serializable]
public partial class IndexDocs : FunBlazorComponent
{
  internal int RenderCount;

  public static NodeRenderFragment page(HttpContext ctx)
  {
    string idResult = ctx.
      RenderFragment(typeof(LanriNor.Server.Starter.UI.IndexDocs),
      FSharpOption<global::Microsoft.AspNetCore.Mvc.Rendering.RenderMode>.
      Some(global::Microsoft.AspNetCore.Mvc.Rendering.RenderMode.Server),
      (FSharpOption<IDictionary<string, object>>)null).Result;
    NodeRenderFragment nodeRenderFragment =
      new NodeRenderFragment(new StarterShell.PageFragments.MarkupFragment(idResult).Invoke);


    // The component's markup fragment is nested inside the document fragment, so the rendered
    // component ends up within the page shell.
    return new NodeRenderFragment(new StarterShell.PageFragments.HtmlDocumentFragment(nodeRenderFragment).Invoke);
  }
}
