/*
 * Books internal vehicle demand in two stages. dyx resolves a scanned code to a part and fetches
 * that part's newest action over OData. It then searches the loaded rules for one that fits that
 * action and the current site's IFH cost centre. On a match it adds the paired article inside an
 * adaptive transaction and plays the accepted sound. StartIfh later turns every collected article
 * that has an IFH pairing into an unvalidated action, posts them all in one request, and finishes
 * with either the posted list or an empty one. Both methods log a failed-transaction entry instead
 * of throwing when something is missing.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using FSharp.Data.Adaptive;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using LanriNor.Share.LogisticsTransaction;

namespace LanriNor.Client.Logistics.SmartBooker;

/// <summary>
/// Internal vehicle demand (IFH): a scanned unit number takes the part's last booking and pairs
/// it with the rule that books out of that booking's target into the site's IFH cost centre;
/// "book" posts the paired articles.
/// </summary>
public static partial class Hooks_IFH
{
    /// <summary>
    /// Reads the general config at AdaptiveToken.Top, so it samples the current value without
    /// subscribing to changes. It returns None when no site cost-centre config matches the current
    /// site's Nr under SiteMatchPredicate.
    /// </summary>
    static FSharpOption<SiteCostCenterConfig> SiteConfig(IComponentHook hook)
    {
        int siteNr = LanriNor.Client.Components.Stores.GetCurrentSite(hook.ServiceProvider.GetRequiredService<IShareStore>()).Nr;
        return ListModule.TryFind(FuncConvert.FromFunc<SiteCostCenterConfig, bool>(x => SiteMatchPredicate(siteNr, x)), Hooks.GeneralConfigValue(hook).GetValue(AdaptiveToken.Top).siteCostCenterConfigs);
    }

    /// <summary>The scanned IFH code (a part's unit number) as an article paired with its IFH rule.</summary>
    public static async Task<Unit> dyx(IComponentHook hook, int code)
    {
        IShareStore store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
        Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
        FSharpOption<SiteCostCenterConfig> siteConfig = SiteConfig(hook);
        FSharpOption<PartArticle> part = await Hooks_Search.LoadPartArticle(hook, code);
        // The site config and the part are both needed later (costCenterIfh and the part id), so
        // if either is missing the scan ends with the same NotFound log. F# None arrives here as
        // null.
        if (siteConfig == null || part == null)
        {
            AddFailedTransactLog(hook, i18n, "Widgets.Logistics.IFH.NotFound");
            return null;
        }
        var api = hook.ServiceProvider.GetRequiredService<LanriNor.Client.Components.LogisticsApi>();
        // Asks for the part's newest action: filter by part id, sort by Nr descending and take
        // one. handleODataResult then yields that single row or None.
        var queries = ListModule.OfArray(new[] { Query.NewFilter($"PartId eq {part.Value.id}"), Query.NewOrderBy("Nr desc"), Query.NewTake(1) });
        FSharpOption<ActionBrief> action = await Utils.handleODataResult(api.GetActions<ActionBrief>(
            FSharpOption<ODataQueryContext<ActionBrief>>.Some(new ODataQueryContext<ActionBrief>(queries)), null, null, null, null));
        // With no earlier action there is nothing to book out of, so the rule search is skipped.
        // tran stays None and the scan ends in the NotFound log below.
        FSharpOption<RoleActionAccountDetail> tran = action == null ? null
            : ListModule.TryFind(FuncConvert.FromFunc<RoleActionAccountDetail, bool>(x => ActionCostCenterPredicate(action.Value, siteConfig.Value.costCenterIfh, x)), Hooks.TransactionsValue(hook).GetValue(AdaptiveToken.Top));
        if (tran == null)
        {
            AddFailedTransactLog(hook, i18n, "Widgets.Logistics.IFH.NotFound");
            return null;
        }
        // The article is added inside transact, so all store changes it makes are applied as one
        // adaptive transaction before dependent views recompute.
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { AddArticleAction(hook, part.Value, action.Value, tran.Value); return null; }));
        Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.entryAcceptedSound));
        return null;
    }

    /// <summary>Posts the paired IFH articles (each by its own rule) as one batch.</summary>
    public static async Task<Unit> StartIfh(IComponentHook hook)
    {
        IShareStore store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
        Steps steps = Stores.StepsStore(hook).Value;
        FSharpList<IFHArticle> ifhArticles = Stores.IFHArticlesStore(hook).Value;
        // Choose keeps only the articles that FindIfhArticleMapper pairs with an IFH article, so
        // unpaired articles are left out without a log. Each pair becomes one DTO built with the
        // current steps.
        FSharpList<UnValidatedActionDto> actions = ListModule.Map(
            FuncConvert.FromFunc<Tuple<Article, IFHArticle>, UnValidatedActionDto>(x => MapToUnvalidatedAction(store, steps, x)),
            ListModule.Choose(FuncConvert.FromFunc<Article, FSharpOption<Tuple<Article, IFHArticle>>>(a => FindIfhArticleMapper(ifhArticles, a)), Stores.ArticlesStore(hook).Value));
        // Raises the shared smart-booker IsTransacting flag before posting. This method does not
        // lower the flag itself; the finish step at the end runs on success and on failure alike.
        LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<bool>(string.Concat("smart-booker-", "IsTransacting"), false).Value = true;
        var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
        var response = await http.Post<FSharpList<UnValidatedActionDto>, TransactResult>("/api/v1/Actions", actions, null, null);
        // An empty batch counts as a failure even if the server answers Ok. An Ok answer that
        // carries an Error is also a failure.
        bool isSuccess = !actions.IsEmpty && response.IsOk && response.ResultValue.Error == null;
        if (!isSuccess)
        {
            // The logged key is the server's Error text when one is present. A failed request and
            // an empty batch both log NothingToBook.
            AddFailedTransactLog(hook, ShareStore.GetI18n(store).Value, response.IsOk && response.ResultValue.Error != null ? response.ResultValue.Error.Value : "Widgets.Logistics.NothingToBook");
        }
        // On failure an empty list is passed, so nothing is reported as booked, but the finish
        // step still runs with isSuccess false.
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { TransactAndFinishAction(hook, isSuccess ? actions : FSharpList<UnValidatedActionDto>.Empty, isSuccess); return null; }));
        return null;
    }
}
