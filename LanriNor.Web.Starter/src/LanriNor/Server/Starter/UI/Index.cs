/*
 * Renders the Index component on the server for one HTTP request and wraps its markup in the
 * HtmlFragments document shell. IndexRoute returns the result as the whole page.
 */
using Fun.Blazor;

using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;

using System;
using System.Collections.Generic;


namespace LanriNor.Server.Starter.UI;

[Serializable]
public partial class Index : FunBlazorComponent
{
  internal int RenderCount;

  public static NodeRenderFragment page(HttpContext ctx)
  {
    // Blocks on the render task. The null option passes no parameter dictionary, so the component
    // renders with no parameters.
    string idResult = ctx.
      RenderFragment(typeof(LanriNor.Server.Starter.UI.Index),
      FSharpOption<global::Microsoft.AspNetCore.Mvc.Rendering.RenderMode>.
      Some(global::Microsoft.AspNetCore.Mvc.Rendering.RenderMode.Server),
      (FSharpOption<IDictionary<string, object>>)null).Result;
    NodeRenderFragment nodeRenderFragment =
      new NodeRenderFragment(new StarterShell.HtmlFragments.MarkupFragment(idResult).Invoke);


    return new NodeRenderFragment(new StarterShell.HtmlFragments.HtmlDocumentFragment(nodeRenderFragment).Invoke);
  }
}
