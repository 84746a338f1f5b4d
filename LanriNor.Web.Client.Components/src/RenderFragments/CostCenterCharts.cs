/*
 * Supplies the pieces behind a view of one part's availability per cost center: picking a site,
 * filtering cost centers to it, loading counts into a chart, and emitting the attributes of its
 * controls. SiteCostCentersSelector turns the loaded cost centers and the selected site into an
 * adaptive list of that site's cost centers. CostCenterLoader hands such a list to
 * LoadCostCenterAvailabilities, which moves the shared costCenterAvailables state to a loading
 * state, queries each cost center in turn, stores the resulting map and then asks the chart in
 * chartRef to redraw. The attribute fragments each write into a RenderTreeBuilder and return the
 * next free sequence number for the fragment that follows.
 */
using System;
using System.Threading.Tasks;
using ApexCharts;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  internal static partial class CostCenterCharts
  {
    /// <summary>
    /// Yields None for an empty list, otherwise Some of its first element; any later elements are
    /// ignored.
    /// </summary>
    internal static FSharpOption<global::LanriNor.Share.LogisticsAnalysis.PartAvailable> TryGetFirstPart(FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable> source) => SeqModule.TryHead<global::LanriNor.Share.LogisticsAnalysis.PartAvailable>(source);

    /// <summary>
    /// Turns an optional PartAvailable into its optional Value, so an absent part stays absent
    /// instead of becoming a number.
    /// </summary>
    internal static FSharpOption<int> ExtractAvailableCount(FSharpOption<global::LanriNor.Share.LogisticsAnalysis.PartAvailable> option)
    {
      // F# represents None as null, so this is the None case.
      if (option == null)
        return null;
      global::LanriNor.Share.LogisticsAnalysis.PartAvailable y = option.Value;
      return FSharpOption<int>.Some(y.Value);
    }

    /// <summary>
    /// Loads what of the part is available on each of the given cost centers (one request per
    /// cost center account) into costCenterAvailables: Reloading (or Loading) while it runs, then
    /// Loaded with the count per cost center; a cost center whose request fails is left out. The
    /// chart, once rendered, is told to redraw its series.
    /// </summary>
    internal static async Task<Unit> LoadCostCenterAvailabilities(
      int partId,
      global::LanriNor.Client.Components.LogisticsApi logisticsApi,
      ChangeableValue<LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>> costCenterAvailables,
      FSharpRef<FSharpOption<ApexChart<Tuple<global::LanriNor.Share.Logistics.CostCenter, int>>>> chartRef,
      FSharpList<global::LanriNor.Share.Logistics.CostCenter> costCenters)
    {
      // Runs first and inside a transaction, so bound views see Loading or Reloading before any
      // request is awaited and keep the previous map in the Reloading case.
      TransactionModule.transact<Unit>(new ReloadAvailabilityAction(costCenterAvailables));
      // Count for one response: the Value of its first PartAvailable, or 0 for an empty list, e.g.
      // [] gives 0 and a first entry with Value 5 gives 5.
      FSharpFunc<FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable>, int> countOf = new AvailableCountOrZero(FirstAvailableCount.Instance);
      // The map starts empty on every run, so a cost center whose request fails this time has no
      // entry in the new Loaded map even if an earlier run had one.
      FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int> map = MapModule.Empty<global::LanriNor.Share.Logistics.CostCenter, int>();
      // Requests are awaited one after another, so the total time grows with the number of cost
      // centers.
      foreach (global::LanriNor.Share.Logistics.CostCenter costCenter in costCenters)
      {
        // Each request asks for a single part id, wrapped in a one-element F# list, on the cost
        // center's Nr.
        FSharpResult<FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable>, global::AppHttpClientExtensions.HttpError> result =
          await logisticsApi.GetSitePartAvailable(costCenter.Nr, FSharpList<int>.Cons(partId, FSharpList<int>.Empty));
        // Map.Add replaces an existing key, so a cost center listed twice keeps the count from its
        // last successful request.
        if (result.IsOk)
          map = map.Add(costCenter, countOf.Invoke(result.ResultValue));
      }
      // Swaps in the finished map in one transaction; until then views see only the loading state
      // from the start.
      TransactionModule.transact<Unit>(new SetAvailabilityAction(costCenterAvailables, LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>.NewLoaded(map)));
      // Read after loading rather than passed in earlier, so a chart that was rendered while the
      // requests ran is still found; None means no chart yet and the redraw is skipped.
      FSharpOption<ApexChart<Tuple<global::LanriNor.Share.Logistics.CostCenter, int>>> chart = chartRef.contents;
      if (chart != null)
        await chart.Value.UpdateSeriesAsync(true);
      // F# unit is represented as null.
      return null;
    }

    /// <summary>
    /// Stores the grid component once it is available; the write goes through a transaction so
    /// adaptive dependents of gridRef are re-evaluated.
    /// </summary>
    internal static void SetGridRef(
      ChangeableValue<FSharpOption<MudDataGrid<global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable>>> gridRef,
      FSharpOption<MudDataGrid<global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable>> fn)
    {
      TransactionModule.transact<Unit>(new GridRefSetter(gridRef, fn));
    }

    /// <summary>
    /// Render step that puts a string key on the current element or component.
    /// </summary>
    [Serializable]
    internal sealed class ComponentIdAttr
    {
      public string Key;

      public ComponentIdAttr(string key) => this.Key = key;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // SetKey does not use a sequence number, so the incoming index is returned unchanged.
        builder.SetKey(this.Key);
        return index;
      }
    }

    /// <summary>
    /// Predicate matching a cost center to a site by comparing its SiteNr with the site's SiteId.
    /// </summary>
    [Serializable]
    internal sealed class SiteFilter : FSharpFunc<global::LanriNor.Share.Logistics.CostCenter, bool>
    {
      public global::LanriNor.Share.SiteBrief Site;

      internal SiteFilter(global::LanriNor.Share.SiteBrief site) => this.Site = site;

      public override bool Invoke(global::LanriNor.Share.Logistics.CostCenter x) => x.SiteNr == this.Site.SiteId;
    }

    /// <summary>
    /// Filters a fixed snapshot of the cost-center loading state down to those of the selected
    /// site.
    /// </summary>
    [Serializable]
    internal sealed class SiteCostCenters : FSharpFunc<FSharpOption<global::LanriNor.Share.SiteBrief>, FSharpList<global::LanriNor.Share.Logistics.CostCenter>>
    {
      public LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>> costCenters;

      internal SiteCostCenters(LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>> costCenters) => this.costCenters = costCenters;

      public override FSharpList<global::LanriNor.Share.Logistics.CostCenter> Invoke(FSharpOption<global::LanriNor.Share.SiteBrief> selectedSite)
      {
        // With no site selected the list is empty, whatever has been loaded.
        if (selectedSite == null)
          return FSharpList<global::LanriNor.Share.Logistics.CostCenter>.Empty;
        global::LanriNor.Share.SiteBrief s = selectedSite.Value;
        FSharpList<global::LanriNor.Share.Logistics.CostCenter> cc;
        // Reloading still carries the previous list, so filtering keeps working while new data is
        // fetched; any other state without a list gives an empty result.
        if (this.costCenters is LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>>.Loaded loaded)
          cc = loaded.Item;
        else if (this.costCenters is LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>>.Reloading reloading)
          cc = reloading.Item;
        else
          cc = FSharpList<global::LanriNor.Share.Logistics.CostCenter>.Empty;
        // Produces a new list in the original order, holding only the cost centers of site s.
        return SeqModule.ToList<global::LanriNor.Share.Logistics.CostCenter>(SeqModule.Filter<global::LanriNor.Share.Logistics.CostCenter>(new SiteFilter(s), cc));
      }
    }

    /// <summary>
    /// Built once per cost-center loading state; the returned adaptive value recomputes the
    /// filtered list whenever selectedSite changes, while the captured costCenters stays fixed
    /// until this is invoked again with a new state.
    /// </summary>
    [Serializable]
    internal sealed class SiteCostCentersSelector : FSharpFunc<LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>>, IAdaptiveValue<FSharpList<global::LanriNor.Share.Logistics.CostCenter>>>
    {
      public ChangeableValue<FSharpOption<global::LanriNor.Share.SiteBrief>> selectedSite;

      internal SiteCostCentersSelector(ChangeableValue<FSharpOption<global::LanriNor.Share.SiteBrief>> selectedSite) => this.selectedSite = selectedSite;

      public override IAdaptiveValue<FSharpList<global::LanriNor.Share.Logistics.CostCenter>> Invoke(LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>> costCenters) => AValModule.map<FSharpOption<global::LanriNor.Share.SiteBrief>, FSharpList<global::LanriNor.Share.Logistics.CostCenter>>(new SiteCostCenters(costCenters), this.selectedSite);
    }

    /// <summary>
    /// Transaction body that marks the availability state as being fetched.
    /// </summary>
    [Serializable]
    internal sealed class ReloadAvailabilityAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>> costCenterAvailables;

      internal ReloadAvailabilityAction(ChangeableValue<LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>> costCenterAvailables) => this.costCenterAvailables = costCenterAvailables;

      public override Unit Invoke(Unit unitVar0)
      {
        LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>> current = this.costCenterAvailables.Value;
        // Loaded m and Reloading m both become Reloading m so the old counts remain visible; any
        // other state becomes Loading.
        if (current is LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>.Loaded loaded)
          this.costCenterAvailables.Value = LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>.NewReloading(loaded.Item);
        else if (current is LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>.Reloading reloading)
          this.costCenterAvailables.Value = LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>.NewReloading(reloading.Item);
        else
          this.costCenterAvailables.Value = LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>.Loading;
        return null;
      }
    }

    /// <summary>
    /// Shared, stateless first stage of the count: first list entry's Value as an option.
    /// </summary>
    [Serializable]
    internal sealed class FirstAvailableCount : FSharpFunc<FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable>, FSharpOption<int>>
    {
      internal static readonly FirstAvailableCount Instance = new FirstAvailableCount();

      internal FirstAvailableCount()
      {
      }

      /// <summary>
      /// Composes TryGetFirstPart and ExtractAvailableCount.
      /// </summary>
      public override FSharpOption<int> Invoke(FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable> x) => ExtractAvailableCount(TryGetFirstPart(x));
    }

    /// <summary>
    /// Wraps an option-returning counter and turns None into 0.
    /// </summary>
    [Serializable]
    internal sealed class AvailableCountOrZero : FSharpFunc<FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable>, int>
    {
      public FSharpFunc<FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable>, FSharpOption<int>> func1;

      internal AvailableCountOrZero(FSharpFunc<FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable>, FSharpOption<int>> func1) => this.func1 = func1;

      public override int Invoke(FSharpList<global::LanriNor.Share.LogisticsAnalysis.PartAvailable> x)
      {
        FSharpOption<int> fsharpOption = this.func1.Invoke(x);
        return fsharpOption != null ? fsharpOption.Value : 0;
      }
    }

    /// <summary>
    /// Transaction body that writes a ready-made state x into costCenterAvailables.
    /// </summary>
    [Serializable]
    internal sealed class SetAvailabilityAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>> costCenterAvailables;
      public LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>> x;

      internal SetAvailabilityAction(ChangeableValue<LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>> costCenterAvailables, LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>> x)
      {
        this.costCenterAvailables = costCenterAvailables;
        this.x = x;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.costCenterAvailables.Value = this.x;
        return null;
      }
    }

    /// <summary>
    /// Callback that starts a load for whatever cost-center list it is handed, with the part, API,
    /// chart reference and target state captured here.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterLoader : FSharpFunc<FSharpList<global::LanriNor.Share.Logistics.CostCenter>, Unit>
    {
      public int partId;
      public global::LanriNor.Client.Components.LogisticsApi logisticsApi;
      public FSharpRef<FSharpOption<ApexChart<Tuple<global::LanriNor.Share.Logistics.CostCenter, int>>>> chartRef;
      public ChangeableValue<LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>> costCenterAvailables;

      internal CostCenterLoader(int partId, global::LanriNor.Client.Components.LogisticsApi logisticsApi, FSharpRef<FSharpOption<ApexChart<Tuple<global::LanriNor.Share.Logistics.CostCenter, int>>>> chartRef, ChangeableValue<LoadingState<FSharpMap<global::LanriNor.Share.Logistics.CostCenter, int>>> costCenterAvailables)
      {
        this.partId = partId;
        this.logisticsApi = logisticsApi;
        this.chartRef = chartRef;
        this.costCenterAvailables = costCenterAvailables;
      }

      public override Unit Invoke(FSharpList<global::LanriNor.Share.Logistics.CostCenter> x)
      {
        // The task is not awaited, so Invoke returns as soon as the load reaches its first await;
        // state changes arrive later through the transactions.
        Task<Unit> task = LoadCostCenterAvailabilities(this.partId, this.logisticsApi, this.costCenterAvailables, this.chartRef, x);
        return null;
      }
    }

    [Serializable]
    internal sealed class CostCenterLoadingFragment
    {
      public LoadingState<FSharpList<global::LanriNor.Share.SiteBrief>> userSites;
      public LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>> costCenters;

      public CostCenterLoadingFragment(
        LoadingState<FSharpList<global::LanriNor.Share.SiteBrief>> userSites,
        LoadingState<FSharpList<global::LanriNor.Share.Logistics.CostCenter>> costCenters)
      {
        this.userSites = userSites;
        this.costCenters = costCenters;
      }

      /// <summary>
      /// Shows a linear loader while either sites or cost centers are in Loading or Reloading, and
      /// nothing otherwise.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        // A region restarts sequence numbering inside it, which is why the loader can start at 0
        // without clashing with the caller's numbers.
        builder.OpenRegion(sequence);
        if (this.userSites.IsLoading || this.userSites.IsReloading
            || this.costCenters.IsLoading || this.costCenters.IsReloading)
          global::LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, 0);
        builder.CloseRegion();
        // The whole region uses one sequence slot of the caller, so the next fragment continues at
        // sequence + 1.
        return sequence + 1;
      }
    }

    /// <summary>
    /// Adds a Label attribute; with index 3 it writes at 3 and returns 4.
    /// </summary>
    [Serializable]
    internal sealed class LabelAttributeFragment
    {
      public string x;

      public LabelAttributeFragment(string x) => this.x = x;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Runs the wrapped attribute fragment first, then adds Value at the number it returned.
    /// </summary>
    [Serializable]
    internal sealed class SelectedSiteAttributeFragment
    {
      public FSharpOption<global::LanriNor.Share.SiteBrief> selectedSite;
      public AttrRenderFragment render;

      public SelectedSiteAttributeFragment(FSharpOption<global::LanriNor.Share.SiteBrief> selectedSite, AttrRenderFragment render)
      {
        this.selectedSite = selectedSite;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Chaining through render keeps numbers unique, e.g. render starting at 3 returns 4, Value
        // goes at 4 and 5 is returned.
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Value", (object) this.selectedSite);
        return num + 1;
      }
    }

    /// <summary>
    /// Same chaining as above, appending an Outlined Variant after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class VariantAttributeFragment
    {
      public AttrRenderFragment render;

      public VariantAttributeFragment(AttrRenderFragment render) => this.render = render;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Variant", (object) Variant.Outlined);
        return num + 1;
      }
    }

    /// <summary>
    /// Forwards a chosen site, possibly None, to the setter it was built with.
    /// </summary>
    [Serializable]
    internal sealed class SiteSelectedCallback
    {
      public FSharpFunc<FSharpOption<global::LanriNor.Share.SiteBrief>, Unit> setSelectedSite;

      public SiteSelectedCallback(
        FSharpFunc<FSharpOption<global::LanriNor.Share.SiteBrief>, Unit> setSelectedSite) => this.setSelectedSite = setSelectedSite;

      internal void Invoke(
        FSharpOption<global::LanriNor.Share.SiteBrief> site)
      {
        this.setSelectedSite.Invoke(site);
      }
    }

    [Serializable]
    internal sealed partial class SelectedSiteChangeAttr
    {
      /// <summary>
      /// The site setter and the preceding attribute fragment are kept for the rest of this class,
      /// which continues with further members.
      /// </summary>
      public FSharpFunc<FSharpOption<global::LanriNor.Share.SiteBrief>, Unit> setSelectedSite;
      public AttrRenderFragment render;

      public SelectedSiteChangeAttr(
        FSharpFunc<FSharpOption<global::LanriNor.Share.SiteBrief>, Unit> setSelectedSite,
        AttrRenderFragment render)
      {
        this.setSelectedSite = setSelectedSite;
        this.render = render;
      }
    }
  }
}
