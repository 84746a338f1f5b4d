/*
 * Keeps reactive state in sync for a tool-duplicate screen, styles the rows of its data grid, and
 * passes the grid's server loading to the grid context. Each state change is wrapped in a small
 * function object and run through `TransactionModule.transact`, so the `ChangeableValue` cells for
 * the loaded duplicate, the filter, the transfer flag and the grid reference change only inside an
 * adaptive transaction. A fetch result flows through `ToolDuploResultHandler` into
 * `ToLoadingState` and then `SetToolDuplo`. `RowStyle` reads that same loading state to mark the
 * row whose duplicate is the current one.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;
using static AppHttpClientExtensions;
using static LanriNor.Client.Components.DataGridExtensions;

namespace ToolDuploColumns;

internal static partial class ColumnFragments2
{
  /// <summary>
  /// An error result becomes `NotStartYet` and its `HttpError` is dropped. A success becomes
  /// `Loaded` with the result value, so a failed fetch leaves the screen as if nothing had been
  /// requested.
  /// </summary>
  internal static LoadingState<ToolDuplo> ToLoadingState(FSharpResult<ToolDuplo, HttpError> x)
  {
    if (x.IsError)
      return LoadingState<ToolDuplo>.NotStartYet;
    else
    {
      FSharpResult<ToolDuplo, HttpError> fSharpResult1 = x;
      return LoadingState<ToolDuplo>.NewLoaded(fSharpResult1.ResultValue);
    }
  }

  internal static void SetToolDuplo(
    ChangeableValue<LoadingState<ToolDuplo>> toolDuplo,
    LoadingState<ToolDuplo> fn)
  {
    // Setting `ChangeableValue.Value` is done inside `transact` so that adaptive dependents are
    // marked out of date together once the updater returns.
    TransactionModule.transact<Unit>(new ToolDuploUpdater(toolDuplo, fn));
  }

  internal static void SelectLocationType(
    ChangeableValue<ToolDuploFilter> toolDuploFilter,
    LocationTypeOption<int> x)
  {
    // Only the location type in the filter changes, and the grid's data is driven from this same
    // filter.
    TransactionModule.transact<Unit>(new LocationTypeFilterSetter(toolDuploFilter, x));
  }

  internal static Task<GridData<LocationPlaceDuplo>> LoadServerData(
    ChangeableValue<ToolDuploFilter> toolDuploFilter,
    IComponentHook hook,
    DataGridContext<LocationPlaceDuplo, ToolDuploFilter> dataGrid,
    GridState<LocationPlaceDuplo> _arg2)
  {
    // The grid state argument is not used. Paging and sorting come from `dataGrid.loadData`, which
    // is given a loader that closes over the filter and the component hook.
    return dataGrid.loadData.Invoke(new ServerDataLoader(toolDuploFilter, hook));
  }

  /// <summary>
  /// Rows linked to a duplicate get a background color and a not-allowed cursor, and other rows get
  /// a pointer cursor. For example, if state is `Loaded` with id 7, a row whose duplicate id is 7
  /// gets the first color and id 9 gets the second. While state is `Loading` or `NotStartYet`,
  /// every linked row gets the second color.
  /// </summary>
  internal static string RowStyle(
    LoadingState<ToolDuplo> toolDuplo,
    LocationPlaceDuplo row,
    int _arg3)
  {
    FSharpOption<ToolDuplo> rowToolDuplo = row.toolDuplo;
    if (rowToolDuplo != null)
    {
      ToolDuplo a = rowToolDuplo.Value;
      StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        FSharpOption<ToolDuplo> fSharpOption2;
        // `Reloading` still carries the earlier value, so the highlight stays steady while a
        // refresh runs.
        if (toolDuplo is LoadingState<ToolDuplo>.Loaded loaded)
          fSharpOption2 = FSharpOption<ToolDuplo>.Some(loaded.Item);
        else if (toolDuplo is LoadingState<ToolDuplo>.Reloading reloading)
          fSharpOption2 = FSharpOption<ToolDuplo>.Some(reloading.Item);
        else
          fSharpOption2 = null;
        string str;
        if (fSharpOption2 != null && fSharpOption2.Value.id == a.id)
          str = "#42a5f55e";
        else
          str = "#ffee5873";
        // The background declaration is written into the pooled builder first, then the cursor
        // declaration is appended. `ToString` runs before the `finally` hands the builder back.
        return new Fun.Css.Internal.CombineKeyValue(new BackgroundColorStyle(str).Invoke)
          .Invoke(stringBuilder).Append("cursor").Append(": ").Append("not-allowed").Append("; ").ToString();
      }
      finally
      {
        // The builder goes back to the shared pool even if building throws, and it must not be
        // used after this.
        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
      }
    }
    else
    {
      StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        return stringBuilder.Append("cursor").Append(": ").Append("pointer").Append("; ").ToString();
      }
      finally
      {
        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
      }
    }
  }

  /// <summary>
  /// Storing the grid reference in a `ChangeableValue` lets code outside the render path reach the
  /// grid instance.
  /// </summary>
  internal static void SetGridRef(
    ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>> gridRef,
    FSharpOption<MudDataGrid<LocationPlaceDuplo>> fn)
  {
    TransactionModule.transact<Unit>(new ResetGridRef(gridRef, fn));
  }

  [Serializable]
  internal sealed class AfterRenderTaskHolder : FSharpFunc<Unit, Task>
  {
    [DebuggerNonUserCode]
    internal AfterRenderTaskHolder()
    {
    }

    /// <summary>
    /// The after-render step does nothing and finishes at once. One shared `Instance` is enough
    /// because the class holds no state.
    /// </summary>
    public override Task Invoke(Unit unitVar0) => Task.CompletedTask;

    internal static readonly AfterRenderTaskHolder Instance = new AfterRenderTaskHolder();
  }

  [Serializable]
  internal sealed class ToolDuploSetter : FSharpFunc<Unit, Unit>
  {
    public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public LoadingState<ToolDuplo> x;

    [DebuggerNonUserCode]
    internal ToolDuploSetter(ChangeableValue<LoadingState<ToolDuplo>> toolDuplo, LoadingState<ToolDuplo> x)
    {
      this.toolDuplo = toolDuplo;
      this.x = x;
    }

    /// <summary>
    /// Replaces the loading state outright with the captured value and does not look at the current
    /// one.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      this.toolDuplo.Value = this.x;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed class ToolDuploReloadingSetter : FSharpFunc<Unit, Unit>
  {
    public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;

    [DebuggerNonUserCode]
    internal ToolDuploReloadingSetter(ChangeableValue<LoadingState<ToolDuplo>> toolDuplo) => this.toolDuplo = toolDuplo;

    /// <summary>
    /// Keeps a loaded value visible during a refresh: `Loaded v` and `Reloading v` both become
    /// `Reloading v`. Any other state becomes `Loading`, because there is nothing yet to show.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      ChangeableValue<LoadingState<ToolDuplo>> toolDuplo = this.toolDuplo;
      LoadingState<ToolDuplo> current = this.toolDuplo.Value;
      LoadingState<ToolDuplo> loadingState;
      if (current is LoadingState<ToolDuplo>.Loaded loaded)
        loadingState = LoadingState<ToolDuplo>.NewReloading(loaded.Item);
      else if (current is LoadingState<ToolDuplo>.Reloading reloading)
        loadingState = LoadingState<ToolDuplo>.NewReloading(reloading.Item);
      else
        loadingState = LoadingState<ToolDuplo>.Loading;
      toolDuplo.Value = loadingState;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed class ToolDuploUpdater : FSharpFunc<Unit, Unit>
  {
    public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public LoadingState<ToolDuplo> fn;

    [DebuggerNonUserCode]
    internal ToolDuploUpdater(
      ChangeableValue<LoadingState<ToolDuplo>> toolDuplo,
      LoadingState<ToolDuplo> fn)
    {
      this.toolDuplo = toolDuplo;
      this.fn = fn;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Behaves like `ToolDuploSetter`, and it is the updater that `SetToolDuplo` hands to
      // `transact`.
      this.toolDuplo.Value = this.fn;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed class ToolDuploResultHandler : FSharpFunc<FSharpResult<ToolDuplo, HttpError>, Unit>
  {
    public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;

    [DebuggerNonUserCode]
    internal ToolDuploResultHandler(ChangeableValue<LoadingState<ToolDuplo>> toolDuplo) => this.toolDuplo = toolDuplo;

    public override Unit Invoke(FSharpResult<ToolDuplo, HttpError> x)
    {
      ChangeableValue<LoadingState<ToolDuplo>> toolDuplo = this.toolDuplo;
      // `SetToolDuplo` opens its own transaction, so this handler can run directly on a completed
      // fetch result.
      ColumnFragments2.SetToolDuplo(toolDuplo, ColumnFragments2.ToLoadingState(x));
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed class TransferStartedSetter : FSharpFunc<Unit, Unit>
  {
    public ChangeableValue<bool> isTransfering;

    [DebuggerNonUserCode]
    internal TransferStartedSetter(ChangeableValue<bool> isTransfering) => this.isTransfering = isTransfering;

    public override Unit Invoke(Unit unitVar0)
    {
      // Paired with `TransferEndedSetter`, which clears the same flag back to false.
      this.isTransfering.Value = true;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed class TransferEndedSetter : FSharpFunc<Unit, Unit>
  {
    public ChangeableValue<bool> isTransfering;

    [DebuggerNonUserCode]
    internal TransferEndedSetter(ChangeableValue<bool> isTransfering) => this.isTransfering = isTransfering;

    public override Unit Invoke(Unit unitVar0)
    {
      this.isTransfering.Value = false;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed class LocationTypeFilterSetter : FSharpFunc<Unit, Unit>
  {
    public ChangeableValue<ToolDuploFilter> toolDuploFilter;
    public LocationTypeOption<int> x;

    [DebuggerNonUserCode]
    internal LocationTypeFilterSetter(ChangeableValue<ToolDuploFilter> toolDuploFilter, LocationTypeOption<int> x)
    {
      this.toolDuploFilter = toolDuploFilter;
      this.x = x;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      ToolDuploFilter filter = this.toolDuploFilter.Value;
      // A new filter record is built because the filter is replaced as a whole value. Job steps
      // and location id are copied from the current filter, and the location type is always set to
      // `Some`, so this path cannot clear it.
      this.toolDuploFilter.Value = new ToolDuploFilter(filter.jobSteps, filter.locationIdValue, FSharpOption<int>.Some(this.x.LocationTypeId));
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed partial class LoadDuploTask : FSharpFunc<Unit, Task>
  {
    /// <summary>
    /// These fields are the inputs the load task captures: the duplicate id to fetch, the chosen
    /// location, the API client, and the two state cells it updates.
    /// </summary>
    public int toolDuploId;
    public FSharpOption<int> selectedLocationId;
    public LanriNor.Client.Components.ProcessApi processApi;
    public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;
    public ChangeableValue<ToolDuploFilter> toolDuploFilter;

    [DebuggerNonUserCode]
    internal LoadDuploTask(
      int toolDuploId,
      FSharpOption<int> selectedLocationId,
      LanriNor.Client.Components.ProcessApi processApi,
      ChangeableValue<LoadingState<ToolDuplo>> toolDuplo,
      ChangeableValue<ToolDuploFilter> toolDuploFilter)
    {
      this.toolDuploId = toolDuploId;
      this.selectedLocationId = selectedLocationId;
      this.processApi = processApi;
      this.toolDuplo = toolDuplo;
      this.toolDuploFilter = toolDuploFilter;
    }
  }
}
