using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Docs
{
  // The docs main view the first commit lacks (written from its caller Main.main): the docs menu
  // in a drawer beside the routed page.
  public static partial class Main
  {
    internal static IAdaptiveValue<NodeRenderFragment> mainView(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
    {
      return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
      {
        builder.OpenComponent<MudLayout>(index);
        builder.AddAttribute(index + 1, "ChildContent", (RenderFragment)(tb =>
        {
          tb.OpenComponent<MudDrawer>(0);
          tb.AddAttribute(1, "Open", true);
          tb.AddAttribute(2, "Elevation", 1);
          tb.AddAttribute(3, "ChildContent", (RenderFragment)(tb2 => Navmenu.navmenu.Invoke(comp, tb2, 0)));
          tb.CloseComponent();
          tb.OpenComponent<MudMainContent>(4);
          tb.AddAttribute(5, "ChildContent", (RenderFragment)(tb2 => routes.Invoke(comp, tb2, 0)));
          tb.CloseComponent();
        }));
        builder.CloseComponent();
        return index + 2;
      }));
    }
  }

  /// <summary>The server's API page (its Swagger UI) inside the docs.</summary>
  public static class SwaggerPage
  {
    public static NodeRenderFragment swaggerPage { get; } = new NodeRenderFragment((comp, builder, index) =>
    {
      builder.OpenElement(index, "iframe");
      builder.AddAttribute(index + 1, "style", "width: 100%; height: calc(100vh - 10px); border: none; ");
      builder.AddAttribute(index + 2, "src", "/swagger/index.html");
      builder.CloseElement();
      return index + 3;
    });
  }
}
