using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client {
  // The bodies of Navmenu's closures that the first commit lost (written from the closures beside
  // them in Navmenu.cs: the logo, the external logo, the admin's permission link, the dashboard
  // links, the docs button and the switch between the light and the WebAssembly client).
  public static partial class Navmenu {

    internal sealed partial class ObserveFirstRender {
      /// <summary>After the first render: asks the server for the external logo, and marks it defined when it answers.</summary>
      public override Unit Invoke(Unit unitVar) {
        var http = this.http;
        var isDefined = this.isDefined;
        _ = Task.Run(async () => {
          var result = await http.Get<Unit>("/api/v1/System/ExternalLogo", FSharpOption<bool>.Some(true), null);
          if (result.IsOk) MarkDefined(isDefined, "");
        });
        return null;
      }
    }

    internal sealed partial class BoolToFragmentMapper {
      /// <summary>The external logo once the server has one, else nothing.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isDefined) {
        return AValModule.constant(isDefined ? externalLogo : new NodeRenderFragment(PassThroughRender.Invoke));
      }
    }

    internal sealed partial class LocaleFragmentMapper {
      /// <summary>The permission manager's link, for an administrator only.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isAdmin) {
        if (!isAdmin) return AValModule.constant(new NodeRenderFragment(EmptyRender.Invoke));
        return AValModule.constant(NavLink(PermissionLinkRenderer.Invoke, i18n.tran("Permission.Title", Array.Empty<object>())));
      }
    }

    /// <summary>A MudNavLink with the given attributes and text.</summary>
    static NodeRenderFragment NavLink(AttrRenderFragment attrs, string text) {
      var content = new NodeRenderFragment(new ContentWriter(text).Invoke);
      return (comp, builder, index) => {
        builder.OpenComponent<MudNavLink>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new NavFragmentRunner(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      };
    }

    static bool IsAdministrator(IShareStore store) {
      try { return LanriNor.Client.Components.Stores.IsAdministrator(store); }
      catch (InvalidOperationException) { return false; }
    }

    internal sealed partial class StoreJsI18nContext {
      /// <summary>
      /// The menu: the logo linking home, the external logo, the permission manager (admins), the
      /// dashboard categories and the WT dashboards; below, the docs button and the switch to the
      /// other client (the light one from WebAssembly, the WebAssembly one from the light one).
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudNavMenu>(index);
        builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(tb => {
          tb.OpenComponent<MudLink>(0);
          int n = LogoLinkRenderer.Invoke(comp, tb, 1);
          tb.AddAttribute(n, "ChildContent", new RenderFragment(new RootFragmentRunner(new NodeRenderFragment(LogoImageRenderer.Invoke), comp).Invoke));
          tb.CloseComponent();
          n = DIComponentRenderer.Invoke(comp, tb, n + 1);
          n = DividerRenderer.Invoke(comp, tb, n);
          n = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new LocaleFragmentMapper(i18n),
                AValModule.constant(IsAdministrator(store)))).Invoke(comp, tb, n);
          n = NavLink(DashboardCategoryRenderer.Invoke, i18n.tran("Dashboard.Categories", Array.Empty<object>())).Invoke(comp, tb, n);
          n = NavLink(WtDashboardsRenderer.Invoke, i18n.tran("Widgets.WTDashboard.Title", Array.Empty<object>())).Invoke(comp, tb, n);
          n = DividerRenderer.Invoke(comp, tb, n);
          tb.OpenElement(n, "div");
          tb.AddAttribute(n + 1, "style", "display: flex; justify-content: center; align-items: center; ");
          int m = n + 2;
          m = DocsButtonRenderer.Invoke(comp, tb, m);
          m = VerticalDividerRenderer.Invoke(comp, tb, m);
          bool isLight = JsInterop.IsLightApp(JsRuntime);
          tb.OpenComponent<MudTooltip>(m);
          int t = (isLight
              ? new TooltipTextRenderer(i18n.tran("Header.WasmClient", Array.Empty<object>())).Invoke(comp, tb, m + 1)
              : new TooltipRenderer(i18n.tran("Header.LightClient", Array.Empty<object>())).Invoke(comp, tb, m + 1));
          var button = isLight ? new NodeRenderFragment(ClientButtonRenderer.Invoke) : new NodeRenderFragment(LightToggleRenderer.Invoke);
          tb.AddAttribute(t, "ChildContent", new RenderFragment(new ToolbarFragmentRunner(comp, button).Invoke));
          tb.CloseComponent();
          tb.CloseElement();
        }));
        builder.CloseComponent();
        return index + 2;
      }
    }
  }
}
