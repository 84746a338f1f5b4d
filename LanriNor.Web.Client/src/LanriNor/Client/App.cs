/*
 * Builds the client's root render tree and its routing from hand-written render fragments: small
 * classes each write MudBlazor providers, DI-backed components or attributes into a Blazor
 * RenderTreeBuilder, and return the next free sequence number so calls can be chained. Routers are
 * F# functions from a url to an optional fragment; a prefix router strips its pattern and tries
 * its child routes in turn. Two DI components are keyed with fresh GUIDs and given render
 * factories: one rebinds the view to the dark-theme flag, the other hands out a service provider
 * as scoped attributes and registers scope disposal on the hook.
 */
using Blazored.LocalStorage;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.Router;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Docs;
using LanriNor.Client.Share;

namespace LanriNor.Client
{
  [AutoOpenAttribute]
  public static partial class App
  {
    public static NodeRenderFragment RootView => global::g.n.Client.App.RootFragment;

    internal static NodeRenderFragment ShellFragment => global::g.n.Client.App.HeadFragment;

    internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, NavigationManager>>> TupleComponentBuilder =>
      global::g.n.Client.App.NavigationLayout;

    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> HookComponentBuilder =>
      global::g.n.Client.App.HookLayout;

    internal sealed class TupleComponentKeyFragment
    {
      public string Key;

      public TupleComponentKeyFragment(string key)
      {
        Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    internal sealed class ThemeProviderFragment
    {
      public bool isDark;

      public ThemeProviderFragment(bool isDark)
      {
        this.isDark = isDark;
      }

      /// <summary>
      /// Writes a MudThemeProvider with the app theme and the given dark flag, using three sequence
      /// numbers, so the caller continues at index + 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudThemeProvider>(index);
        builder.AddAttribute(index + 1, "Theme", LanriNor.Client.Share.Theme.lanriNorTheme);
        builder.AddAttribute(index + 2, "IsDarkMode", isDark);
        builder.CloseComponent();
        return index + 3;
      }
    }

    internal static class DialogProviderRenderer
    {
      /// <summary>
      /// Dialogs close on Escape; the value is boxed as bool? to match the parameter's nullable
      /// type. Two sequence numbers are used.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDialogProvider>(index);
        builder.AddAttribute(index + 1, "CloseOnEscapeKey", new bool?(true));
        builder.CloseComponent();
        return index + 2;
      }
    }

