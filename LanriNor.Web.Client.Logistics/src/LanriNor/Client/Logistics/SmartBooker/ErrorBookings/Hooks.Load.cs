using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Logistics;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using CostCenterRecord = LanriNor.Share.Logistics.CostCenter;

namespace LanriNor.Client.Logistics.SmartBooker.ErrorBookings
{
  // The error bookings' loads (lost from the first commit): the transaction ids of the bookings
  // that left a site's non-bookable cost centre (pages of 10000 rows, cached), and the page of
  // those transactions shown, each split into its failed rows and the other rows of the same
  // transaction. The server's /api/v1/Actions rows (Tid, Value, AccountNr*Navigation, Part) are
  // mapped onto the screen's records here.
  public static partial class Hooks
  {
    /// <summary>The distinct transaction ids of the cached briefs, in their order; while the cache
    /// ends on a full page, its last id may go on in the next page and is left out.</summary>
    public static int[] trimAllTids(FSharpList<TransactionHistoryBrief> briefs)
    {
      int[] tids = SeqModule.ToArray(SeqModule.Distinct(ListModule.Map(BriefDerSelector.Instance, briefs)));
      if (tids.Length == 0 || briefs.Length % 10000 != 0)
        return tids;
      return ArrayModule.Filter(new LastIdFilter(tids[tids.Length - 1]), tids);
    }

    /// <summary>True once every brief the server counted is in the cache.</summary>
    public static IAdaptiveValue<bool> IsAnalysisCompleted(IComponentHook hook) =>
      AValModule.bind(new AdaptiveReachedCheck(hook), AValModule.map(BriefCounter.Instance, CreateBriefsCacheState(hook)));

    internal sealed partial class LastIdFilter
    {
      public override bool Invoke(int x) => x != this.lastId;
    }

    internal sealed partial class AdaptiveReachedCheck
    {
      public override IAdaptiveValue<bool> Invoke(int loadedLength) =>
        AValModule.map(new LoadedCountReached(loadedLength), CreateTotalCountState(this.hook));
    }

    /// <summary>Loads the next page of briefs and appends it to the cache.</summary>
    internal sealed partial class PageLoaderClosure
    {
      public override async Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> Invoke(Unit unit)
      {
        GeneralConfig config = await GeneralConfigLoaded(this.hook);
        var result = await LoadBriefs(this.logistics, config, this.page.contents, CancellationToken.None);
        if (result.IsError)
          return FSharpResult<Unit, AppHttpClientExtensions.HttpError>.NewError(result.ErrorValue);
        AppendBriefsTransaction(this.hook, result.ResultValue);
        this.page.contents = this.page.contents + 1;
        return FSharpResult<Unit, AppHttpClientExtensions.HttpError>.NewOk(null);
      }
    }

    /// <summary>Loads the remaining pages of briefs until all are in or the token is cancelled.</summary>
    internal static async Task AnalyseAll(IComponentHook hook, CancellationToken cancelToken)
    {
      LogisticsApi logistics = hook.ServiceProvider.GetRequiredService<LogisticsApi>();
      FSharpRef<int> page = new FSharpRef<int>(CreateBriefsCacheState(hook).Value.Length / 10000);
      var hasMore = new HasMorePagesCheck(cancelToken, CreateTotalCountState(hook).Value, page);
      var loader = new PageLoaderClosure(hook, logistics, page);
      while (hasMore.Invoke(null))
      {
        var result = await loader.Invoke(null);
        if (result.IsError)
          break;
      }
      await LoadErrorBookings(hook);
    }

