/*
 * Exposes the shared snackbar and snackbar-position builders held in FragmentBuilders, returning
 * the same field on each access.
 */
using DslCE;
using Microsoft.FSharp.Core;

#nullable enable
namespace MudBlazor.Components.Snackbar.InternalComponents
{
  [AutoOpen]
  public static class DslCEInstances
  {
    public static SnackbarBuilder SnackbarBuilderInstance => AutocompleteRendering.FragmentBuilders.hlh;

    public static SnackbarPositionBuilder SnackbarPositionBuilderInstance => AutocompleteRendering.FragmentBuilders.hli;
  }
}
