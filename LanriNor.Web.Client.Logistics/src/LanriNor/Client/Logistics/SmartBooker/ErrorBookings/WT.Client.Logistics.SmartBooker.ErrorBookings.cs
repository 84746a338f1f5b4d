/*
 * Keeps the client-side state for a list of error bookings in adaptive values from a shared store,
 * and supplies the small function objects that load, reshape and display that data. Four factories
 * each ask the shared store for a value under a fixed key with a "smart-booker-error-bookings-"
 * prefix: the bookings' loading state, a paging filter, a total count and a cache of transaction
 * briefs. Writes to those values run inside FSharp.Data.Adaptive transactions, so values changed
 * together are seen as one update. Histories are split by cost center into main and associated
 * rows sorted newest first and later given part data, and a failed load resets the loading state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Logistics;
using LanriNor.Client.Share;
using LanriNor.Client.Components;

namespace LanriNor.Client.Logistics.SmartBooker.ErrorBookings
{
  using CostCenter = LanriNor.Share.Logistics.CostCenter;

  [AutoOpen]
  public static partial class Hooks
  {
    /// <summary>
    /// Loading state of the bookings list. It starts as NotStartYet until a load marks it Loading
    /// or Reloading, and a result then sets Loaded or resets it.
    /// </summary>
    public static ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> CreateErrorBookingsState(
      IComponentHook hook)
    {
      var adaptives = LanriNor.Client.Share.Hooks.GetShareStore(hook);
      // The key is a shared prefix plus a suffix, so the four values here stay apart from other
      // entries in the same store.
      var cval = adaptives.CreateCVal(
        "smart-booker-error-bookings-" + "ErrorBookings",
        LoadingState<FSharpList<TransactHistoryBundle>>.NotStartYet);
      return cval;
    }

    /// <summary>
    /// Paging filter seeded with page 1, page size 10 and a third field of 0.
    /// AppendBriefsAndUpdateFilter later replaces only that third field and keeps page and page
    /// size.
    /// </summary>
    public static ChangeableValue<ErrorBookingFilter> CreateFilterState(
      IComponentHook hook)
    {
      var adaptives = LanriNor.Client.Share.Hooks.GetShareStore(hook);
      var cval = adaptives.CreateCVal(
        "smart-booker-error-bookings-" + "ErrorBookingsFilter",
        new ErrorBookingFilter(1, 10, 0));
      return cval;
    }

    /// <summary>
    /// Total count, starting at 0. SetBriefsAndCountClosure overwrites it with the count carried by
    /// an OData result.
    /// </summary>
    public static ChangeableValue<int> CreateTotalCountState(
      IComponentHook hook)
    {
      var adaptives = LanriNor.Client.Share.Hooks.GetShareStore(hook);
      var cval = adaptives.CreateCVal(
        "smart-booker-error-bookings-" + "TransactionTotalCount",
        0);
      return cval;
    }

    /// <summary>
    /// Cache of briefs, empty at first. AppendBriefsAndUpdateFilter grows it page by page, while
    /// SetBriefsAndCountClosure replaces it outright.
    /// </summary>
    public static ChangeableValue<FSharpList<TransactionHistoryBrief>>
      CreateBriefsCacheState(IComponentHook hook)
    {
      var adaptives = LanriNor.Client.Share.Hooks.GetShareStore(hook);
      var cval = adaptives.CreateCVal(
        "smart-booker-error-bookings-" + "TransactionHistoryBriefsCache",
        FSharpList<TransactionHistoryBrief>.Empty);
      return cval;
    }

    /// <summary>
    /// Runs AppendBriefsAndUpdateFilter as one transaction, so the enlarged cache and the filter
    /// derived from it change together.
    /// </summary>
    internal static void AppendBriefsTransaction(
      IComponentHook hook,
      AppHttpClientExtensions.ODataResult<TransactionHistoryBrief> x)
    {
      TransactionModule.transact<Unit>(new Hooks.AppendBriefsAndUpdateFilter(hook, x));
    }

    /// <summary>
    /// Replaces the cached briefs with this result rather than extending them, and sets the total
    /// count in the same transaction. It then hands the same briefs back to the caller. A result
    /// without a count stores 0.
    /// </summary>
    internal static FSharpList<TransactionHistoryBrief> AppendBriefsAndReturn(
      IComponentHook hook,
      AppHttpClientExtensions.ODataResult<TransactionHistoryBrief> x)
    {
      TransactionModule.transact<Unit>(new Hooks.SetBriefsAndCountClosure(hook, x));
      return x.Value;
    }

    /// <summary>
    /// True when any site cost center config has costCenterNotBookable equal to fromNr, and false
    /// when there are no configs. For example, configs 4010 and 4020 with fromNr 4020 give true.
    /// </summary>
    internal static bool HasCostCenterNr(GeneralConfig config, int fromNr)
    {
      return Microsoft.FSharp.Collections.ListModule.Exists<int>(new Hooks.EqualsFromNrPredicate(fromNr), Microsoft.FSharp.Collections.ListModule.Map<SiteCostCenterConfig, int>(Hooks.CostCenterNrSelector.Instance, config.siteCostCenterConfigs));
    }

    /// <summary>
    /// An error result is not kept: it maps back to NotStartYet, so the error details are dropped
    /// and the list looks as if it was never loaded. A success becomes Loaded with its bundles.
    /// </summary>
    internal static LoadingState<FSharpList<TransactHistoryBundle>> ToLoadingState(
      FSharpResult<FSharpList<TransactHistoryBundle>, AppHttpClientExtensions.HttpError> x)
    {
      if (x.IsError)
        return LoadingState<FSharpList<TransactHistoryBundle>>.NotStartYet;
      return LoadingState<FSharpList<TransactHistoryBundle>>.NewLoaded(x.ResultValue);
    }

    /// <summary>
    /// Writes the given state inside a transaction. Here fn is the state value itself, not a
    /// function.
    /// </summary>
    internal static void SetLoadingState(
      ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>>
        errorBookings,
      LoadingState<FSharpList<TransactHistoryBundle>> fn)
    {
      TransactionModule.transact<Unit>(new Hooks.ApplyLoadingStateClosure(errorBookings, fn));
    }

    /// <summary>
    /// Picks a brief's transactionId.
    /// </summary>
    [Serializable]
    internal sealed class BriefDerSelector : FSharpFunc<TransactionHistoryBrief, int>
    {
      internal static readonly Hooks.BriefDerSelector Instance = new Hooks.BriefDerSelector();

      internal BriefDerSelector()
      {
      }

      public override int Invoke(TransactionHistoryBrief x) => x.transactionId;
    }

    [Serializable]
    internal sealed partial class LastIdFilter : FSharpFunc<int, bool>
    {
      public int lastId;

      internal LastIdFilter(int lastId) => this.lastId = lastId;
    }

    /// <summary>
    /// Tells whether the briefs loaded so far cover the total. For example, 30 loaded against a
    /// total of 25 gives true, and 20 against 25 gives false. A total of 0 always counts as
    /// reached.
    /// </summary>
    [Serializable]
    internal sealed class LoadedCountReached : FSharpFunc<int, bool>
    {
      public int loadedTransactionsLength;

      internal LoadedCountReached(int loadedTransactionsLength) => this.loadedTransactionsLength =
        loadedTransactionsLength;

      public override bool Invoke(int totalCount) =>
        this.loadedTransactionsLength >= totalCount;
    }

    [Serializable]
    internal sealed partial class AdaptiveReachedCheck : FSharpFunc<int, IAdaptiveValue<bool>>
    {
      public IComponentHook hook;

      internal AdaptiveReachedCheck(IComponentHook hook) => this.hook = hook;
    }

    [Serializable]
    internal sealed class BriefCounter : FSharpFunc<FSharpList<TransactionHistoryBrief>, int>
    {
      internal static readonly Hooks.BriefCounter Instance = new Hooks.BriefCounter();

      internal BriefCounter()
      {
      }

      /// <summary>
      /// Walks the whole list to count it, so the cost grows with the number of cached briefs.
      /// </summary>
      public override int Invoke(FSharpList<TransactionHistoryBrief> source) =>
        Microsoft.FSharp.Collections.SeqModule.Length<TransactionHistoryBrief>(
          (IEnumerable<TransactionHistoryBrief>) source);
    }

    /// <summary>
    /// Builds a filter clause in OData "eq" syntax from a config's not-bookable cost center. For
    /// example, 4010 gives "AccountNrFrom eq 4010".
    /// </summary>
    [Serializable]
    internal sealed class AccountNrFromQuery : FSharpFunc<SiteCostCenterConfig, string>
    {
      internal static readonly Hooks.AccountNrFromQuery Instance = new Hooks.AccountNrFromQuery();

      internal AccountNrFromQuery()
      {
      }

      public override string Invoke(SiteCostCenterConfig x) =>
        PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(
          (PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>) new
            PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>(
              "AccountNrFrom eq %d")).Invoke(x.costCenterNotBookable);
    }

    /// <summary>
    /// Loop condition for page-wise loading: it holds while no cancellation is requested and the
    /// total divided by 10000 exceeds the current page. The division is done in floating point so a
    /// partly filled last page still counts. A total of 25000 gives 2.5, so pages 0, 1 and 2 pass
    /// and page 3 stops. Page is a ref cell, so the check sees increments made by any holder of the
    /// same cell.
    /// </summary>
    [Serializable]
    internal sealed class HasMorePagesCheck : FSharpFunc<Unit, bool>
    {
      public CancellationToken cancelToken;
      public int total;
      public FSharpRef<int> page;

      internal HasMorePagesCheck(CancellationToken cancelToken, int total, FSharpRef<int> page)
      {
        this.cancelToken = cancelToken;
        this.total = total;
        this.page = page;
      }

      public override bool Invoke(Unit unit)
      {
        return !this.cancelToken.IsCancellationRequested && (double) this.total / 10000.0 > (double) this.page.contents;
      }
    }

    /// <summary>
    /// Transaction body that appends a newly fetched page of briefs to the cache and recomputes the
    /// filter's third field from the full list.
    /// </summary>
    [Serializable]
    internal sealed class AppendBriefsAndUpdateFilter : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;
      public AppHttpClientExtensions.ODataResult<TransactionHistoryBrief> x;

      internal AppendBriefsAndUpdateFilter(IComponentHook hook, AppHttpClientExtensions.ODataResult<TransactionHistoryBrief> x)
      {
        this.hook = hook;
        this.x = x;
      }

      public override Unit Invoke(Unit unit)
      {
        // The combined list is built from the cache as it stands before this page is written, and
        // that same list then feeds the filter. Changing the order would count a stale or doubled
        // list.
        FSharpList<TransactionHistoryBrief> all = Microsoft.FSharp.Collections.ListModule.Append<TransactionHistoryBrief>(Hooks.CreateBriefsCacheState(this.hook).Value, this.x.Value);
        Hooks.CreateBriefsCacheState(this.hook).Value = all;
        ChangeableValue<ErrorBookingFilter> errorBookingsFilter = Hooks.CreateFilterState(this.hook);
        // Page and page size are copied from the current filter, so only the third field changes.
        ErrorBookingFilter errorBookingFilter = Hooks.CreateFilterState(this.hook).Value;
        // The third field is the length returned by trimAllTids over all cached briefs, not only
        // the new page.
        errorBookingsFilter.Value = new ErrorBookingFilter(errorBookingFilter.page, errorBookingFilter.pageSize, Hooks.trimAllTids(all).Length);
        // null is F#'s Unit value, the only thing a Unit-returning body can give back.
        return null;
      }
    }

    [Serializable]
    internal sealed partial class PageLoaderClosure : FSharpFunc<Unit, System.Threading.Tasks.Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>>
    {
      public IComponentHook hook;
      public LogisticsApi logistics;
      /// <summary>
      /// Page counter held as a ref cell, so a change made through it is visible to every other
      /// holder of the same cell.
      /// </summary>
      public FSharpRef<int> page;

      internal PageLoaderClosure(IComponentHook hook, LogisticsApi logistics, FSharpRef<int> page)
      {
        this.hook = hook;
        this.logistics = logistics;
        this.page = page;
      }
    }

    [Serializable]
    internal sealed class MarkLoadingClosure : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> @this;

      public override Unit Invoke(Unit unit)
      {
        LoadingState<FSharpList<TransactHistoryBundle>> current = this.@this.Value;
        LoadingState<FSharpList<TransactHistoryBundle>> next;
        if (current.IsReloading)
          next = LoadingState<FSharpList<TransactHistoryBundle>>.NewReloading(((LoadingState<FSharpList<TransactHistoryBundle>>.Reloading) current).Item);
        else if (current.IsLoaded)
          next = LoadingState<FSharpList<TransactHistoryBundle>>.NewReloading(((LoadingState<FSharpList<TransactHistoryBundle>>.Loaded) current).Item);
        else
          next = LoadingState<FSharpList<TransactHistoryBundle>>.Loading;
        this.@this.Value = next;
        return null;
      }
    }

    /// <summary>
    /// Transaction body that overwrites the brief cache with the result's items and sets the total
    /// count from its optional count, using 0 when the count is absent. Both writes land in the
    /// same transaction.
    /// </summary>
    [Serializable]
    internal sealed class SetBriefsAndCountClosure : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;
      public AppHttpClientExtensions.ODataResult<TransactionHistoryBrief> x;

      internal SetBriefsAndCountClosure(IComponentHook hook, AppHttpClientExtensions.ODataResult<TransactionHistoryBrief> x)
      {
        this.hook = hook;
        this.x = x;
      }

      public override Unit Invoke(Unit unit)
      {
        Hooks.CreateBriefsCacheState(this.hook).Value = this.x.Value;
        Hooks.CreateTotalCountState(this.hook).Value = Microsoft.FSharp.Core.Operators.DefaultArg<int>(this.x.Count, 0);
        return null;
      }
    }

    /// <summary>
    /// Transaction body that writes a prepared filter value into the filter state. Both fields are
    /// set by an initializer, since there is no constructor.
    /// </summary>
    [Serializable]
    internal sealed class SetFilterClosure : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<ErrorBookingFilter> @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ErrorBookingFilter x;

      public override Unit Invoke(Unit unit)
      {
        this.@this.Value = this.x;
        return null;
      }
    }

    /// <summary>
    /// Passes an int to the wrapped function and returns its string unchanged.
    /// </summary>
    [Serializable]
    internal sealed class IntToStringForwarder : FSharpFunc<int, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> inner;

      internal IntToStringForwarder(FSharpFunc<int, string> inner) => this.inner = inner;

      public override string Invoke(int value) => this.inner.Invoke(value);
    }

    /// <summary>
    /// Returns its option argument as it is, so Some stays Some and None stays None.
    /// </summary>
    [Serializable]
    internal sealed class OptionStringIdentity : 
      FSharpFunc<FSharpOption<string>, FSharpOption<string>>
    {
      internal static readonly Hooks.OptionStringIdentity Instance = new Hooks.OptionStringIdentity();

      internal OptionStringIdentity()
      {
      }

      public override FSharpOption<string> Invoke(FSharpOption<string> x) => x;
    }

    /// <summary>
    /// Compares each mapped cost center number with the captured fromNr, for the Exists call in
    /// HasCostCenterNr.
    /// </summary>
    [Serializable]
    internal sealed class EqualsFromNrPredicate : FSharpFunc<int, bool>
    {
      public int fromNr;

      internal EqualsFromNrPredicate(int fromNr) => this.fromNr = fromNr;

      public override bool Invoke(int y) => this.fromNr == y;
    }

    /// <summary>
    /// Extracts costCenterNotBookable, the number HasCostCenterNr searches through.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterNrSelector : FSharpFunc<SiteCostCenterConfig, int>
    {
      internal static readonly Hooks.CostCenterNrSelector Instance = new Hooks.CostCenterNrSelector();

      internal CostCenterNrSelector()
      {
      }

      public override int Invoke(SiteCostCenterConfig x) => x.costCenterNotBookable;
    }

    /// <summary>
    /// Decides whether a history row belongs to the main items: its source cost center number must
    /// appear among the configured not-bookable ones. A row without accountFromCostCenter is
    /// checked as number 0, so it goes to main only if some config lists 0.
    /// </summary>
    [Serializable]
    internal sealed class HistoryPartitionPredicate : FSharpFunc<HistoryWithPart, bool>
    {
      public GeneralConfig config;

      internal HistoryPartitionPredicate(GeneralConfig config) => this.config = config;

      public override bool Invoke(HistoryWithPart x)
      {
        FSharpOption<CostCenter> costCenter = x.history.accountFromCostCenter;
        int costCenterNr = costCenter != null ? costCenter.Value.Nr : 0;
        return Hooks.HasCostCenterNr(this.config, costCenterNr);
      }
    }

    /// <summary>
    /// Wraps a history with no part attached yet. PartAttacher can fill the part in later.
    /// </summary>
    [Serializable]
    internal sealed class HistoryWrapper : FSharpFunc<TransactionHistory, HistoryWithPart>
    {
      internal static readonly Hooks.HistoryWrapper Instance = new Hooks.HistoryWrapper();

      internal HistoryWrapper()
      {
      }

      public override HistoryWithPart Invoke(TransactionHistory x) =>
        new HistoryWithPart(x, FSharpOption<PartInfo>.None);
    }

    /// <summary>
    /// Orders rows by dateStart, newest first, because b is compared with a, which reverses the
    /// usual order. Under F# generic comparison a missing date ranks below any present one, so rows
    /// without a date end up last.
    /// </summary>
    [Serializable]
    internal sealed class HistoryComparerByDate : 
      Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<HistoryWithPart, HistoryWithPart, int>
    {
      internal static readonly Hooks.HistoryComparerByDate Instance = new Hooks.HistoryComparerByDate();

      internal HistoryComparerByDate()
      {
      }

      public override int Invoke(HistoryWithPart a, HistoryWithPart b) =>
        LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<FSharpOption<DateTime>>(b.history.dateStart, a.history.dateStart);
    }

    /// <summary>
    /// Same newest-first ordering as HistoryComparerByDate, used here for the associated rows.
    /// </summary>
    [Serializable]
    internal sealed class PartComparerByDate : 
      Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<HistoryWithPart, HistoryWithPart, int>
    {
      internal static readonly Hooks.PartComparerByDate Instance = new Hooks.PartComparerByDate();

      internal PartComparerByDate()
      {
      }

      public override int Invoke(HistoryWithPart a, HistoryWithPart b) =>
        LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<FSharpOption<DateTime>>(b.history.dateStart, a.history.dateStart);
    }

    /// <summary>
    /// Turns one group of histories into a bundle, ignoring the group's int key. Rows passing
    /// HistoryPartitionPredicate become mainItems, and the rest become associatedItems, each list
    /// sorted newest first. The partition keeps input order and List.sortWith is stable, so rows
    /// with equal dates keep their original order.
    /// </summary>
    [Serializable]
    internal sealed class BundleSplitter : FSharpFunc<Tuple<int, FSharpList<TransactionHistory>>, TransactHistoryBundle>
    {
      public GeneralConfig config;

      internal BundleSplitter(GeneralConfig config) => this.config = config;

      public override TransactHistoryBundle Invoke(Tuple<int, FSharpList<TransactionHistory>> group)
      {
        FSharpList<TransactionHistory> histories = group.Item2;
        Tuple<FSharpList<HistoryWithPart>, FSharpList<HistoryWithPart>> split = Microsoft.FSharp.Collections.ListModule.Partition<HistoryWithPart>(new Hooks.HistoryPartitionPredicate(this.config), Microsoft.FSharp.Collections.ListModule.Map<TransactionHistory, HistoryWithPart>(Hooks.HistoryWrapper.Instance, histories));
        return new TransactHistoryBundle(Microsoft.FSharp.Collections.ListModule.SortWith<HistoryWithPart>(Hooks.HistoryComparerByDate.Instance, split.Item1), Microsoft.FSharp.Collections.ListModule.SortWith<HistoryWithPart>(Hooks.PartComparerByDate.Instance, split.Item2));
      }
    }

    /// <summary>
    /// Picks a raw history's transactionId.
    /// </summary>
    [Serializable]
    internal sealed class TransactionDetSelector : FSharpFunc<TransactionHistory, int>
    {
      internal static readonly Hooks.TransactionDetSelector Instance = new Hooks.TransactionDetSelector();

      internal TransactionDetSelector()
      {
      }

      public override int Invoke(TransactionHistory x) => x.transactionId;
    }

    /// <summary>
    /// Plain write of a captured state. Both fields are set by an initializer, since there is no
    /// constructor.
    /// </summary>
    [Serializable]
    internal sealed class AssignStateClosure : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public LoadingState<FSharpList<TransactHistoryBundle>> x;

      public override Unit Invoke(Unit unit)
      {
        this.@this.Value = this.x;
        return null;
      }
    }

    /// <summary>
    /// Same plain write as AssignStateClosure, with both fields set by an initializer.
    /// </summary>
    [Serializable]
    internal sealed class ResetStateClosure : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public LoadingState<FSharpList<TransactHistoryBundle>> x;

      public override Unit Invoke(Unit unit)
      {
        this.@this.Value = this.x;
        return null;
      }
    }

    /// <summary>
    /// Same transition as MarkLoadingClosure, but it takes the state value through its constructor.
    /// Existing items are kept under Reloading, and any other state becomes Loading.
    /// </summary>
    [Serializable]
    internal sealed class ReloadStateClosure : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> errorBookings;

      internal ReloadStateClosure(
        ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> errorBookings) => this.errorBookings = errorBookings;

      public override Unit Invoke(Unit unit)
      {
        LoadingState<FSharpList<TransactHistoryBundle>> current = this.errorBookings.Value;
        LoadingState<FSharpList<TransactHistoryBundle>> next;
        if (current.IsReloading)
          next = LoadingState<FSharpList<TransactHistoryBundle>>.NewReloading(((LoadingState<FSharpList<TransactHistoryBundle>>.Reloading) current).Item);
        else if (current.IsLoaded)
          next = LoadingState<FSharpList<TransactHistoryBundle>>.NewReloading(((LoadingState<FSharpList<TransactHistoryBundle>>.Loaded) current).Item);
        else
          next = LoadingState<FSharpList<TransactHistoryBundle>>.Loading;
        this.errorBookings.Value = next;
        return null;
      }
    }

    /// <summary>
    /// Reads the bundles out of a state. Loaded and Reloading both yield their items, so the list
    /// stays visible during a reload, while every other state yields an empty list.
    /// </summary>
    [Serializable]
    internal sealed class LoadedItemsSelector : 
      FSharpFunc<LoadingState<FSharpList<TransactHistoryBundle>>, FSharpList<TransactHistoryBundle>>
    {
      internal static readonly Hooks.LoadedItemsSelector Instance = new Hooks.LoadedItemsSelector();

      internal LoadedItemsSelector()
      {
      }

      public override FSharpList<TransactHistoryBundle> Invoke(
        LoadingState<FSharpList<TransactHistoryBundle>> x)
      {
        FSharpOption<FSharpList<TransactHistoryBundle>> bundles;
        if (x.IsLoaded)
          bundles = FSharpOption<FSharpList<TransactHistoryBundle>>.Some(((LoadingState<FSharpList<TransactHistoryBundle>>.Loaded) x).Item);
        else if (x.IsReloading)
          bundles = FSharpOption<FSharpList<TransactHistoryBundle>>.Some(((LoadingState<FSharpList<TransactHistoryBundle>>.Reloading) x).Item);
        else
          bundles = null;
        return Microsoft.FSharp.Core.Operators.DefaultArg<FSharpList<TransactHistoryBundle>>(bundles, FSharpList<TransactHistoryBundle>.Empty);
      }
    }

    /// <summary>
    /// Picks the partId of the row's history, the value PartMatchPredicate matches against
    /// PartInfo.id.
    /// </summary>
    [Serializable]
    internal sealed class HistoryDeuSelector : FSharpFunc<HistoryWithPart, int>
    {
      internal static readonly Hooks.HistoryDeuSelector Instance = new Hooks.HistoryDeuSelector();

      internal HistoryDeuSelector()
      {
      }

      public override int Invoke(HistoryWithPart x) => x.history.partId;
    }

    /// <summary>
    /// Flattens a bundle into one list, main rows first and then associated rows, each in stored
    /// order.
    /// </summary>
    [Serializable]
    internal sealed class BundleRowsConcat : FSharpFunc<TransactHistoryBundle, FSharpList<HistoryWithPart>>
    {
      internal static readonly Hooks.BundleRowsConcat Instance = new Hooks.BundleRowsConcat();

      internal BundleRowsConcat()
      {
      }

      public override FSharpList<HistoryWithPart> Invoke(TransactHistoryBundle x) =>
        Microsoft.FSharp.Collections.ListModule.Append<HistoryWithPart>(x.mainItems, x.associatedItems);
    }

    /// <summary>
    /// Passes an int to the wrapped function and returns its string unchanged.
    /// </summary>
    [Serializable]
    internal sealed class IndexToStringForwarder : FSharpFunc<int, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> inner;

      internal IndexToStringForwarder(FSharpFunc<int, string> inner) => this.inner = inner;

      public override string Invoke(int value) => this.inner.Invoke(value);
    }

    /// <summary>
    /// Matches a part whose id equals the partId of the captured row's history.
    /// </summary>
    [Serializable]
    internal sealed class PartMatchPredicate : FSharpFunc<PartInfo, bool>
    {
      public HistoryWithPart history;

      internal PartMatchPredicate(HistoryWithPart history) => this.history = history;

      public override bool Invoke(PartInfo x) => x.id == this.history.history.partId;
    }

    /// <summary>
    /// Attaches to a row the first part whose id matches its partId, or None when nothing matches.
    /// Any part already on the row is replaced. Each row scans the whole part list, so n rows and m
    /// parts cost up to n times m comparisons.
    /// </summary>
    [Serializable]
    internal sealed class PartAttacher : FSharpFunc<HistoryWithPart, HistoryWithPart>
    {
      public FSharpList<PartInfo> parts;

      internal PartAttacher(FSharpList<PartInfo> parts) => this.parts = parts;

      public override HistoryWithPart Invoke(HistoryWithPart hps)
      {
        FSharpFunc<PartInfo, bool> predicate = new Hooks.PartMatchPredicate(hps);
        FSharpOption<PartInfo> option = Microsoft.FSharp.Collections.ListModule.TryFind<PartInfo>(predicate, this.parts);
        return new HistoryWithPart(hps.history, option);
      }
    }

    /// <summary>
    /// Applies the row function to every main and associated row, keeping each list's order and
    /// which list each row is in. Given a PartAttacher, it refreshes the parts across a whole
    /// bundle.
    /// </summary>
    [Serializable]
    internal sealed class BundlePartUpdater : 
      FSharpFunc<TransactHistoryBundle, TransactHistoryBundle>
    {
      public FSharpFunc<HistoryWithPart, HistoryWithPart> updateHisttoryWithPart;

      internal BundlePartUpdater(FSharpFunc<HistoryWithPart, HistoryWithPart> updateHisttoryWithPart) => this.updateHisttoryWithPart = updateHisttoryWithPart;

      public override TransactHistoryBundle Invoke(TransactHistoryBundle b) =>
        new TransactHistoryBundle(Microsoft.FSharp.Collections.ListModule.Map<HistoryWithPart, HistoryWithPart>(this.updateHisttoryWithPart, b.mainItems), Microsoft.FSharp.Collections.ListModule.Map<HistoryWithPart, HistoryWithPart>(this.updateHisttoryWithPart, b.associatedItems));
    }

    /// <summary>
    /// Transaction body used by SetLoadingState. It writes the captured state into the
    /// loading-state value.
    /// </summary>
    [Serializable]
    internal sealed class ApplyLoadingStateClosure : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> errorBookings;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public LoadingState<FSharpList<TransactHistoryBundle>> fn;

      internal ApplyLoadingStateClosure(
        ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> errorBookings,
      LoadingState<FSharpList<TransactHistoryBundle>> fn)
      {
        this.errorBookings = errorBookings;
        this.fn = fn;
      }

      public override Unit Invoke(Unit unit)
      {
        this.errorBookings.Value = this.fn;
        return null;
      }
    }

    /// <summary>
    /// Final step of a load: it converts the result through ToLoadingState and writes it with
    /// SetLoadingState in its own transaction. Because of that conversion, a failed load resets the
    /// list to NotStartYet.
    /// </summary>
    [Serializable]
    internal sealed class LoadResultHandler : 
      FSharpFunc<FSharpResult<FSharpList<TransactHistoryBundle>, AppHttpClientExtensions.HttpError>, Unit>
    {
      public ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> errorBookings;

      internal LoadResultHandler(
        ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> errorBookings) => this.errorBookings = errorBookings;

      public override Unit Invoke(FSharpResult<FSharpList<TransactHistoryBundle>, AppHttpClientExtensions.HttpError> x)
      {
        Hooks.SetLoadingState(this.errorBookings, Hooks.ToLoadingState(x));
        return null;
      }
    }
  }
}