    internal static class SnackbarProviderRenderer
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudSnackbarProvider>(index);
        builder.CloseComponent();
        return index + 1;
      }
    }

    internal sealed class ThemeBackgroundFragment
    {
      public bool isDark;

      public ThemeBackgroundFragment(bool isDark)
      {
        this.isDark = isDark;
      }

      /// <summary>
      /// The region gives the chosen background fragment its own sequence numbering, so it can
      /// start at 0 without clashing with the caller's numbers; only one outer number is used.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        (isDark ? BasicControls.darkBackground : BasicControls.lightBackground).Invoke(comp, builder, 0);
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Maps every other url to the client's main page (the login, then the menu and the pages), so
    /// it acts as the final fallback.
    /// </summary>
    internal sealed class CatchAllRoute : FSharpFunc<string, FSharpOption<NodeRenderFragment>>
    {
      internal CatchAllRoute()
      {
      }

      /// <summary>
      /// The url is ignored, so this route matches anything and must come last in a list tried in
      /// order.
      /// </summary>
      public override FSharpOption<NodeRenderFragment> Invoke(string url)
      {
        return FSharpOption<NodeRenderFragment>.Some(Main.mainPage);
      }

      internal static readonly CatchAllRoute Instance = new CatchAllRoute();
    }

    internal sealed class RouteApplier : FSharpFunc<FSharpFunc<string, FSharpOption<NodeRenderFragment>>, FSharpOption<NodeRenderFragment>>
    {
      public string url;

      internal RouteApplier(string url)
      {
        this.url = url;
      }

      /// <summary>
      /// Applies the captured url to one router, which lets SeqModule.TryPick run the same url
      /// through each route in the list.
      /// </summary>
      public override FSharpOption<NodeRenderFragment> Invoke(FSharpFunc<string, FSharpOption<NodeRenderFragment>> router)
      {
        return router.Invoke(url);
      }
    }

    internal sealed class PrefixRouter : FSharpFunc<string, FSharpOption<NodeRenderFragment>>
    {
      public string pattern;

      public FSharpList<FSharpFunc<string, FSharpOption<NodeRenderFragment>>> routes;

      internal PrefixRouter(string pattern, FSharpList<FSharpFunc<string, FSharpOption<NodeRenderFragment>>> routes)
      {
        this.pattern = pattern;
        this.routes = routes;
      }

      /// <summary>
      /// The prefix test runs on the url-decoded form and ignores case. For pattern "/docs" and url
      /// "/Docs/intro" the rest is "/intro", which is tried against each child route in list order;
      /// the first Some wins. A non-match returns null, which is F# None, so an enclosing router
      /// moves on to its next route.
      /// </summary>
      public override FSharpOption<NodeRenderFragment> Invoke(string url)
      {
        if (WebUtility.UrlDecode(url).StartsWith(pattern, StringComparison.OrdinalIgnoreCase))
        {
          var rest = url.Substring(pattern.Length);
          return SeqModule.TryPick(new RouteApplier(rest), routes);
        }
        return null;
      }
    }

    internal sealed class HomeRoute : FSharpFunc<string, FSharpOption<NodeRenderFragment>>
    {
      internal HomeRoute()
      {
      }

      /// <summary>
      /// Returns the docs main page for any remaining url after a prefix match, including an empty
      /// one.
      /// </summary>
      public override FSharpOption<NodeRenderFragment> Invoke(string url)
      {
        return FSharpOption<NodeRenderFragment>.Some(Docs.Main.mainPage);
      }

      internal static readonly HomeRoute Instance = new HomeRoute();
    }

    internal sealed partial class DarkModeHolder
    {
      public bool isDark;

      public DarkModeHolder(bool isDark)
      {
        this.isDark = isDark;
      }
    }

    internal sealed class ThemeValueFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      internal ThemeValueFactory()
      {
      }

      /// <summary>
      /// The flag is wrapped in a constant adaptive value; binding it to the theme flag below swaps
      /// in a new fragment each time the flag changes.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isDark)
      {
        return AValModule.constant(new NodeRenderFragment(new DarkModeHolder(isDark).Invoke));
      }

      internal static readonly ThemeValueFactory Instance = new ThemeValueFactory();
    }

    internal sealed class HookRenderFactory : FSharpFunc<Tuple<IComponentHook, NavigationManager>, Task<NodeRenderFragment>>
    {
      internal HookRenderFactory()
      {
      }

      /// <summary>
      /// Only the hook from the service tuple is read; UseIsDarkTheme supplies an adaptive flag,
      /// and adapt turns the bound result into one fragment that re-renders on change.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, NavigationManager> services)
      {
        var hook = services.Item1;
        return Task.FromResult(DslAdaptive.adapt.Run(
          AValModule.bind<bool, NodeRenderFragment>(ThemeValueFactory.Instance, Hooks_Config.UseIsDarkTheme(hook))));
      }

      internal static readonly HookRenderFactory Instance = new HookRenderFactory();
    }

    internal static class TupleComponentRenderer
    {
      /// <summary>
      /// A new GUID is made on every call, so the key differs between renders and Blazor's diff
      /// treats the component as new each time rather than reusing it. SetKey takes no sequence
      /// number, so the key fragment returns index + 1 unchanged and the two attributes follow at
      /// next and next + 1.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, NavigationManager>>>(index);
        var key = "DIComponent-" + Guid.NewGuid().ToString();
        var keyAttribute = new AttrRenderFragment(new TupleComponentKeyFragment(key).Invoke);
        var next = keyAttribute.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "RenderFn", HookRenderFactory.Instance);
        builder.AddAttribute(next + 1, "IsStatic", false);
        builder.CloseComponent();
        return next + 2;
      }
    }

    internal sealed class HookComponentKeyFragment
    {
      public string Key;

      public HookComponentKeyFragment(string key)
      {
        Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
    {
      public FSharpValueOption<IServiceScope> scope;

      internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
      {
        this.scope = scope;
      }

      /// <summary>
      /// Disposes only when a scope is present; null is the F# unit value this function must
      /// return.
      /// </summary>
      public override Unit Invoke(Unit unit)
      {
        if (scope.IsValueSome)
        {
          scope.Item.Dispose();
        }
        return null;
      }
    }

    internal sealed class ScopedServicesAttribute
    {
      public IServiceProvider ServiceProvider;

      public ScopedServicesAttribute(IServiceProvider serviceProvider)
      {
        ServiceProvider = serviceProvider;
      }

      /// <summary>
      /// Writes the name, a fixed flag and the provider as three attributes on the component the
      /// caller has opened, using three sequence numbers.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
        builder.AddAttribute(index + 1, "IsFixed", true);
        builder.AddAttribute(index + 2, "Value", ServiceProvider);
        return index + 3;
      }
    }

    internal sealed class RootFragment
    {
      public IComponent comp;

      public RootFragment(IComponent comp)
      {
        this.comp = comp;
      }

      /// <summary>
      /// Starts the shell at sequence 0 because it is the first thing written into this builder.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        ShellFragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed partial class ServicesFragmentHolder
    {
      public AttrRenderFragment attributes;

      public ServicesFragmentHolder(AttrRenderFragment attributes)
      {
        this.attributes = attributes;
      }
    }

    internal sealed class HookFragmentFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      internal HookFragmentFactory()
      {
      }

      /// <summary>
      /// The scope starts as ValueNone, so the registered disposer has nothing to dispose and the
      /// provider falls back to the hook's own. The disposer is attached to the hook's OnDispose
      /// stream so it runs when the component is torn down.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        var scope = FSharpValueOption<IServiceScope>.ValueNone;
        CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new ScopeDisposer(scope));

        var serviceProvider = scope.IsValueSome ? scope.Item.ServiceProvider : hook.ServiceProvider;
        var scopedServices = new AttrRenderFragment(new ScopedServicesAttribute(serviceProvider).Invoke);
        return Task.FromResult(new NodeRenderFragment(new ServicesFragmentHolder(scopedServices).Invoke));
      }

      internal static readonly HookFragmentFactory Instance = new HookFragmentFactory();
    }

    internal static class HookComponentRenderer
    {
      /// <summary>
      /// Mirrors the tuple renderer: a fresh GUID key per call, then RenderFn and IsStatic at the
      /// two numbers after the key, returning next + 2.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        var key = "DIComponent-" + Guid.NewGuid().ToString();
        var keyAttribute = new AttrRenderFragment(new HookComponentKeyFragment(key).Invoke);
        var next = keyAttribute.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "RenderFn", HookFragmentFactory.Instance);
        builder.AddAttribute(next + 1, "IsStatic", false);
        builder.CloseComponent();
        return next + 2;
      }
    }
  }
}
