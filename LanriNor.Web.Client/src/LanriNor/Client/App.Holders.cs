using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;

namespace LanriNor.Client
{
  // The bodies of App's two holder closures, lost from the first commit (written from the closures
  // beside them in App.cs).
  public static partial class App
  {
    internal sealed partial class DarkModeHolder
    {
      /// <summary>
      /// The themed shell: theme, dialog, snackbar and popover providers, the background, then the routes
      /// (the docs under their prefix, else the main page).
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = new ThemeProviderFragment(isDark).Invoke(comp, builder, index);
        next = DialogProviderRenderer.Invoke(comp, builder, next);
        next = SnackbarProviderRenderer.Invoke(comp, builder, next);
        // MudBlazor 7 shows menus, selects and tooltips through a popover provider in the layout.
        builder.OpenComponent<MudBlazor.MudPopoverProvider>(next);
        builder.CloseComponent();
        next++;
        next = new ThemeBackgroundFragment(isDark).Invoke(comp, builder, next);
        // The docs answer under their segment from the site's root and, as the client's base is
        // /client/, under /docs from the client's base too.
        var docs = FSharpList<FSharpFunc<string, FSharpOption<NodeRenderFragment>>>.Cons(HomeRoute.Instance, FSharpList<FSharpFunc<string, FSharpOption<NodeRenderFragment>>>.Empty);
        var routes = ListModule.OfArray(new FSharpFunc<string, FSharpOption<NodeRenderFragment>>[] {
          new PrefixRouter("/" + global::SYS.DocsRouteSegment, docs),
          new PrefixRouter("/docs", docs),
          CatchAllRoute.Instance });
        return html.route(routes, null).Invoke(comp, builder, next);
      }
    }

    internal sealed partial class ServicesFragmentHolder
    {
      /// <summary>The scoped service provider cascaded (as Fun.Blazor names it) around the shell.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new RootFragment(comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }
  }
}