    /// <summary>
    /// Loads the filter's page of failed transactions (the briefs first, when none are cached) and
    /// sets the error bookings state: Loaded with the bundles, or NotStartYet on an error.
    /// </summary>
    public static async Task<Unit> LoadErrorBookings(IComponentHook hook)
    {
      ChangeableValue<LoadingState<FSharpList<TransactHistoryBundle>>> errorBookings = CreateErrorBookingsState(hook);
      TransactionModule.transact(new ReloadStateClosure(errorBookings));
      LogisticsApi logistics = hook.ServiceProvider.GetRequiredService<LogisticsApi>();
      GeneralConfig config = await GeneralConfigLoaded(hook);
      var handler = new LoadResultHandler(errorBookings);
      if (CreateBriefsCacheState(hook).Value.IsEmpty)
      {
        var briefs = await LoadBriefs(logistics, config, 0, CancellationToken.None);
        if (briefs.IsError)
        {
          handler.Invoke(FSharpResult<FSharpList<TransactHistoryBundle>, AppHttpClientExtensions.HttpError>.NewError(briefs.ErrorValue));
          return null;
        }
        FSharpList<TransactionHistoryBrief> all = AppendBriefsAndReturn(hook, briefs.ResultValue);
        ErrorBookingFilter current = CreateFilterState(hook).Value;
        TransactionModule.transact(new SetFilterClosure { @this = CreateFilterState(hook), x = new ErrorBookingFilter(current.page, current.pageSize, trimAllTids(all).Length) });
      }
      ErrorBookingFilter filter = CreateFilterState(hook).Value;
      int[] tids = trimAllTids(CreateBriefsCacheState(hook).Value).Skip((filter.page - 1) * filter.pageSize).Take(filter.pageSize).ToArray();
      if (tids.Length == 0)
      {
        handler.Invoke(FSharpResult<FSharpList<TransactHistoryBundle>, AppHttpClientExtensions.HttpError>.NewOk(FSharpList<TransactHistoryBundle>.Empty));
        return null;
      }
      var queries = ListModule.OfArray(new[]
      {
        Query.NewExpandEx(ListModule.OfArray(new[]
        {
          Tuple.Create("Part", FSharpList<Query>.Empty),
          Tuple.Create("AccountNrFromNavigation", FSharpList<Query>.Empty),
          Tuple.Create("AccountNrToNavigation", FSharpList<Query>.Empty),
        })),
        Query.NewFilter("Tid in (" + string.Join(",", tids) + ")"),
      });
      var rows = await logistics.GetActions<ActionRow>(FSharpOption<ODataQueryContext<ActionRow>>.Some(new ODataQueryContext<ActionRow>(queries)), null, FSharpOption<bool>.Some(true), null, null);
      if (rows.IsError)
      {
        handler.Invoke(FSharpResult<FSharpList<TransactHistoryBundle>, AppHttpClientExtensions.HttpError>.NewError(rows.ErrorValue));
        return null;
      }
      FSharpList<ActionRow> actions = rows.ResultValue.Value;
      var bundles = tids.Select(tid => Tuple.Create(tid, ListModule.OfSeq(actions.Where(a => a.Tid == tid).Select(a => a.ToHistory()))))
        .Where(g => !g.Item2.IsEmpty)
        .Select(g => new BundleSplitter(config).Invoke(g));
      FSharpList<PartInfo> parts = ListModule.OfSeq(actions.Where(a => a.Part != null).Select(a => a.Part.ToPartInfo()).Distinct());
      var withParts = new BundlePartUpdater(new PartAttacher(parts));
      handler.Invoke(FSharpResult<FSharpList<TransactHistoryBundle>, AppHttpClientExtensions.HttpError>.NewOk(ListModule.OfSeq(bundles.Select(b => withParts.Invoke(b)))));
      return null;
    }

