/*
 * Exposes the shared element builder held in FragmentBuilders to DSL code.
 */
using DslCE;
using Microsoft.FSharp.Core;

#nullable enable
namespace MudBlazor.Internal
{
  [AutoOpen]
  public static class DslCEInstances
  {
    public static ElementBuilder ElementBuilderInstance => AutocompleteRendering.FragmentBuilders.hlg;
  }
}
