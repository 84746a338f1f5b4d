using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Server.Starter.UI
{
  /// <summary>
  /// The values of the App module: the page is the scoped-services cascade (DIComponentFragmentAlt)
  /// around the content; the content is the MudBlazor providers (DIComponentFragment) and the
  /// container with header, settings, footer and logs.
  /// </summary>
  public static partial class App
  {
    internal static readonly NodeRenderFragment RootFragment = new NodeRenderFragment(DIComponentFragmentAlt.Invoke);
    internal static readonly NodeRenderFragment ContentFragment = new NodeRenderFragment(ContentSections.Invoke);
    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> ShellBuilder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();
    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> LayoutBuilder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

    internal static class ContentSections
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = DIComponentFragment.Invoke(comp, builder, index);
        return MudContainerFragment.Invoke(comp, builder, next);
      }
    }

    internal static class ProvidersFragment
    {
      /// <summary>Theme, dialog, snackbar and popover providers, which the settings' dialogs and notices need.</summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudThemeProvider>(index);
        builder.AddAttribute(index + 1, "Theme", (object)LanriNor.Client.Share.Theme.lanriNorTheme);
        builder.CloseComponent();
        builder.OpenComponent<MudDialogProvider>(index + 2);
        builder.CloseComponent();
        builder.OpenComponent<MudSnackbarProvider>(index + 3);
        builder.CloseComponent();
        // MudBlazor 7 draws menus, tooltips and selects through its popover provider.
        builder.OpenComponent<MudPopoverProvider>(index + 4);
        builder.CloseComponent();
        return index + 5;
      }
    }

    internal sealed partial class EmptyHookRenderFactory
    {
      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        return Task.FromResult(new NodeRenderFragment(ProvidersFragment.Invoke));
      }
    }
  }
}
