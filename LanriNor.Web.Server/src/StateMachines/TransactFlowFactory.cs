/*
 * Builds the function that runs one logistics transaction for a user. BuildTransactFlow wires
 * lookups and commands backed by the database and by configuration into a TransactFlowHandler.
 * That handler passes them all, together with the login name and the incoming unvalidated action,
 * to LogisticsTransaction.Implementations.transactFlow. Each nested class is an F# function object
 * that keeps its dependency in a field and forwards Invoke to one query, command or mapper. Every
 * database-backed function built here shares the same a.db context. The two mappers at the end
 * turn an error into a localized string and a result into a TransactResult; BuildTransactFlow does
 * not use them.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LT = LanriNor.Server.Logistics.LogisticsTransaction.Domain;

namespace StateMachines
{
  using LanriNor.Server.Logistics;
  using LanriNor.Share.LogisticsTransaction;
  using LogisticsTransaction = LanriNor.Server.Logistics.LogisticsTransaction;

  internal static class TransactFlowFactory
  {
    /// <summary>
    /// Nothing runs at build time: queries, configuration reads and saves happen only when the
    /// returned function is invoked with an action. Of userInfo, only Name is read. Because every
    /// function receives the same a.db, all reads and writes of one flow go through one data
    /// context.
    /// </summary>
    internal static FSharpFunc<LT.UnValidatedAction, Task<FSharpResult<int, LT.TrasactError>>> BuildTransactFlow(
      LogisticsTransactHandler a,
      UserInfo<
        int,
        string,
        string[],
        string[]>
        userInfo,
      Microsoft.Extensions.Configuration.IConfiguration config)
    {
      string loginUser = userInfo.Name;
      // This object and the CostCenterNrLookup built below for getAction are separate instances,
      // but both call the same getCostCenter query.
      var getCostCenter =
        new CostCenterLookup(a.db);
      // The configuration key is read again on each invocation rather than captured here. If the
      // key is missing, ConfigurationBinder.GetValue returns null.
      var getUnderStockCorrectionCostCenterName =
        new UnderStockCostCenterNameGetter(config);
      var getSpentCostCenterName =
        new SpentCostCenterNameGetter(config);
      // The base type OptimizedClosures.FSharpFunc lets this object be stored as the curried int
      // -> int -> string type the handler expects. F# callers can still supply all three arguments
      // at once without building intermediate closures.
      var getOrCreateCostCenter =
        // int -> int -> string -> FSharpResult<CostCenter, exn>
        new GetOrCreateCostCenterFunc(a.db);
      var getSitePart =
        new SitePartLookup(a.db);
      var getAction =
        new ActionLookup(
          a.db,
          new CostCenterNrLookup(a.db));
      // The handler holds no state, so one static instance is shared by every flow.
      var doTransact =
        TransactBundleHandler.Instance;
      var saveNewActions =
        new SaveNewActionsFunc(a.db);
      var saveOrSitePartCuos =
        new SaveSitePartsFunc(a.db);

      // Arguments bind by position. The two name getters have the same type, FSharpFunc<Unit,
      // string>, so swapping them would still compile but would swap the two configuration keys.
      return new TransactFlowHandler(
         loginUser,
         getCostCenter,
         getUnderStockCorrectionCostCenterName,
         getSpentCostCenterName,
         getOrCreateCostCenter,
         getSitePart,
         getAction,
         doTransact,
         saveNewActions,
         saveOrSitePartCuos);
    }

    [Serializable]
    internal sealed class CostCenterLookup :
      FSharpFunc<int, FSharpOption<LT.CostCenter>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public WTDataContext db;
      [DebuggerNonUserCode] internal CostCenterLookup(WTDataContext db) => this.db = db;
      /// <summary>
      /// Passes the data context and the cost-center number to the query unchanged.
      /// </summary>
      public override FSharpOption<LT.CostCenter> Invoke(int nr) =>
        LogisticsTransaction.Queries.getCostCenter(db, nr);
    }

    [Serializable]
    internal sealed class UnderStockCostCenterNameGetter :
      FSharpFunc<Unit, string>
    {
      public Microsoft.Extensions.Configuration.IConfiguration config;
      [DebuggerNonUserCode] internal UnderStockCostCenterNameGetter(Microsoft.Extensions.Configuration.IConfiguration config) => this.config = config;
      /// <summary>
      /// The Unit argument only satisfies the F# function shape and is ignored.
      /// </summary>
      public override string Invoke(Unit _arg1) =>
        Microsoft.Extensions.Configuration.ConfigurationBinder.GetValue<string>(
          config,
          "WTSettings:UnderStockCostCenterName");
    }

    [Serializable]
    internal sealed class SpentCostCenterNameGetter :
      FSharpFunc<Unit, string>
    {
      public Microsoft.Extensions.Configuration.IConfiguration config;
      [DebuggerNonUserCode] internal SpentCostCenterNameGetter(Microsoft.Extensions.Configuration.IConfiguration config) => this.config = config;
      /// <summary>
      /// Same pattern as the under-stock getter, but it reads a different key.
      /// </summary>
      public override string Invoke(Unit _arg2) =>
        Microsoft.Extensions.Configuration.ConfigurationBinder.GetValue<string>(
          config,
          "WTSettings:SpentCostCenterName");
    }

    [Serializable]
    internal sealed class GetOrCreateCostCenterFunc :
      OptimizedClosures.FSharpFunc<int, int, string, FSharpResult<LT.CostCenter, Exception>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public WTDataContext db;
      [DebuggerNonUserCode]
      internal GetOrCreateCostCenterFunc(WTDataContext db) => this.db = db;

      /// <summary>
      /// Any failure arrives as an Exception in the Error case of the F# Result rather than being
      /// thrown here.
      /// </summary>
      public override FSharpResult<LT.CostCenter, Exception> Invoke(int siteNr, int accountTypeNr, string caption) =>
        LogisticsTransaction.Commands.getOrCreateCostCenter(db, siteNr, accountTypeNr, caption);
    }

    [Serializable]
    internal sealed class SitePartLookup :
      FSharpFunc<Tuple<int, int>, Task<FSharpOption<LT.SitePart>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public WTDataContext db;
      [DebuggerNonUserCode]
      internal SitePartLookup(WTDataContext db) => this.db = db;
      /// <summary>
      /// F# hands a tupled argument over as a System.Tuple. Item1 is the site number and Item2 the
      /// part id, so (3, 42) queries site 3, part 42.
      /// </summary>
      public override Task<FSharpOption<LT.SitePart>> Invoke(Tuple<int, int> tupledArg)
      {
        int siteNr = tupledArg.Item1;
        int partId = tupledArg.Item2;
        return LogisticsTransaction.Queries.getSitePart(db, siteNr, partId);
      }
    }

    /// <summary>
    /// Behaves the same as CostCenterLookup. An instance of it is injected into ActionLookup as
    /// that lookup's cost-center resolver.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterNrLookup :
      FSharpFunc<int, FSharpOption<LT.CostCenter>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public WTDataContext db;
      [DebuggerNonUserCode] internal CostCenterNrLookup(WTDataContext db) => this.db = db;
      public override FSharpOption<LT.CostCenter> Invoke(int nr) => LogisticsTransaction.Queries.getCostCenter(db, nr);
    }

    [Serializable]
    internal sealed class ActionLookup :
      OptimizedClosures.FSharpFunc<int, int, FSharpOption<LT.Action>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public WTDataContext db;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<int, FSharpOption<LT.CostCenter>> getCostCenter;
      [DebuggerNonUserCode]
      internal ActionLookup(WTDataContext db, FSharpFunc<int, FSharpOption<LT.CostCenter>> getCostCenter)
      {
        this.db = db;
        this.getCostCenter = getCostCenter;
      }
      /// <summary>
      /// Passes the injected getCostCenter to the query so that cost centers can be resolved during
      /// the action lookup. As a two-argument optimized closure, it also fits the curried int -&gt;
      /// int field type of the handler.
      /// </summary>
      public override FSharpOption<LT.Action> Invoke(int commisonNr, int partId) =>
        LogisticsTransaction.Queries.getAction(db, getCostCenter, commisonNr, partId);
    }

    [Serializable]
    internal sealed class TransactBundleHandler :
      FSharpFunc<LT.TransactBundle, FSharpResult<LT.TransactBundle, LT.TrasactError>>
    {
      [DebuggerNonUserCode]
      internal TransactBundleHandler() { }
      /// <summary>
      /// Needs no database; the bundle alone is passed to doTransact.
      /// </summary>
      public override FSharpResult<LT.TransactBundle, LT.TrasactError> Invoke(LT.TransactBundle bundle) =>
        LogisticsTransaction.Implementations.doTransact(bundle);
      internal static readonly TransactBundleHandler Instance = new TransactBundleHandler();
    }

    [Serializable]
    internal sealed class SaveNewActionsFunc :
      FSharpFunc<FSharpList<LT.Action>, int>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public WTDataContext db;
      [DebuggerNonUserCode] internal SaveNewActionsFunc(WTDataContext db) => this.db = db;
      /// <summary>
      /// Returns the int from saveNewActions without any further processing.
      /// </summary>
      public override int Invoke(FSharpList<LT.Action> actions) =>
        LogisticsTransaction.Commands.saveNewActions(db, actions);
    }

    [Serializable]
    internal sealed class SaveSitePartsFunc :
      FSharpFunc<FSharpList<LT.SitePart>, FSharpResult<Unit, LT.TrasactError>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public WTDataContext db;
      [DebuggerNonUserCode] internal SaveSitePartsFunc(WTDataContext db) => this.db = db;
      /// <summary>
      /// Returns Ok unit, or a TrasactError in the Error case, straight from the saveSiteParts
      /// command.
      /// </summary>
      public override FSharpResult<Unit, LT.TrasactError> Invoke(FSharpList<LT.SitePart> siteParts) =>
        LogisticsTransaction.Commands.saveSiteParts(db, siteParts);
    }

    /// <summary>
    /// A closure over the dependencies that BuildTransactFlow wired. Each call reuses the same
    /// captured functions, and only the action changes between calls.
    /// </summary>
    [Serializable]
    internal sealed class TransactFlowHandler :
      FSharpFunc<LT.UnValidatedAction, Task<FSharpResult<int, LT.TrasactError>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public string loginUser;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<int, FSharpOption<LT.CostCenter>> getCostCenter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Unit, string> getUnderStockCorrectionCostCenterName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Unit, string> getSpentCostCenterName;
      /// <summary>
      /// Typed as fully curried. The stored GetOrCreateCostCenterFunc satisfies this type through
      /// its OptimizedClosures base, and getAction below works the same way with two arguments.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpResult<LT.CostCenter, Exception>>>> getOrCreateCostCenter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Tuple<int, int>, Task<FSharpOption<LT.SitePart>>> getSitePart;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<int, FSharpFunc<int, FSharpOption<LT.Action>>> getAction;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<LT.TransactBundle, FSharpResult<LT.TransactBundle, LT.TrasactError>> doTransact;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<FSharpList<LT.Action>, int> saveNewActions;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<FSharpList<LT.SitePart>, FSharpResult<Unit, LT.TrasactError>> saveOrSitePartCuos;
      [DebuggerNonUserCode]
      internal TransactFlowHandler(string loginUser, FSharpFunc<int, FSharpOption<LT.CostCenter>> getCostCenter, FSharpFunc<Unit, string> getUnderStockCorrectionCostCenterName, FSharpFunc<Unit, string> getSpentCostCenterName, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpResult<LT.CostCenter, Exception>>>> getOrCreateCostCenter, FSharpFunc<Tuple<int, int>, Task<FSharpOption<LT.SitePart>>> getSitePart, FSharpFunc<int, FSharpFunc<int, FSharpOption<LT.Action>>> getAction, FSharpFunc<LT.TransactBundle, FSharpResult<LT.TransactBundle, LT.TrasactError>> doTransact, FSharpFunc<FSharpList<LT.Action>, int> saveNewActions, FSharpFunc<FSharpList<LT.SitePart>, FSharpResult<Unit, LT.TrasactError>> saveOrSitePartCuos)
      {
        this.loginUser = loginUser;
        this.getCostCenter = getCostCenter;
        this.getUnderStockCorrectionCostCenterName = getUnderStockCorrectionCostCenterName;
        this.getSpentCostCenterName = getSpentCostCenterName;
        this.getOrCreateCostCenter = getOrCreateCostCenter;
        this.getSitePart = getSitePart;
        this.getAction = getAction;
        this.doTransact = doTransact;
        this.saveNewActions = saveNewActions;
        this.saveOrSitePartCuos = saveOrSitePartCuos;
      }
      /// <summary>
      /// The Task from transactFlow is returned directly without being awaited here. Its result is
      /// either Ok with an int or Error with a TrasactError.
      /// </summary>
      public override Task<FSharpResult<int, LT.TrasactError>> Invoke(LT.UnValidatedAction unValidAction) =>
        LogisticsTransaction.Implementations.transactFlow(
            loginUser,
            getCostCenter,
            getUnderStockCorrectionCostCenterName,
            getSpentCostCenterName,
            getOrCreateCostCenter,
            getSitePart,
            getAction,
            doTransact,
            saveNewActions,
            saveOrSitePartCuos,
            unValidAction);
    }

    [Serializable]
    internal sealed class ErrorMessageMapper : FSharpFunc<LT.TrasactError, string>
    {

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Fun.Blazor.I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal ErrorMessageMapper(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      public override string Invoke(LT.TrasactError error)
      {
        return LanriNor.Server.Logistics.LogisticsTransaction.Dtos.toDomainError(this.i18n, error);
      }
    }

    /// <summary>
    /// Keeps the originating action DTO and an optional tid, which may be None, and combines them
    /// with a result through Dtos.toTransactResult.
    /// </summary>
    [Serializable]
    internal sealed class TransactResultMapper : FSharpFunc<FSharpResult<int, string>, TransactResult>
    {
      public UnValidatedActionDto action;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<int> tid;

      [DebuggerNonUserCode]
      internal TransactResultMapper(UnValidatedActionDto action, FSharpOption<int> tid)
      {
        this.action = action;
        this.tid = tid;
      }

      /// <summary>
      /// Receives Ok with an int or Error with a string, typically after errors have been mapped to
      /// text. The generic argument string matches the error type of that result.
      /// </summary>
      public override TransactResult Invoke(FSharpResult<int, string> _arg1)
      {
        return LanriNor.Server.Logistics.LogisticsTransaction.Dtos.toTransactResult<string>(this.action, this.tid, _arg1);
      }
    }

  }
}
