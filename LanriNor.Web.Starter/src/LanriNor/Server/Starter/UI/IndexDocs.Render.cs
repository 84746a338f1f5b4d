using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static StarterShell.PageFragments;
using Route = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpOption<Fun.Blazor.NodeRenderFragment>>;

namespace LanriNor.Server.Starter.UI;

// The docs page's render, lost from the first commit (written from the page fragments it is made
// of): the scoped services around the theme, dialog and snackbar providers and the docs routes.
public partial class IndexDocs
{
  /// <summary>The docs main page under "/docs" and under the client's docs route the docs' links use.</summary>
  public override NodeRenderFragment Render()
  {
    var docs = ListModule.OfArray(new Route[] { MainPageRoute.Instance });
    var routes = ListModule.OfArray(new Route[]
    {
      new PrefixRoute("/docs", docs),
      new PrefixRoute("/" + SYS.DocsRouteSegment, docs),
    });
    var shell = html.fragment(new NodeRenderFragment[]
    {
      ThemeProviderFragment.Invoke,
      DialogProviderFragment.Invoke,
      SnackbarProviderFragment.Invoke,
      html.route(routes, null),
    });
    return new NodeRenderFragment(new DIComponentFragment(shell).Invoke);
  }
}
