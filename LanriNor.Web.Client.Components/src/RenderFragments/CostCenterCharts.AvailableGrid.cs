/*
 * Builds Blazor render fragments for cost-center availability: a chart over a loading state of
 * per-cost-center counts, and small fragment objects that write MudDataGrid attributes and column
 * components into a RenderTreeBuilder. Every fragment Invoke takes a sequence index, writes its
 * frames starting there, and returns the next free index, so fragments can be chained with
 * consecutive numbers. The decorator classes first call a wrapped AttrRenderFragment and then
 * append one attribute at the index it returned, so the nesting order sets the attribute order.
 * The chart factory combines a loading indicator and the chart into one fragment list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Part;
using LanriNor.Share.Logistics;

namespace RenderFragments {
  internal static partial class CostCenterCharts {

    internal sealed partial class ChartFragmentFactory : FSharpFunc<LoadingState<FSharpMap<CostCenter, int>>, IAdaptiveValue<NodeRenderFragment>> {
      /// <summary>
      /// Turns one loading state into a fixed fragment: the loading indicator followed by the
      /// chart, whose data is the state's map sorted into (cost center, count) tuples.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpMap<CostCenter, int>> costCenterAvailables) {
        PairToTupleMapper toTuple = PairToTupleMapper.Instance;

        FSharpOption<FSharpMap<CostCenter, int>> loadedMap;
        // Reloading still carries the previous map, so the chart keeps showing the old data while
        // a reload runs instead of going blank.
        if (costCenterAvailables is LoadingState<FSharpMap<CostCenter, int>>.Reloading reloading) {
          loadedMap = FSharpOption<FSharpMap<CostCenter, int>>.Some(reloading.Item);
        } else if (costCenterAvailables is LoadingState<FSharpMap<CostCenter, int>>.Loaded loaded) {
          loadedMap = FSharpOption<FSharpMap<CostCenter, int>>.Some(loaded.Item);
        } else {
          // A null FSharpOption is F#'s None, so every state other than Reloading and Loaded ends
          // up charting the empty map below.
          loadedMap = null;
        }

        FSharpMap<CostCenter, int> emptyMap = MapModule.Empty<CostCenter, int>();
        // Falls back to an empty map so the sort and the chart always get a map and need no null
        // checks.
        FSharpMap<CostCenter, int> costCenterMap = loadedMap != null ? loadedMap.Value : emptyMap;

        // Pairs are ordered by the string key from CaptionSortKeySelector and then turned into
        // tuples, the item type the chart options are declared for.
        IEnumerable<Tuple<CostCenter, int>> sortedAvailables = SeqModule.Map<KeyValuePair<CostCenter, int>, Tuple<CostCenter, int>>(
          toTuple,
          SeqModule.SortBy<KeyValuePair<CostCenter, int>, string>(CaptionSortKeySelector.Instance, costCenterMap));

        // The renderer gets the full state, not just the map, so it can react to states that carry
        // no data.
        NodeRenderFragment loadingFragment = new NodeRenderFragment(new LoadingStateRenderer(costCenterAvailables).Invoke);

        ApexCharts.ApexChartOptions<Tuple<CostCenter, int>> chartOptions = new ApexCharts.ApexChartOptions<Tuple<CostCenter, int>>();
        // Hiding the toolbar removes ApexCharts' built-in menu.
        chartOptions.Chart = new ApexCharts.Chart {
          Toolbar = new ApexCharts.Toolbar { Show = false }
        };
        chartOptions.Theme = new ApexCharts.Theme {
          Mode = ApexCharts.Mode.Dark,
          Palette = ApexCharts.PaletteType.Palette8
        };
        // With HideOverlappingLabels off, every cost-center label is drawn even when labels crowd
        // together, and Trim shortens long ones rather than dropping them.
        chartOptions.Xaxis = new ApexCharts.XAxis {
          Labels = new ApexCharts.XAxisLabels {
            HideOverlappingLabels = false,
            Trim = true
          }
        };
        // The query string changes with SYS.cacheByAppVersion, so browsers fetch the script again
        // when that value changes instead of reusing a cached copy.
        chartOptions.Blazor = new ApexCharts.ApexChartsBlazorOptions {
          JavascriptPath = "/_content/" + "LanriNor.Web" + ".Client.Share/apexcharts.min.js?" + SYS.cacheByAppVersion
        };

        AttrRenderFragment chartOption = new AttrRenderFragment(new ChartOptionsAttribute(chartOptions).Invoke);
        PostRenderFragment chartRefCapture = new PostRenderFragment(new ChartRefCapture(chartRef).Invoke);
        NodeRenderFragment chartData = new NodeRenderFragment(new ChartData(i18n, sortedAvailables).Invoke);

        // The list order is the render order: the loading fragment comes first, then the chart
        // component built from the options, the ref capture and the data.
        IEnumerable<NodeRenderFragment> fragments = FSharpList<NodeRenderFragment>.Cons(
          loadingFragment,
          FSharpList<NodeRenderFragment>.Cons(
            new NodeRenderFragment(new ChartComponentRenderer(chartOption, chartRefCapture, chartData).Invoke),
            FSharpList<NodeRenderFragment>.Empty));

        // The adaptive value is constant and never updates itself, so each new loading state needs
        // a new call to Invoke to get a new fragment.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentListRenderer(fragments).Invoke));
      }
    }

    internal sealed class DataGridRefSetter : FSharpFunc<Unit, FSharpOption<MudDataGrid<PartCostCenterAvailableInfoModule.PartCostCenterAvailable>>> {
      public ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailableInfoModule.PartCostCenterAvailable>>> gridRef;

      internal DataGridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<PartCostCenterAvailableInfoModule.PartCostCenterAvailable>>> gridRef) {
        this.gridRef = gridRef;
      }

      /// <summary>
      /// Returns whatever grid reference gridRef holds at call time, which is None until something
      /// stores a grid in it.
      /// </summary>
      public override FSharpOption<MudDataGrid<PartCostCenterAvailableInfoModule.PartCostCenterAvailable>> Invoke(Unit unitVar0) {
        return gridRef.Value;
      }
    }

    /// <summary>
    /// Stateless, so the single Shared instance can be reused; it turns each map entry into one
    /// grid row of cost center and count.
    /// </summary>
    internal sealed class AvailableMapperHolder : FSharpFunc<KeyValuePair<CostCenter, int>, PartCostCenterAvailableInfoModule.PartCostCenterAvailable> {
      internal static readonly AvailableMapperHolder Shared = new AvailableMapperHolder();

      internal AvailableMapperHolder() {
      }

      public override PartCostCenterAvailableInfoModule.PartCostCenterAvailable Invoke(KeyValuePair<CostCenter, int> pair) {
        return new PartCostCenterAvailableInfoModule.PartCostCenterAvailable(pair.Key, pair.Value);
      }
    }

    internal sealed class CaptionSelector2 : FSharpFunc<KeyValuePair<CostCenter, int>, string> {
      internal static readonly CaptionSelector2 Shared = new CaptionSelector2();

      internal CaptionSelector2() {
      }

      /// <summary>
      /// Gives the cost center's caption as a string, so entries can be ordered or compared by
      /// caption.
      /// </summary>
      public override string Invoke(KeyValuePair<CostCenter, int> pair) {
        return pair.Key.Caption;
      }
    }

    internal sealed class DataGridAttributes {
      public string gridRefreshKey;
      public IEnumerable<PartCostCenterAvailableInfoModule.PartCostCenterAvailable> items;
      public bool isLoading;

      public DataGridAttributes(string gridRefreshKey, IEnumerable<PartCostCenterAvailableInfoModule.PartCostCenterAvailable> items, bool isLoading) {
        this.gridRefreshKey = gridRefreshKey;
        this.items = items;
        this.isLoading = isLoading;
      }

      /// <summary>
      /// Writes the grid's own attributes. For index 5: style at 5, Items at 6, Loading at 7, and
      /// it returns 8.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The key ties the grid's identity to gridRefreshKey. When the key changes, Blazor drops
        // the old grid instance and builds a new one instead of diffing it, which resets the
        // grid's internal state.
        builder.SetKey(gridRefreshKey);
        const string style =
          "flex: 1; height: 100%; width: 100%; position: relative; " +
          "overflow-x: hidden; overflow-y: auto; overflow-x: auto; overflow-y: auto; ";
        builder.AddAttribute(index, "style", style);
        int itemsIndex = index + 1;
        builder.AddAttribute(itemsIndex, "Items", items);
        int loadingIndex = itemsIndex + 1;
        builder.AddAttribute(loadingIndex, "Loading", isLoading);
        // The returned index is the first free sequence number, which the wrapping decorators use
        // for their own attribute.
        return loadingIndex + 1;
      }
    }

    internal sealed class HoverAttribute {
      public AttrRenderFragment render;

      public HoverAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      /// <summary>
      /// Decorator pattern shared by the classes below: render the wrapped attributes first, then
      /// add one more. Wrapping a fragment that returns 8 puts Hover at 8 and returns 9.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Hover", true);
        return next + 1;
      }
    }

    internal sealed class ElevationAttribute {
      public AttrRenderFragment render;

      public ElevationAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // Elevation 0 renders the grid flat, without a shadow.
        builder.AddAttribute(next, "Elevation", 0);
        return next + 1;
      }
    }

    internal sealed class DenseAttribute {
      public AttrRenderFragment render;

      public DenseAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Dense", true);
        return next + 1;
      }
    }

    internal sealed class StripedAttribute {
      public AttrRenderFragment render;

      public StripedAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Striped", true);
        return next + 1;
      }
    }

    internal sealed class BorderedAttribute {
      public AttrRenderFragment render;

      public BorderedAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Bordered", true);
        return next + 1;
      }
    }

    internal sealed class FixedHeaderAttribute {
      public AttrRenderFragment render;

      public FixedHeaderAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "FixedHeader", true);
        return next + 1;
      }
    }

    internal sealed class FilterModeAttribute {
      public AttrRenderFragment render;

      public FilterModeAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // ColumnFilterRow puts filter inputs in a row under the header, one per column.
        builder.AddAttribute(next, "FilterMode", DataGridFilterMode.ColumnFilterRow);
        return next + 1;
      }
    }

    internal sealed class ColumnsReorderingAttribute {
      public AttrRenderFragment render;

      public ColumnsReorderingAttribute(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // Lets the user reorder columns from the grid's column panel.
        builder.AddAttribute(next, "ColumnsPanelReordering", true);
        return next + 1;
      }
    }

    internal sealed class PropertyColumnAttribute {
      public Expression<Func<PartCostCenterAvailableInfoModule.PartCostCenterAvailable, string>> property;

      public PropertyColumnAttribute(Expression<Func<PartCostCenterAvailableInfoModule.PartCostCenterAvailable, string>> property) {
        this.property = property;
      }

      /// <summary>
      /// The expression, not a delegate, is passed so the column can read the value and also use
      /// the member path, for example to sort and filter.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Property", property);
        return index + 1;
      }
    }

    internal sealed class TitleFragment {
      public Fun.Blazor.I18n.I18n i18n;

      public TitleFragment(Fun.Blazor.I18n.I18n i18n) {
        this.i18n = i18n;
      }

      /// <summary>
      /// Emits a whole caption column. For index 10: component opened at 10, Property at 11, Title
      /// at 12, and it returns 13. Attributes must come right after OpenComponent and before any
      /// child content.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<PartCostCenterAvailableInfoModule.PartCostCenterAvailable, string>>(index);
        // The column reads the caption through CostCenter, so each row shows the caption of its
        // cost center.
        Expression<Func<PartCostCenterAvailableInfoModule.PartCostCenterAvailable, string>> captionProperty = x => x.CostCenter.Caption;
        AttrRenderFragment propertyAttr = new AttrRenderFragment(new PropertyColumnAttribute(captionProperty).Invoke);
        // The title is translated on every render, so it follows the current language of i18n.
        string title = i18n.tran("Domain.CostCenter.Caption", Array.Empty<object>());
        // Property starts at index + 1 because index itself is taken by the component frame opened
        // above.
        int next = propertyAttr.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Title", title);
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed class ComponentFragment {
      public Expression<Func<PartCostCenterAvailableInfoModule.PartCostCenterAvailable, int>> property;

      public ComponentFragment(Expression<Func<PartCostCenterAvailableInfoModule.PartCostCenterAvailable, int>> property) {
        this.property = property;
      }

      /// <summary>
      /// Same as PropertyColumnAttribute but for an int member, such as a row's count.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Property", property);
        return index + 1;
      }
    }

    internal sealed partial class AvailableColumnFragment {
      /// <summary>
      /// The translator kept for rendering this column's texts.
      /// </summary>
      public Fun.Blazor.I18n.I18n I18n;

      public AvailableColumnFragment(Fun.Blazor.I18n.I18n i18n) {
        this.I18n = i18n;
      }
    }
  }
}
