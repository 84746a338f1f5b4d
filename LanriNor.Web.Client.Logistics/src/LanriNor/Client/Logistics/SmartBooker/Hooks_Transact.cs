/*
 * Turns the articles chosen for booking into booking transactions and keeps the shared booking
 * state up to date while the bookings run. A RoleActionAccountDetail supplies the action type and
 * the from and to accounts, and CreateUnvalidatedTransaction builds the main UnValidatedActionDto
 * from it. The per-article closures may add a correction booking before it, or a booking to the
 * spent cost center after it, or redirect its destination to a site cost center. Each result is
 * wrapped as ReadyForTransact, or as ShouldIgnore with translated reasons. Other closures filter
 * by excluded part ids, turn results into log lines, set the transacting flag and clear the logs
 * before a run, append logs inside an adaptive transaction, and reset the flag afterwards,
 * clearing the article stores only on success.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using LanriNor.Share.LogisticsTransaction;

namespace LanriNor.Client.Logistics.SmartBooker {
  [AutoOpen]
  public static partial class Hooks_Transact {
    /// <summary>
    /// Builds the main booking for one part, with the action type and both accounts taken from the
    /// transaction and Value set to amount. The first and last three constructor positions are
    /// null, so later copies pass them through unchanged.
    /// </summary>
    internal static UnValidatedActionDto CreateUnvalidatedTransaction(FSharpOption<string> user, FSharpOption<string> reason, IShareStore store, RoleActionAccountDetail transaction, int partId, int amount) {
      // An explicit user name wins; with None, the name comes from the current user held in the
      // store.
      string userName = user != null ? user.Value : LanriNor.Client.Components.Stores.GetCurrentUser(store).Name;
      // A missing reason becomes an empty text through DefaultArg, so Text is never null here.
      return new UnValidatedActionDto(
        null,
        partId,
        transaction.actionType.Nr,
        transaction.accountFrom.Nr,
        transaction.accountTo.Nr,
        amount,
        userName,
        Operators.DefaultArg(reason, ""),
        null,
        null,
        null
      );
    }

    /// <summary>
    /// Returns a closure that keeps only articles whose assemblyNr is present and equal to nr. The
    /// order of the input list is kept.
    /// </summary>
    internal static FSharpFunc<FSharpList<Article>, FSharpList<Article>> CreateArticleNrFilter(int nr) {
      return new Hooks_Transact.ArticleNrFilter(nr);
    }

    /// <summary>
    /// Does a linear scan of the F# list and stops at the first match. An empty list gives false.
    /// </summary>
    internal static bool ContainsPartId<T>(int value, T e, FSharpList<int> xs1) {
      for (FSharpList<int> rest = xs1; !rest.IsEmpty; rest = rest.Tail) {
        if (value == rest.Head) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Checks part ids in the same way as ContainsPartId. ExcludedBookingItemFilter uses it for
    /// ready bookings and ContainsPartId for ignored ones.
    /// </summary>
    internal static bool ContainsPartIdChecked<T>(int value, T e, FSharpList<int> xs1) {
      for (FSharpList<int> rest = xs1; !rest.IsEmpty; rest = rest.Tail) {
        if (value == rest.Head) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Continuation for loading the general config. It turns the optional config into a Result and
    /// completes the task source that a caller awaits.
    /// </summary>
    internal sealed class ConfigLoadContinuation: FSharpFunc<FSharpOption<GeneralConfig>, Unit> {
      public Fun.Blazor.I18n.I18n I18n;
      public TaskCompletionSource<FSharpResult<GeneralConfig, string>> generalConfigTCS;

      internal ConfigLoadContinuation(Fun.Blazor.I18n.I18n i18n, TaskCompletionSource<FSharpResult<GeneralConfig, string>> generalConfigTCS) {
        this.I18n = i18n;
        this.generalConfigTCS = generalConfigTCS;
      }

      /// <summary>
      /// Some completes with Ok and the config. None completes with Error and the translated
      /// message about sites lacking a cost center. SetResult throws if the source is already
      /// completed, so each instance may run only once.
      /// </summary>
      public override Unit Invoke(FSharpOption<GeneralConfig> config) {
        if (config != null) {
          generalConfigTCS.SetResult(FSharpResult<GeneralConfig, string>.NewOk(config.Value));
          return null;
        }
        generalConfigTCS.SetResult(FSharpResult<GeneralConfig, string>.NewError(Hooks_Transact.Translate(I18n, "Widgets.Logistics.GeneralConfig.NotAllSitesAreConfiguredWithMustCostCenter")));
        return null;
      }
    }

    /// <summary>
    /// Holds the i18n and the validation task source, so that a failed site check can complete the
    /// task with an Error.
    /// </summary>
    internal sealed class ConfigValidationFailure {
      public Fun.Blazor.I18n.I18n i18n;
      public TaskCompletionSource<FSharpResult<Unit, string>> configValidationTCS;

      public ConfigValidationFailure(Fun.Blazor.I18n.I18n i18n, TaskCompletionSource<FSharpResult<Unit, string>> configValidationTCS) {
        this.i18n = i18n;
        this.configValidationTCS = configValidationTCS;
      }

      /// <summary>
      /// Completes the validation task with the same translated cost-center message that
      /// ConfigLoadContinuation uses for a missing config.
      /// </summary>
      internal void Invoke() {
        configValidationTCS.SetResult(FSharpResult<Unit, string>.NewError(Hooks_Transact.Translate(i18n, "Widgets.Logistics.GeneralConfig.NotAllSitesAreConfiguredWithMustCostCenter")));
      }
    }

    /// <summary>
    /// Turns a boolean check result into completion of the validation task source.
    /// </summary>
    internal sealed class ValidationResultHandler: FSharpFunc<bool, Unit> {
      public TaskCompletionSource<FSharpResult<Unit, string>> configValidationTCS;

      internal ValidationResultHandler(TaskCompletionSource<FSharpResult<Unit, string>> configValidationTCS) {
        this.configValidationTCS = configValidationTCS;
      }

      /// <summary>
      /// True completes the task with Ok. False does nothing, so the task stays pending until
      /// something else completes it, for example ConfigValidationFailure.Invoke.
      /// </summary>
      public override Unit Invoke(bool x) {
        if (x) {
          configValidationTCS.SetResult(FSharpResult<Unit, string>.NewOk(null));
          return null;
        }
        return null;
      }
    }

    /// <summary>
    /// Predicate that selects the cost-center config entry whose siteNr equals the captured site
    /// number.
    /// </summary>
    internal sealed class SiteNrMatcher: FSharpFunc<SiteCostCenterConfig, bool> {
      public int siteNr;

      internal SiteNrMatcher(int siteNr) {
        this.siteNr = siteNr;
      }

      public override bool Invoke(SiteCostCenterConfig x) {
        return x.siteNr == siteNr;
      }
    }

    /// <summary>
    /// One step of an OData filter string. It appends the builder's operator and then the clause in
    /// parentheses to the shared StringBuilder.
    /// </summary>
    internal sealed class AndFilterClause {
      public ODataAndFilterBuilder<object> Builder;
      public string x;

      public AndFilterClause(ODataAndFilterBuilder<object> builder, string x) {
        Builder = builder;
        this.x = x;
      }

      internal StringBuilder Invoke(StringBuilder sb) {
        // A null or empty clause leaves the builder unchanged, so no operator is added before an
        // empty pair of parentheses.
        if (string.IsNullOrEmpty(x)) {
          return sb;
        }
        return sb.Append(Builder.Operator).Append("(").Append(x).Append(")");
      }
    }

    /// <summary>
    /// Builds the two-clause OData filter for one part: an account clause followed by a part id
    /// clause, each joined with the builder's operator.
    /// </summary>
    internal sealed class PartFilterBuilder {
      public RoleActionAccountDetail transaction;
      public int partId;
      public ODataAndFilterBuilder<object> Builder;

      public PartFilterBuilder(RoleActionAccountDetail transaction, int partId, ODataAndFilterBuilder<object> builder) {
        this.transaction = transaction;
        this.partId = partId;
        Builder = builder;
      }

      internal StringBuilder Invoke(StringBuilder sb) {
        // The value compared with AccountNrFrom is the transaction's destination account. For
        // accountTo.Nr 12 the clause is "AccountNrFrom eq 12".
        string accountFilter = $"AccountNrFrom eq {transaction.accountTo.Nr}";
        // Wraps the account clause in a FilterCombinator and runs it on sb, so the account clause
        // lands before the part clause.
        Fun.OData.Query.DslCE.Internal.FilterCombinator func = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new Hooks_Transact.AndFilterClause(Builder, accountFilter).Invoke);
        StringBuilder arg = func.Invoke(sb);
        // For partId 40 this adds "(PartId eq 40)" after the operator, giving "…(AccountNrFrom eq
        // 12)…(PartId eq 40)" in total.
        string text = $"PartId eq {partId}";
        if (string.IsNullOrEmpty(text)) {
          return arg;
        }
        return arg.Append(Builder.Operator).Append("(").Append(text).Append(")");
      }
    }

    /// <summary>
    /// Predicate that matches an article to an assembly number. Articles without an assemblyNr
    /// never match.
    /// </summary>
    internal sealed class ArticleNrMatcher: FSharpFunc<Article, bool> {
      public int nr;

      internal ArticleNrMatcher(int nr) {
        this.nr = nr;
      }

      public override bool Invoke(Article a) {
        FSharpOption<int> assemblyNr = a.assemblyNr;
        if (assemblyNr != null) {
          return nr == assemblyNr.Value;
        }
        return false;
      }
    }

    /// <summary>
    /// Closure form of the assembly-number filter, returned by CreateArticleNrFilter.
    /// </summary>
    internal sealed class ArticleNrFilter: FSharpFunc<FSharpList<Article>, FSharpList<Article>> {
      public int nr;

      internal ArticleNrFilter(int nr) {
        this.nr = nr;
      }

      public override FSharpList<Article> Invoke(FSharpList<Article> articles) {
        // ListModule.Filter builds a new list and leaves the captured list untouched.
        return ListModule.Filter(new Hooks_Transact.ArticleNrMatcher(nr), articles);
      }
    }

    /// <summary>
    /// Yields the bookings for one article in the order they must run. If the amount is more than
    /// what is available, it first books the shortage in, then books the main transaction, and for
    /// wear parts it then forwards the same amount to the spent cost center. Because this is an
    /// iterator, nothing, including the store lookup for the user, runs until the sequence is
    /// enumerated.
    /// </summary>
    private static IEnumerable<TransactData> ArticleTransactSequence(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig, Article article)
    {
      // Shortage path. For amount 10 and available 7 it yields an action type 5 booking of 3, then
      // the main booking of 10, then for a wear part an action type 11 booking of 10.
      if (article.amount > article.available)
      {
        UnValidatedActionDto tran0 = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        int num = article.amount - article.available;
        // The correction moves the shortage from the site's not-bookable cost center into the
        // transaction's source account, so that the source holds enough when the main booking
        // follows.
        yield return TransactData.NewReadyForTransact(new UnValidatedActionDto(tran0.Tid, tran0.PartId, 5, siteCostCenterConfig.costCenterNotBookable, transaction.accountFrom.Nr, num, tran0.UserName, tran0.Text, tran0.AddressNr, tran0.CommissionNr, tran0.Price));
        yield return TransactData.NewReadyForTransact(tran0);
        // Only wearPart equal to 1 triggers the forward. Any other value stops after the main
        // booking.
        if (article.part.wearPart == 1)
        {
          // The forward runs from the destination account to costCenterSpent with the main
          // booking's Value, so the full booked amount moves on, not only the shortage.
          yield return TransactData.NewReadyForTransact(new UnValidatedActionDto(tran0.Tid, tran0.PartId, 11, transaction.accountTo.Nr, siteCostCenterConfig.costCenterSpent, tran0.Value, tran0.UserName, tran0.Text, tran0.AddressNr, tran0.CommissionNr, tran0.Price));
        }
      }
      else
      {
        // Enough stock: no correction, just the main booking and, for wear parts, the same forward
        // to costCenterSpent.
        UnValidatedActionDto tran = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        yield return TransactData.NewReadyForTransact(tran);
        if (article.part.wearPart == 1)
        {
          yield return TransactData.NewReadyForTransact(new UnValidatedActionDto(tran.Tid, tran.PartId, 11, transaction.accountTo.Nr, siteCostCenterConfig.costCenterSpent, tran.Value, tran.UserName, tran.Text, tran.AddressNr, tran.CommissionNr, tran.Price));
        }
      }
    }

    /// <summary>
    /// Captures the booking context so that ArticleTransactSequence can be applied per article, for
    /// example through a collect over the article list.
    /// </summary>
    internal sealed class ArticleTransactSequenceFactory : FSharpFunc<Article, IEnumerable<TransactData>>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal ArticleTransactSequenceFactory(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      /// <summary>
      /// Returns the lazy sequence without running it. The user name and translations are resolved
      /// only when the sequence is enumerated.
      /// </summary>
      public override IEnumerable<TransactData> Invoke(Article article)
      {
        return Hooks_Transact.ArticleTransactSequence(user, transaction, reason, store, siteCostCenterConfig, article);
      }
    }

    /// <summary>
    /// Correction variant of the booking sequence. A shortage is filled in two steps through the
    /// tool store before the main booking. A wear part with a shortage is not booked at all.
    /// </summary>
    private static IEnumerable<TransactData> CorrectionTransactSequence(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig, Article article)
    {
      if (article.amount > article.available)
      {
        // A wear part with too little stock yields one ShouldIgnore with a fixed, untranslated
        // English reason and ends the sequence, so no booking is produced for it.
        if (article.part.wearPart == 1)
        {
          yield return TransactData.NewShouldIgnore(article, FSharpList<string>.Cons("from machine' to 'to machine' => are enough amount in the 'from costcenter'? => no => is the item wearpart = 1 => yes => do nothing", FSharpList<string>.Empty));
          yield break;
        }

        // The main booking is built first so the correction bookings can copy its user, text and
        // null fields.
        UnValidatedActionDto tran = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        // For amount 8 and available 5, the corrections below each move 3, and the main booking
        // then moves 8.
        int correctionAmount = article.amount - article.available;
        // First step: action type 5 moves the shortage from the not-bookable cost center into the
        // tool store.
        yield return TransactData.NewReadyForTransact(new UnValidatedActionDto(tran.Tid, tran.PartId, 5, siteCostCenterConfig.costCenterNotBookable, siteCostCenterConfig.costCenterToolStore, correctionAmount, tran.UserName, tran.Text, tran.AddressNr, tran.CommissionNr, tran.Price));
        // Second step: action type 1 moves the same shortage from the tool store into the source
        // account. It must come after the first step, or the tool store would lack the amount.
        yield return TransactData.NewReadyForTransact(new UnValidatedActionDto(tran.Tid, tran.PartId, 1, siteCostCenterConfig.costCenterToolStore, transaction.accountFrom.Nr, correctionAmount, tran.UserName, tran.Text, tran.AddressNr, tran.CommissionNr, tran.Price));
        // The main booking comes last, once the source account holds the full amount.
        yield return TransactData.NewReadyForTransact(tran);
      }
      else
      {
        // Enough stock: only the main booking is produced.
        yield return TransactData.NewReadyForTransact(Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount));
      }
    }

    /// <summary>
    /// Captures the booking context for CorrectionTransactSequence, one lazy sequence per article.
    /// </summary>
    internal sealed class CorrectionTransactSequenceFactory : FSharpFunc<Article, IEnumerable<TransactData>>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal CorrectionTransactSequenceFactory(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override IEnumerable<TransactData> Invoke(Article article)
      {
        return Hooks_Transact.CorrectionTransactSequence(user, transaction, reason, store, siteCostCenterConfig, article);
      }
    }

    /// <summary>
    /// Like ArticleTransactSequence without the wear-part forward. When the stock falls short, an
    /// action type 5 booking from the not-bookable cost center is produced first, then the main
    /// booking.
    /// </summary>
    private static IEnumerable<TransactData> SimpleTransactSequence(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig, Article article)
    {
      if (article.amount > article.available)
      {
        UnValidatedActionDto tran = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        // Shortage is amount minus available. For amount 6 and available 2, the correction books 4
        // and the main booking books 6.
        int num = article.amount - article.available;
        yield return TransactData.NewReadyForTransact(new UnValidatedActionDto(tran.Tid, tran.PartId, 5, siteCostCenterConfig.costCenterNotBookable, transaction.accountFrom.Nr, num, tran.UserName, tran.Text, tran.AddressNr, tran.CommissionNr, tran.Price));
        yield return TransactData.NewReadyForTransact(tran);
      }
      else
      {
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        yield return TransactData.NewReadyForTransact(unValidatedActionDto);
      }
    }

    /// <summary>
    /// Captures the booking context for SimpleTransactSequence.
    /// </summary>
    internal sealed class SimpleTransactSequenceFactory : FSharpFunc<Article, IEnumerable<TransactData>>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal SimpleTransactSequenceFactory(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override IEnumerable<TransactData> Invoke(Article article)
      {
        return Hooks_Transact.SimpleTransactSequence(user, transaction, reason, store, siteCostCenterConfig, article);
      }
    }

    /// <summary>
    /// Maps each article to a single ready booking whose destination is replaced with the site's
    /// inspection cost center. Action type, source and amount stay as the transaction gives them.
    /// </summary>
    internal sealed class ArticleTransactMapper : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal ArticleTransactMapper(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override TransactData Invoke(Article article)
      {
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        return TransactData.NewReadyForTransact(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, unValidatedActionDto.ActionTypeNr, unValidatedActionDto.AccountNrFrom, siteCostCenterConfig.costCenterInspection, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
      }
    }

    /// <summary>
    /// Maps an article to one booking after two skip checks. The part's wearPart value then decides
    /// whether the destination is switched to the tool store.
    /// </summary>
    internal sealed class ArticleTransactMapperWithChecks : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public Fun.Blazor.I18n.I18n i18n;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal ArticleTransactMapperWithChecks(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, Fun.Blazor.I18n.I18n i18n, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.i18n = i18n;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override TransactData Invoke(Article article)
      {
        // Consumable is checked before untracked, so an article that is both gets only the
        // consumable reason.
        if (Hooks_Transact.IsConsumable(article))
        {
          return TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.IgnoredBecauseConsumable"), FSharpList<string>.Empty));
        }

        if (Hooks_Transact.IsUntracked(article))
        {
          return TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.IgnoredBecauseUnTracked"), FSharpList<string>.Empty));
        }

        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        // Only the first of the three outcomes from ClassifyFromOne redirects the booking to
        // costCenterToolStore. The other two keep the transaction's own destination.
        FSharpChoice<Unit, Unit, Unit> kind = Utils.ClassifyFromOne(article.part.wearPart);
        if (kind.IsChoice1Of3)
        {
          return TransactData.NewReadyForTransact(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, unValidatedActionDto.ActionTypeNr, unValidatedActionDto.AccountNrFrom, siteCostCenterConfig.costCenterToolStore, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
        }

        return TransactData.NewReadyForTransact(unValidatedActionDto);
      }
    }

    /// <summary>
    /// Same skip checks as ArticleTransactMapperWithChecks, but the booking always keeps the
    /// transaction's destination and no cost center is involved.
    /// </summary>
    internal sealed class ArticleTransactMapperChecked : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public Fun.Blazor.I18n.I18n i18n;

      internal ArticleTransactMapperChecked(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, Fun.Blazor.I18n.I18n i18n)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.i18n = i18n;
      }

      public override TransactData Invoke(Article article)
      {
        if (Hooks_Transact.IsConsumable(article))
        {
          return TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.IgnoredBecauseConsumable"), FSharpList<string>.Empty));
        }

        if (Hooks_Transact.IsUntracked(article))
        {
          return TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.IgnoredBecauseUnTracked"), FSharpList<string>.Empty));
        }

        return TransactData.NewReadyForTransact(Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount));
      }
    }

    /// <summary>
    /// One of the per-state mappers used by ToolListTransactMapper. It redirects the booking's
    /// destination to costCenterInspection.
    /// </summary>
    internal sealed class StockCostCenterMapper : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal StockCostCenterMapper(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override TransactData Invoke(Article x)
      {
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, x.part.Id, x.amount);
        return TransactData.NewReadyForTransact(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, unValidatedActionDto.ActionTypeNr, unValidatedActionDto.AccountNrFrom, siteCostCenterConfig.costCenterInspection, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
      }
    }

    /// <summary>
    /// Predicate that keeps articles whose assemblyNr equals the tool list's assembly number.
    /// Articles without an assemblyNr are dropped.
    /// </summary>
    internal sealed class ToolNrMatcher : FSharpFunc<Article, bool>
    {
      public ToolList toolList;

      internal ToolNrMatcher(ToolList toolList)
      {
        this.toolList = toolList;
      }

      public override bool Invoke(Article a)
      {
        FSharpOption<int> assemblyNr = a.assemblyNr;
        if (assemblyNr != null)
        {
          return (toolList.assemblyRef.NrValue == assemblyNr.Value);
        }

        return false;
      }
    }

    /// <summary>
    /// Redirects to costCenterInspection. ToolListTransactMapper uses it when ClassifyFromTwo
    /// returns its second outcome and PartitionArticles returns Some.
    /// </summary>
    internal sealed class StockCostCenterMapperAlt : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal StockCostCenterMapperAlt(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override TransactData Invoke(Article x)
      {
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, x.part.Id, x.amount);
        return TransactData.NewReadyForTransact(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, unValidatedActionDto.ActionTypeNr, unValidatedActionDto.AccountNrFrom, siteCostCenterConfig.costCenterInspection, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
      }
    }

    /// <summary>
    /// Redirects to costCenterRackStore. ToolListTransactMapper uses it when ClassifyFromTwo
    /// returns its second outcome and PartitionArticles returns None.
    /// </summary>
    internal sealed class ProfitCostCenterMapper : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal ProfitCostCenterMapper(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override TransactData Invoke(Article x)
      {
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, x.part.Id, x.amount);
        return TransactData.NewReadyForTransact(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, unValidatedActionDto.ActionTypeNr, unValidatedActionDto.AccountNrFrom, siteCostCenterConfig.costCenterRackStore, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
      }
    }

    /// <summary>
    /// Redirects to costCenterInspection. ToolListTransactMapper uses it for the first stock-state
    /// outcome when a partition exists, and only on the partition's first list.
    /// </summary>
    internal sealed class DefaultCostCenterMapper : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal DefaultCostCenterMapper(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override TransactData Invoke(Article x)
      {
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, x.part.Id, x.amount);
        return TransactData.NewReadyForTransact(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, unValidatedActionDto.ActionTypeNr, unValidatedActionDto.AccountNrFrom, siteCostCenterConfig.costCenterInspection, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
      }
    }

    /// <summary>
    /// Redirects to costCenterToolStore. ToolListTransactMapper uses it for the first stock-state
    /// outcome when PartitionArticles returns None.
    /// </summary>
    internal sealed class InCostCenterMapper : FSharpFunc<Article, TransactData>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal InCostCenterMapper(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override TransactData Invoke(Article x)
      {
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, x.part.Id, x.amount);
        return TransactData.NewReadyForTransact(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, unValidatedActionDto.ActionTypeNr, unValidatedActionDto.AccountNrFrom, siteCostCenterConfig.costCenterToolStore, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
      }
    }

    /// <summary>
    /// Books all articles that belong to one tool list. The tool list's stock state and whether the
    /// articles can be partitioned choose the destination cost center.
    /// </summary>
    internal sealed class ToolListTransactMapper : FSharpFunc<ToolList, FSharpList<TransactData>>
    {
      public FSharpOption<string> user;

      public RoleActionAccountDetail transaction;

      public FSharpOption<string> reason;

      public FSharpList<Article> articles;

      public IShareStore store;

      public SiteCostCenterConfig siteCostCenterConfig;

      internal ToolListTransactMapper(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, FSharpList<Article> articles, IShareStore store, SiteCostCenterConfig siteCostCenterConfig)
      {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.articles = articles;
        this.store = store;
        this.siteCostCenterConfig = siteCostCenterConfig;
      }

      public override FSharpList<TransactData> Invoke(ToolList toolList) {
        // Narrows the shared article list to articles whose assemblyNr equals this tool list's
        // assembly number. Every branch below works on this subset.
        FSharpList<Article> toolArticles = Hooks_Transact.CreateArticleNrFilter(toolList.assemblyRef.NrValue).Invoke(articles);
        FSharpChoice<Unit, Unit, Unit> stockState = Utils.ClassifyFromTwo(toolList.assemblyRef.StockStateValue);
        FSharpOption<Tuple<FSharpList<Article>, FSharpList<Article>>> partition;
        // Second stock-state outcome: with a partition, all subset articles go to inspection;
        // without one, they go to the rack store.
        if (stockState.IsChoice2Of3) {
          partition = Utils.PartitionArticles(toolArticles);
          if (partition != null) {
            return ListModule.Map(new Hooks_Transact.StockCostCenterMapperAlt(user, transaction, reason, store, siteCostCenterConfig), toolArticles);
          }
          return ListModule.Map(new Hooks_Transact.ProfitCostCenterMapper(user, transaction, reason, store, siteCostCenterConfig), toolArticles);
        }
        // First stock-state outcome: with a partition, only its first list is booked, to
        // inspection, so the articles in the second list get no booking; without one, the whole
        // subset goes to the tool store.
        if (stockState.IsChoice1Of3) {
          partition = Utils.PartitionArticles(toolArticles);
          if (partition != null) {
            FSharpList<Article> item = partition.Value.Item1;
            return ListModule.Map(new Hooks_Transact.DefaultCostCenterMapper(user, transaction, reason, store, siteCostCenterConfig), item);
          }
          return ListModule.Map(new Hooks_Transact.InCostCenterMapper(user, transaction, reason, store, siteCostCenterConfig), toolArticles);
        }
        // Third stock-state outcome: with a partition, matching articles go to inspection; without
        // one, this tool list contributes no bookings at all.
        partition = Utils.PartitionArticles(toolArticles);
        if (partition != null) {
          return ListModule.Map(new Hooks_Transact.StockCostCenterMapper(user, transaction, reason, store, siteCostCenterConfig), ListModule.Filter(new Hooks_Transact.ToolNrMatcher(toolList), toolArticles));
        }
        return FSharpList<TransactData>.Empty;
      }
    }

    /// <summary>
    /// Stateless wrapper that marks a built booking as ready. A single shared Instance is used.
    /// </summary>
    internal sealed class TransactDataWrapper : FSharpFunc<UnValidatedActionDto, TransactData> {
      internal TransactDataWrapper() {}

      public override TransactData Invoke(UnValidatedActionDto Item) {
        return TransactData.NewReadyForTransact(Item);
      }

      internal static readonly Hooks_Transact.TransactDataWrapper Instance = new Hooks_Transact.TransactDataWrapper();
    }

    /// <summary>
    /// Main per-article mapper. It returns either a one-item list with the reason the article is
    /// skipped, or the ordered list of bookings for it: an optional correction, the main booking
    /// and an optional forward.
    /// </summary>
    internal sealed class ArticleTransactListMapper: FSharpFunc<Article, FSharpList<TransactData>> {
      public FSharpOption<string> user;
      public RoleActionAccountDetail transaction;
      public FSharpOption<string> reason;
      public IShareStore store;
      public Fun.Blazor.I18n.I18n i18n;

      public GeneralConfig generalConfig;

      public SiteCostCenterConfig siteCostCenterConfig;

      public bool isFromDToC;

      public bool isFromCToD;

      internal ArticleTransactListMapper(FSharpOption<string> user, RoleActionAccountDetail transaction, FSharpOption<string> reason, IShareStore store, Fun.Blazor.I18n.I18n i18n, GeneralConfig generalConfig, SiteCostCenterConfig siteCostCenterConfig, bool isFromDToC, bool isFromCToD) {
        this.user = user;
        this.transaction = transaction;
        this.reason = reason;
        this.store = store;
        this.i18n = i18n;
        this.generalConfig = generalConfig;
        this.siteCostCenterConfig = siteCostCenterConfig;
        this.isFromDToC = isFromDToC;
        this.isFromCToD = isFromCToD;
      }

      public override FSharpList<TransactData> Invoke(Article article) {
        // Zero and negative amounts are rejected first, so the checks below never see them.
        if (article.amount <= 0) {
          return FSharpList<TransactData>.Cons(TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.isUnderThanZero"), FSharpList<string>.Empty)), FSharpList<TransactData>.Empty);
        }
        // The consumable check applies only when isFromDToC is set. In the other direction
        // consumables go on to the next checks.
        if (isFromDToC && Hooks_Transact.IsConsumable(article)) {
          return FSharpList<TransactData>.Cons(TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.IgnoredBecauseConsumable"), FSharpList<string>.Empty)), FSharpList<TransactData>.Empty);
        }
        if (Hooks_Transact.IsUntracked(article)) {
          return FSharpList<TransactData>.Cons(TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.IgnoredBecauseUnTracked"), FSharpList<string>.Empty)), FSharpList<TransactData>.Empty);
        }
        // The checks stop at the first failure, so each ShouldIgnore carries exactly one reason
        // even if more would apply.
        if (Hooks_Transact.IsAmountInvalid(transaction, generalConfig, article)) {
          return FSharpList<TransactData>.Cons(TransactData.NewShouldIgnore(article, FSharpList<string>.Cons(Hooks_Transact.Translate(i18n, "Widgets.Logistics.AmountInvalid2"), FSharpList<string>.Empty)), FSharpList<TransactData>.Empty);
        }
        UnValidatedActionDto unValidatedActionDto = Hooks_Transact.CreateUnvalidatedTransaction(user, reason, store, transaction, article.part.Id, article.amount);
        Hooks_Transact.TransactDataWrapper mapping = Hooks_Transact.TransactDataWrapper.Instance;
        // ListCollector keeps the order of Add calls, so the correction always comes before the
        // main booking and the forward after it.
        ListCollector<UnValidatedActionDto> actions = default(ListCollector<UnValidatedActionDto>);
        if (Hooks_Transact.IsStockCorrectionNeeded(transaction, article)) {
          // Correction of amount minus available, with action type 5, from the not-bookable cost
          // center into the source account. For amount 10 and available 4 it books 6.
          actions.Add(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, 5, siteCostCenterConfig.costCenterNotBookable, transaction.accountFrom.Nr, article.amount - article.available, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
        }
        actions.Add(unValidatedActionDto);
        if (Hooks_Transact.IsForwardToSpentNeeded(isFromCToD, article)) {
          // The forward to costCenterSpent copies the main booking's Value, so with amount 10 it
          // books 10 with action type 11 from the destination account.
          actions.Add(new UnValidatedActionDto(unValidatedActionDto.Tid, unValidatedActionDto.PartId, 11, transaction.accountTo.Nr, siteCostCenterConfig.costCenterSpent, unValidatedActionDto.Value, unValidatedActionDto.UserName, unValidatedActionDto.Text, unValidatedActionDto.AddressNr, unValidatedActionDto.CommissionNr, unValidatedActionDto.Price));
        }
        // Close turns the collected actions into an F# list, and each one is wrapped as
        // ReadyForTransact.
        return ListModule.Map(mapping, actions.Close());
      }
    }

    /// <summary>
    /// Drops results whose part id is in the excluded booking items. An empty exclusion list keeps
    /// everything.
    /// </summary>
    internal sealed class ExcludedBookingItemFilter : FSharpFunc<TransactData, bool> {
      public FSharpList<int> excludedBookingItems;

      internal ExcludedBookingItemFilter(FSharpList<int> excludedBookingItems) {
        this.excludedBookingItems = excludedBookingItems;
      }

      public override bool Invoke(TransactData data) {
        // Ready bookings are checked by the booking's PartId. Correction and forward bookings copy
        // that id, so excluding a part drops all of its bookings.
        if (data is TransactData.ReadyForTransact readyForTransact) {
          int partId = readyForTransact.Item.PartId;
          return !Hooks_Transact.ContainsPartIdChecked(partId, partId, excludedBookingItems);
        }
        // Every result that is not ready is cast to ShouldIgnore, and its article's part id is
        // checked.
        TransactData.ShouldIgnore shouldIgnore = (TransactData.ShouldIgnore)data;
        int ignoredPartId = shouldIgnore.Item1.part.Id;
        return !Hooks_Transact.ContainsPartId(ignoredPartId, ignoredPartId, excludedBookingItems);
      }
    }

    /// <summary>
    /// Closure that filters a whole TransactData list with the captured predicate, typically
    /// ExcludedBookingItemFilter.
    /// </summary>
    internal sealed class TransactDataFilter : FSharpFunc<FSharpList<TransactData>, FSharpList<TransactData>> {
      public FSharpFunc<TransactData, bool> predicate;

      internal TransactDataFilter(FSharpFunc<TransactData, bool> predicate) {
        this.predicate = predicate;
      }

      public override FSharpList<TransactData> Invoke(FSharpList<TransactData> list) {
        return ListModule.Filter(predicate, list);
      }
    }

    /// <summary>
    /// Turns each result into a log entry: Started for a booking, Ignored for a skipped article.
    /// </summary>
    internal sealed class TransactDataLogger : FSharpFunc<TransactData, TransactLog>
    {
      public IComponentHook hook;

      internal TransactDataLogger(IComponentHook hook)
      {
        this.hook = hook;
      }

      public override TransactLog Invoke(TransactData data)
      {
        if (data is TransactData.ReadyForTransact readyForTransact)
        {
          // The labels for the source account, the destination account and the part come from the
          // booking through the shared hook. The line reads "[from ==> to] part".
          var labels = Hooks.BuildTransactionLabels(hook, readyForTransact.Item);
          return TransactLog.NewStarted($"[{labels.fromCost} ==> {labels.toCost}] {labels.partStr}");
        }

        TransactData.ShouldIgnore shouldIgnore = (TransactData.ShouldIgnore)data;
        FSharpList<string> ignoreReasons = shouldIgnore.ignoreReasons;
        Article item = shouldIgnore.Item1;
        FSharpOption<string> description = item.part.descript;
        // A part without a description gives an empty text. For mid A1 and reasons x and y the
        // line is "[A1 ]: x, y".
        string text = description != null ? description.Value : "";
        string reasons = string.Join(", ", ignoreReasons);
        return TransactLog.NewIgnored($"[{item.part.mid} {text}]: {reasons}");
      }
    }

    /// <summary>
    /// Chooser that keeps only ready bookings: Some with the booking, or None for skipped articles.
    /// </summary>
    internal sealed class ReadyForTransactSelector : FSharpFunc<TransactData, FSharpOption<UnValidatedActionDto>> {
      internal ReadyForTransactSelector() {}

      public override FSharpOption<UnValidatedActionDto> Invoke(TransactData data) {
        if (!(data is TransactData.ReadyForTransact readyForTransact)) {
          return null;
        }
        return FSharpOption<UnValidatedActionDto>.Some(readyForTransact.Item);
      }

      internal static readonly Hooks_Transact.ReadyForTransactSelector Instance = new Hooks_Transact.ReadyForTransactSelector();
    }

    /// <summary>
    /// Runs before a booking run. It sets the shared "smart-booker-IsTransacting" flag to true and
    /// empties the transaction log store, so only the new run's entries are shown.
    /// </summary>
    internal sealed class TransactingFlagSetter: FSharpFunc<Unit, Unit> {
      public IComponentHook hook;

      internal TransactingFlagSetter(IComponentHook hook) {
        this.hook = hook;
      }

      public override Unit Invoke(Unit unitVar0) {
        string key = "smart-booker-" + "IsTransacting";
        IStoreManager storeManager = LanriNor.Client.Share.Hooks.GetShareStore(hook);
        // The flag is read through the share store under the combined key, with false passed as
        // its default. TransactionCompletionHandler sets it back to false.
        storeManager.CreateCVal<bool>(key, false).Value = true;
        Stores.TransactLogsStore(hook).Value = FSharpList<TransactLog>.Empty;
        return null;
      }
    }

    internal sealed partial class LogAppender: FSharpFunc<Unit, Unit> {
      /// <summary>
      /// New log entries, added in front of the existing ones when Invoke runs.
      /// </summary>
      public FSharpList<TransactLog> logs;

      public ChangeableValue<FSharpList<TransactLog>> logsStore;

      public override Unit Invoke(Unit unitVar0) {
        // op_Append puts the new logs first. With [a] stored and [b, c] new, the store becomes [b,
        // c, a].
        logsStore.Value = Operators.op_Append(logs, logsStore.Value);
        return null;
      }
    }

    /// <summary>
    /// Appends a batch of log entries to the transaction log store.
    /// </summary>
    internal sealed class LogAppendHandler: FSharpFunc<FSharpList<TransactLog>, Unit> {
      public IComponentHook hook;

      internal LogAppendHandler(IComponentHook hook) {
        this.hook = hook;
      }

      public override Unit Invoke(FSharpList<TransactLog> logs) {
        ChangeableValue<FSharpList<TransactLog>> logsStore = Stores.TransactLogsStore(hook);
        // The change runs inside an adaptive transaction, so observers of the log store are
        // notified when the transaction ends.
        return TransactionModule.transact(new Hooks_Transact.LogAppender(logs, logsStore));
      }
    }

    /// <summary>
    /// Picks bookingDoneSound from the sound settings.
    /// </summary>
    internal sealed class StartSoundSelector: FSharpFunc<Sounds, string> {
      internal StartSoundSelector() {}

      public override string Invoke(Sounds x) {
        return x.bookingDoneSound;
      }

      internal static readonly Hooks_Transact.StartSoundSelector Instance = new Hooks_Transact.StartSoundSelector();
    }

    /// <summary>
    /// Picks notBookedSound from the sound settings.
    /// </summary>
    internal sealed class EndSoundSelector: FSharpFunc<Sounds, string> {
      internal EndSoundSelector() {}

      public override string Invoke(Sounds x) {
        return x.notBookedSound;
      }

      internal static readonly Hooks_Transact.EndSoundSelector Instance = new Hooks_Transact.EndSoundSelector();
    }

    /// <summary>
    /// Runs after a booking run with its result. It always clears the transacting flag, and on Ok
    /// it also resets the selection state.
    /// </summary>
    internal sealed class TransactionCompletionHandler: FSharpFunc<Unit, Unit> {
      public IComponentHook hook;
      public FSharpResult<Unit, string> result;

      internal TransactionCompletionHandler(IComponentHook hook, FSharpResult<Unit, string> result) {
        this.hook = hook;
        this.result = result;
      }

      public override Unit Invoke(Unit unitVar0) {
        string key = "smart-booker-" + "IsTransacting";
        IStoreManager storeManager = LanriNor.Client.Share.Hooks.GetShareStore(hook);
        // The flag is reset whatever the result, so an Error does not leave it set to true.
        storeManager.CreateCVal<bool>(key, false).Value = false;

        // Only on success are the article list, assembly articles, tool list articles, excluded
        // items and selected article cleared. After an Error they keep their values.
        if (result.IsOk) {
          string key2 = "smart-booker-" + "Articles";
          IStoreManager articlesStoreManager = LanriNor.Client.Share.Hooks.GetShareStore(hook);
          articlesStoreManager.CreateCVal<FSharpList<Article>>(key2, FSharpList<Article>.Empty).Value = FSharpList<Article>.Empty;
          Stores.AssemblyArticlesStore(hook).Value = FSharpList<AssemblyArticle>.Empty;
          Stores.ToolListArticlesStore(hook).Value = FSharpList<ToolListArticle>.Empty;
          Stores.ExcludedBookingItemsStore(hook).Value = FSharpList<int>.Empty;
          // Null is F#'s None here, so no article is selected afterwards.
          Stores.SelectedArticleStore(hook).Value = null;
          return null;
        }
        return null;
      }
    }
  }
}
