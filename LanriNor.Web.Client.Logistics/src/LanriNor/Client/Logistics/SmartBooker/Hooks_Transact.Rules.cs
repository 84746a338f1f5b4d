using System;
using System.Threading.Tasks;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using LanriNor.Share.LogisticsTransaction;

namespace LanriNor.Client.Logistics.SmartBooker {
  /// <summary>
  /// The smart booker's booking rules and its "book" command (StartTransact): the collected
  /// articles become bookings by the chosen rule, are posted to the server (POST
  /// /api/v1/Actions, one transaction for the batch) and logged.
  /// </summary>
  public static partial class Hooks_Transact {
    public static string Translate(Fun.Blazor.I18n.I18n i18n, string key) => i18n.tran(key, Array.Empty<object>());

    /// <summary>The part's wear-part type (the booking type): 1 consumable, 2 return, 3 inspect.</summary>
    public static bool IsConsumable(Article article) => article.part.wearPart == 1;

    /// <summary>A part of none of the booking types is not kept in stock, so it is not booked.</summary>
    public static bool IsUntracked(Article article) => article.part.wearPart < 1 || article.part.wearPart > 3;

    static bool IsStore(LanriNor.Share.Logistics.CostCenter costCenter) => costCenter.AccountTypeNr == (int)CostCenterTypes.Store;

    /// <summary>
    /// More than is available of a stock source is corrected first (booked in from the site's
    /// not-bookable cost centre), since the goods are there although the books miss them.
    /// </summary>
    public static bool IsStockCorrectionNeeded(RoleActionAccountDetail transaction, Article article) =>
      article.amount > article.available && IsStore(transaction.accountFrom);

    /// <summary>
    /// More than is available of a source that is no stock (a machine, a person) cannot be booked;
    /// a site's not-bookable cost centre (the inflow) has no stock to check.
    /// </summary>
    public static bool IsAmountInvalid(RoleActionAccountDetail transaction, GeneralConfig generalConfig, Article article) =>
      article.amount > article.available
      && !IsStore(transaction.accountFrom)
      && !ListModule.Exists(FuncConvert.FromFunc<SiteCostCenterConfig, bool>(c => c.costCenterNotBookable == transaction.accountFrom.Nr), generalConfig.siteCostCenterConfigs);

    /// <summary>A consumable issued from stock is used up: it goes on to the site's spent cost centre.</summary>
    public static bool IsForwardToSpentNeeded(bool isFromCToD, Article article) => isFromCToD && IsConsumable(article);

    internal sealed partial class LogAppender {
      internal LogAppender(FSharpList<TransactLog> logs, ChangeableValue<FSharpList<TransactLog>> logsStore) {
        this.logs = logs;
        this.logsStore = logsStore;
      }
    }

    /// <summary>
    /// The bookings of the collected articles by the chosen rule: a tool list's articles by the
    /// list's stock state (when one-assembly booking is on), the others each by the rules above.
    /// Stock (C) to elsewhere (D) is an issue, D to C a return.
    /// </summary>
    public static FSharpList<TransactData> BuildTransactData(FSharpOption<string> user, FSharpOption<string> reason, IShareStore store, Fun.Blazor.I18n.I18n i18n, GeneralConfig generalConfig, SiteCostCenterConfig siteConfig, RoleActionAccountDetail transaction, FSharpList<Article> articles, FSharpList<ToolListArticle> toolLists, FSharpList<int> excluded) {
      bool isFromCToD = IsStore(transaction.accountFrom) && !IsStore(transaction.accountTo);
      bool isFromDToC = !IsStore(transaction.accountFrom) && IsStore(transaction.accountTo);
      FSharpList<ToolList> lists = generalConfig.enableOneAssemblyOrToolListTransact
        ? ListModule.Collect(FuncConvert.FromFunc<ToolListArticle, FSharpList<ToolList>>(x => x.toolLists), toolLists)
        : FSharpList<ToolList>.Empty;
      FSharpList<Article> single = lists.IsEmpty ? articles : ListModule.Filter(FuncConvert.FromFunc<Article, bool>(a => a.assemblyNr == null), articles);
      FSharpList<TransactData> data = ListModule.Append(
        ListModule.Collect(new ToolListTransactMapper(user, transaction, reason, articles, store, siteConfig), lists),
        ListModule.Collect(new ArticleTransactListMapper(user, transaction, reason, store, i18n, generalConfig, siteConfig, isFromDToC, isFromCToD), single));
      return new TransactDataFilter(new ExcludedBookingItemFilter(excluded)).Invoke(data);
    }

