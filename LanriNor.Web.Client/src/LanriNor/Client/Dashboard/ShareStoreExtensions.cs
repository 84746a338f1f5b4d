using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Dashboard
{
  /// <summary>
  /// The share store's widget refresh values the paged dashboard reads (defined nowhere in the
  /// first commit; written from PagedWidgets and the free layout's KeyLookup): the per-widget
  /// refresh counters (Stores.WidgetRefreshKeysValue) and a widget's key among them, its item id.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class ShareStoreExtensions
  {
    public static IAdaptiveValue<int> UseElementRefreshKeyByPage(this IShareStore store, int itemId) =>
      AValModule.constant(itemId);

    public static IAdaptiveValue<FSharpMap<int, int>> UseWidgetDataUpdatedCounter(this IShareStore store) =>
      Stores.WidgetRefreshKeysValue(store);
  }
}
