/*
 * Gives components of the ToolDuplo process page access to four values held in the shared store:
 * the filter, the grid context, every loaded row brief and the selected row briefs. Each value is
 * made through CreateCVal on the shared store, under a key built from one common prefix and a
 * fixed suffix. The nested closures hold the write steps. One assigns a list of row briefs, one
 * maps loaded briefs into row briefs and stores them as every row brief, and one replaces the
 * filter with a mapped copy. FinishAndRefreshGrid runs a caller's callback and then asks the
 * stored grid, if there is one, to render again.
 */
using System;
using System.Web;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using MudBlazor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using LanriNor;
using LanriNor.Client;
using LanriNor.Client.Share;
using LanriNor.Client.Components;
using static LanriNor.Client.Components.DataGridExtensions;
using LanriNor.Share;
using LanriNor.Share.Process;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Process.ToolDuplo {
  public static partial class Hooks {
    /// <summary>
    /// Prefix shared by all four store keys, so changing it renames every key this class uses.
    /// </summary>
    internal static string storeKey =>
      "process-toolduplo-";
      
    public static ChangeableValue<ToolDuploFilter> CreateFilterState (IComponentHook hook) {
      return
        ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            Hooks.storeKey + "ToolDuploFilter"
          , ToolDuploFilter.DefaultValue

          );

    }

    /// <summary>
    /// Starts as default, which is null and so F# None: no grid context is held until one is
    /// written here.
    /// </summary>
    public static ChangeableValue<FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>> CreateGridRefState (IComponentHook hook) {
      return
        ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            Hooks.storeKey + "GridRef"
          , default(FSharpOption<DataGridContext<LocationPlaceDuplo, ToolDuploFilter>>)

          );

    }

    public static ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> CreateAllRowBriefsState (IComponentHook hook) {
      return
        ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            Hooks.storeKey + "AllLocationPlaceDuploRowBriefs"
          , FSharpList<LocationPlaceDuploRowBrief>.Empty

          );

    }

    public static ChangeableValue<FSharpList<LocationPlaceDuploRowBrief>> CreateSelectedRowBriefsState (IComponentHook hook) {
      return
        ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal(
            Hooks.storeKey + "SelectedLocationPlaceDuploRowBriefs"
          , FSharpList<LocationPlaceDuploRowBrief>.Empty

          );

    }

    /// <summary>
    /// Runs finish before touching the grid, so whatever state the callback changes is already in
    /// place when the grid renders again.
    /// </summary>
    internal static void FinishAndRefreshGrid<TValue> (IComponentHook hook, FSharpFunc<TValue, Unit> finish, TValue value, int ignored) {
      finish.Invoke(value);

      var gridRef = CreateGridRefState(hook).Value;
      // F# None is represented as null, so this check skips the refresh when no grid context has
      // been stored.
      if (gridRef != null) {
        var ctx = gridRef.Value;
        ctx.StateHasChanged();
      }
    }
    
    [System.Serializable]
    internal sealed class AssignRowBriefsClosure : FSharpFunc<Unit, Unit> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Collections.FSharpList<LocationPlaceDuploRowBrief>> @this;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Collections.FSharpList<LocationPlaceDuploRowBrief> Rows;
      public override Microsoft.FSharp.Core.Unit Invoke (Microsoft.FSharp.Core.Unit unitVar0) {
        this.@this.Value = this.Rows;
        return null;
      }
    }
    
    [System.Serializable]
    internal sealed class BriefToRowBriefMapper : FSharpFunc<LocationPlaceDuploBrief, LocationPlaceDuploRowBrief> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal BriefToRowBriefMapper() {
        
      }
      
      public override LocationPlaceDuploRowBrief Invoke (LocationPlaceDuploBrief x) {
        var locationId = x.location.LocationId;

        var placeId =
          x.place != null
            ? FSharpValueOption<int>.NewValueSome(x.place.Value.Id)
            : FSharpValueOption<int>.ValueNone;

        var toolDuploId =
          x.toolDuplo != null
            ? FSharpValueOption<int>.NewValueSome(x.toolDuplo.Value.Id)
            : FSharpValueOption<int>.ValueNone;

        // Tool number comes from the same tool duplo as its id, so the two are either both
        // ValueSome or both ValueNone.
        var toolNr =
          x.toolDuplo != null
            ? FSharpValueOption<int>.NewValueSome(x.toolDuplo.Value.ToolNr)
            : FSharpValueOption<int>.ValueNone;
        
        return new LocationPlaceDuploRowBrief(locationId, placeId, toolDuploId, toolNr);
      }

      /// <summary>
      /// The mapper holds no state, so one shared instance serves every call.
      /// </summary>
      internal static readonly BriefToRowBriefMapper Instance = new BriefToRowBriefMapper();
    }
    
    [System.Serializable]
    internal sealed class LoadRowBriefsClosure : FSharpFunc<Unit, Unit> {
      public Fun.Blazor.IComponentHook hook;
      public AppHttpClientExtensions.ODataResult<LocationPlaceDuploBrief> ids;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal LoadRowBriefsClosure(Fun.Blazor.IComponentHook hook, AppHttpClientExtensions.ODataResult<LocationPlaceDuploBrief> ids) {
        this.hook = hook;
        this.ids = ids;
      }
      
      public override Microsoft.FSharp.Core.Unit Invoke (Microsoft.FSharp.Core.Unit unitVar0) {
        Hooks.CreateAllRowBriefsState(this.hook).Value = Microsoft.FSharp.Collections.ListModule.Map<LocationPlaceDuploBrief, LocationPlaceDuploRowBrief>(BriefToRowBriefMapper.Instance, this.ids.Value);
        return null;
      }
    }

    [System.Serializable]
    internal sealed class ApplyFilterClosure : FSharpFunc<Unit, Unit> {
      public Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuploFilter, LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> map;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharp.Data.Adaptive.ChangeableValue<LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> @this;
      public override Microsoft.FSharp.Core.Unit Invoke (Microsoft.FSharp.Core.Unit unitVar0) {
        this.@this.Value = this.map.Invoke(this.@this.Value);
        return null;
      }
    }
  }
}