    /// <summary>One page (10000 rows) of the bookings from the sites' non-bookable cost centres,
    /// as briefs, newest transaction first.</summary>
    internal static async Task<FSharpResult<AppHttpClientExtensions.ODataResult<TransactionHistoryBrief>, AppHttpClientExtensions.HttpError>> LoadBriefs(
      LogisticsApi logistics, GeneralConfig config, int page, CancellationToken cancelToken)
    {
      FSharpList<string> clauses = ListModule.Map(AccountNrFromQuery.Instance, config.siteCostCenterConfigs);
      if (clauses.IsEmpty)
        return FSharpResult<AppHttpClientExtensions.ODataResult<TransactionHistoryBrief>, AppHttpClientExtensions.HttpError>.NewOk(
          new AppHttpClientExtensions.ODataResult<TransactionHistoryBrief>(FSharpOption<int>.Some(0), FSharpList<TransactionHistoryBrief>.Empty));
      var queries = ListModule.OfArray(new[]
      {
        Query.NewFilter(string.Join(" or ", clauses)),
        Query.NewOrderBy("Tid desc"),
        Query.NewSkip(page * 10000),
        Query.NewTake(10000),
      });
      var result = await logistics.GetActions<BriefRow>(FSharpOption<ODataQueryContext<BriefRow>>.Some(new ODataQueryContext<BriefRow>(queries)), null, null, null, FSharpOption<CancellationToken>.Some(cancelToken));
      if (result.IsError)
        return FSharpResult<AppHttpClientExtensions.ODataResult<TransactionHistoryBrief>, AppHttpClientExtensions.HttpError>.NewError(result.ErrorValue);
      return FSharpResult<AppHttpClientExtensions.ODataResult<TransactionHistoryBrief>, AppHttpClientExtensions.HttpError>.NewOk(
        new AppHttpClientExtensions.ODataResult<TransactionHistoryBrief>(result.ResultValue.Count, ListModule.Map(BriefRow.ToBrief, result.ResultValue.Value)));
    }

    /// <summary>The smart booker's general settings once they are loaded.</summary>
    internal static Task<GeneralConfig> GeneralConfigLoaded(IComponentHook hook)
    {
      IAdaptiveValue<LoadingState<GeneralConfig>> state = LanriNor.Client.Logistics.SmartBooker.Hooks.LoadGeneralConfig(hook, null, null);
      var done = new TaskCompletionSource<GeneralConfig>();
      IDisposable watch = null;
      watch = EvaluationCallbackExtensions.AddCallback(state, FuncConvert.FromAction<LoadingState<GeneralConfig>>(s =>
      {
        if (s.IsLoaded)
          done.TrySetResult(LanriNor.Client.Logistics.SmartBooker.Hooks.GeneralConfigValue(hook).GetValue(AdaptiveToken.Top));
      }));
      return done.Task.ContinueWith(t => { watch?.Dispose(); return t.Result; });
    }

    /// <summary>An /api/v1/Actions row as the server names it (the brief needs only its Tid).</summary>
    public sealed class BriefRow
    {
      public int Tid { get; set; }
      internal static readonly FSharpFunc<BriefRow, TransactionHistoryBrief> ToBrief = FuncConvert.FromFunc<BriefRow, TransactionHistoryBrief>(x => new TransactionHistoryBrief(x.Tid));
    }

    /// <summary>An /api/v1/Actions row with its cost centres and part, as the server names them.</summary>
    public sealed class ActionRow
    {
      public int Tid { get; set; }
      public int PartId { get; set; }
      public int Value { get; set; }
      public DateTime? DateStart { get; set; }
      public AccountRow AccountNrFromNavigation { get; set; }
      public AccountRow AccountNrToNavigation { get; set; }
      public PartRow Part { get; set; }

      internal TransactionHistory ToHistory() =>
        new TransactionHistory(Tid, PartId, Value, AccountRow.ToCostCenter(AccountNrToNavigation), AccountRow.ToCostCenter(AccountNrFromNavigation),
          DateStart.HasValue ? FSharpOption<DateTime>.Some(DateStart.Value) : null);
    }

    public sealed class AccountRow
    {
      public int Nr { get; set; }
      public int AccountTypeNr { get; set; }
      public string Caption { get; set; }
      public int SiteNr { get; set; }

      internal static FSharpOption<CostCenterRecord> ToCostCenter(AccountRow x) =>
        x == null ? null : FSharpOption<CostCenterRecord>.Some(new CostCenterRecord(x.Nr, x.AccountTypeNr, x.Caption, x.SiteNr));
    }

    public sealed class PartRow
    {
      public int Id { get; set; }
      public string Uid { get; set; }
      public int? Unr { get; set; }
      public string Descript { get; set; }
      public int WearPart { get; set; }

      internal PartInfo ToPartInfo() =>
        new PartInfo(Id, Uid == null ? null : FSharpOption<string>.Some(Uid), Unr.HasValue ? FSharpOption<int>.Some(Unr.Value) : null,
          Descript == null ? null : FSharpOption<string>.Some(Descript), WearPart);
    }
  }
}