    /// <summary>
    /// Books the collected articles: the settings are read again, the site must be configured,
    /// then the bookings are logged as started (or ignored) and posted as one batch; the result
    /// is logged, sounded and, on success, the collected articles are cleared.
    /// </summary>
    public static async Task<Unit> StartTransact(IComponentHook hook) {
      IShareStore store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
      Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
      FSharpOption<RoleActionAccountDetail> selected = Stores.SelectedTransactionStore(hook).Value;
      if (selected == null) {
        Hooks_IFH.AddFailedTransactLog(hook, i18n, "Widgets.Logistics.NoTransaction");
        return null;
      }
      RoleActionAccountDetail transaction = selected.Value;
      TransactionModule.transact(new TransactingFlagSetter(hook));

      var configTCS = new TaskCompletionSource<FSharpResult<GeneralConfig, string>>();
      Hooks.LoadGeneralConfig(hook, FSharpOption<bool>.Some(true), FSharpOption<FSharpFunc<FSharpOption<GeneralConfig>, Unit>>.Some(new ConfigLoadContinuation(i18n, configTCS)));
      FSharpResult<GeneralConfig, string> config = await configTCS.Task;
      FSharpResult<Unit, string> result;
      if (config.IsError) {
        result = FSharpResult<Unit, string>.NewError(config.ErrorValue);
      } else {
        GeneralConfig generalConfig = config.ResultValue;
        int siteNr = LanriNor.Client.Components.Stores.GetCurrentSite(hook.ServiceProvider.GetRequiredService<IShareStore>()).Nr;
        FSharpOption<SiteCostCenterConfig> siteConfig = ListModule.TryFind(new SiteNrMatcher(siteNr), generalConfig.siteCostCenterConfigs);
        var validationTCS = new TaskCompletionSource<FSharpResult<Unit, string>>();
        new ValidationResultHandler(validationTCS).Invoke(siteConfig != null);
        if (siteConfig == null) new ConfigValidationFailure(i18n, validationTCS).Invoke();
        result = await validationTCS.Task;
        if (result.IsOk) {
          Steps steps = Stores.StepsStore(hook).Value;
          FSharpList<TransactData> data = BuildTransactData(steps.user.Value2, steps.reason.Value2, store, i18n, generalConfig, siteConfig.Value, transaction,
            Stores.ArticlesStore(hook).Value, Stores.ToolListArticlesStore(hook).Value, Stores.ExcludedBookingItemsStore(hook).Value);
          new LogAppendHandler(hook).Invoke(ListModule.Map(new TransactDataLogger(hook), data));
          FSharpList<UnValidatedActionDto> actions = ListModule.Choose(ReadyForTransactSelector.Instance, data);
          result = actions.IsEmpty ? FSharpResult<Unit, string>.NewError(Translate(i18n, "Widgets.Logistics.NothingToBook")) : await Post(hook, i18n, actions);
          if (result.IsOk) {
            new LogAppendHandler(hook).Invoke(ListModule.Map(FuncConvert.FromFunc<UnValidatedActionDto, TransactLog>(dto => {
              var labels = Hooks.BuildTransactionLabels(hook, dto);
              return TransactLog.NewSuccessed($"[{labels.fromCost} ==> {labels.toCost}] {labels.partStr}");
            }), actions));
          }
        }
      }
      if (result.IsError) {
        new LogAppendHandler(hook).Invoke(FSharpList<TransactLog>.Cons(TransactLog.NewFailed(result.ErrorValue), FSharpList<TransactLog>.Empty));
      }
      Hooks.PlayAudioForConfig(hook, result.IsOk ? StartSoundSelector.Instance : EndSoundSelector.Instance);
      return TransactionModule.transact(new TransactionCompletionHandler(hook, result));
    }

    static async Task<FSharpResult<Unit, string>> Post(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpList<UnValidatedActionDto> actions) {
      var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
      FSharpResult<TransactResult, AppHttpClientExtensions.HttpError> response = await http.Post<FSharpList<UnValidatedActionDto>, TransactResult>("/api/v1/Actions", actions, null, null);
      if (response.IsError) {
        return FSharpResult<Unit, string>.NewError(response.ErrorValue.ToString());
      }
      // The server answers a refused batch with its message key in Error.
      FSharpOption<string> error = response.ResultValue.Error;
      return error == null ? FSharpResult<Unit, string>.NewOk(null) : FSharpResult<Unit, string>.NewError(Translate(i18n, error.Value));
    }
  }
}
