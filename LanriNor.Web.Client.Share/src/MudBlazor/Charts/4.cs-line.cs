/*
 * Exposes the chart builder objects used by the DSL computation expressions as properties. Each
 * getter returns the same static field from FragmentBuilders on every access, so all callers share
 * one builder of each kind.
 */
using DslCE;
using Microsoft.FSharp.Core;
using MudBlazor;

#nullable enable
namespace MudBlazor.Charts
{
  /// <summary>
  /// AutoOpen lets F# code reach these properties by opening only the namespace.
  /// </summary>
  [AutoOpen]
  public static class DslCEInstances
  {
    public static ChartSeriesBuilder ChartSeriesBuilderInstance => AutocompleteRendering.FragmentBuilders.hkz;

    public static ChartAxisBuilder ChartAxisBuilderInstance => AutocompleteRendering.FragmentBuilders.hla;

    public static ChartLegendBuilder ChartLegendBuilderInstance => AutocompleteRendering.FragmentBuilders.hlb;

    public static ChartTooltipBuilder ChartTooltipBuilderInstance => AutocompleteRendering.FragmentBuilders.hlc;

    public static ChartLabelBuilder ChartLabelBuilderInstance => AutocompleteRendering.FragmentBuilders.hld;

    public static ChartGridBuilder ChartGridBuilderInstance => AutocompleteRendering.FragmentBuilders.hle;

    public static ChartPointBuilder ChartPointBuilderInstance => AutocompleteRendering.FragmentBuilders.hlf;
  }
}
