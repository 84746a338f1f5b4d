/*
 * Helpers for the smart-booker IFH flow. They log failed and successful bookings in a shared log
 * store, with the newest entries first. They keep queued articles and their IFH entries in two
 * parallel stores, pair each article with its IFH entry by part id, and turn each pair into an
 * unvalidated action DTO. After booking, TransactAndFinishAction writes the logs, clears the
 * transacting flag and, on success, empties both article stores. Each outcome plays its configured
 * sound. The stores are shared values keyed by "smart-booker-" names, so every call using the same
 * key reads and writes the same state.
 */
using System;
using System.Collections.Generic;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using LanriNor.Share.LogisticsTransaction;

namespace LanriNor.Client.Logistics.SmartBooker;

public static partial class Hooks_IFH
{
    /// <summary>
    /// Plays the entry-denied sound, then prepends the translated message inside an adaptive
    /// transaction, so observers see the log change as one update.
    /// </summary>
    internal static void AddFailedTransactLog(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, string msg)
    {
        Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.entryDeniedSound));
        var transactLogs = Stores.TransactLogsStore(hook);
        TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
        {
            // Log failure (newest first)
            var currentLogs = transactLogs.Value;
            transactLogs.Value = FSharpList<TransactLog>.Cons(TransactLog.NewFailed(i18n.tran(msg)), currentLogs);
            return null;
        }));
    }

    /// <summary>
    /// The id is None, since a null FSharpOption is None. The employee name comes from steps.user
    /// when it is Some, otherwise from the current user. A missing reason becomes an empty string.
    /// </summary>
    internal static UnValidatedActionDto CreateUnvalidatedAction(IShareStore store, Steps steps, RoleActionAccountDetail transaction, int partId, int amount)
    {
        FSharpOption<int> iD = null;
        int partNr = partId;
        int actionTypeNr = transaction.actionType.nr;
        int fromNr = transaction.accountFrom.Nr;
        int toNr = transaction.accountTo.Nr;
        int bookedAmount = amount;
        FSharpOption<string> value2 = steps.user.Value2;
        string empName;
        if (value2 != null)
        {
            empName = value2.Value;
        }
        else
        {
            empName = LanriNor.Client.Components.Stores.GetCurrentUser(store).Name;
        }
        value2 = steps.reason.Value2;
        string movementComment;
        if (value2 != null)
        {
            movementComment = value2.Value;
        }
        else
        {
            movementComment = "";
        }
        // The last three constructor arguments are passed as null.
        return new UnValidatedActionDto(iD, partNr, actionTypeNr, fromNr, toNr, bookedAmount, empName, movementComment, null, null, null);
    }

    internal static bool SiteMatchPredicate(int siteNr, SiteCostCenterConfig x)
    {
        return x.siteNr == siteNr;
    }

    /// <summary>
    /// Matches only transactions from the action's destination account into the IFH cost center.
    /// For example, with toAccountNr 5 and ifhCostCenter 9, only a 5 to 9 transaction matches.
    /// </summary>
    internal static bool ActionCostCenterPredicate(ActionBrief action, int ifhCostCenter, RoleActionAccountDetail x)
    {
        return x.accountFrom.Nr == action.toAccountNr && x.accountTo.Nr == ifhCostCenter;
    }

    internal static void AddArticleAction(IComponentHook hook, PartArticle part, ActionBrief action, RoleActionAccountDetail tran)
    {
        // Re-reading the same key returns the shared Articles value, which the Cons below reads
        // again.
        var articles = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpList<Article>>(string.Concat("smart-booker-", "Articles"), FSharpList<Article>.Empty);
        Article created = PartArticle.create(part);
        // The article is copied with action.amount in place of its own amount, then prepended. The
        // IFH store gets a matching entry, so both lists grow in step.
        articles.Value = FSharpList<Article>.Cons(
            new Article(created.part, action.amount, created.available, created.ordered, created.sitePart, created.assemblyNr, created.toolListIdent, created.jobName),
            LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpList<Article>>(string.Concat("smart-booker-", "Articles"), FSharpList<Article>.Empty).Value);
        Stores.IFHArticlesStore(hook).Value = FSharpList<IFHArticle>.Cons(new IFHArticle(tran, part, action), Stores.IFHArticlesStore(hook).Value);
    }

    internal static FSharpOption<Tuple<Article, IFHArticle>> FindIfhArticleMapper(FSharpList<IFHArticle> ifhArticles, Article article)
    {
        // TryFind returns the first IFH entry with the same part id. If no entry matches, the
        // result is None and the article is dropped from the pairing.
        FSharpOption<IFHArticle> found = ListModule.TryFind(FuncConvert.FromFunc<IFHArticle, bool>(x => x.partArticle.id == article.part.id), ifhArticles);
        if (found == null)
        {
            return null;
        }
        return FSharpOption<Tuple<Article, IFHArticle>>.Some(new Tuple<Article, IFHArticle>(article, found.Value));
    }

    internal static UnValidatedActionDto MapToUnvalidatedAction(IShareStore store, Steps steps, Tuple<Article, IFHArticle> item)
    {
        Article article = item.Item1;
        IFHArticle ifhArticle = item.Item2;
        return CreateUnvalidatedAction(store, steps, ifhArticle.transactionDetail, article.part.id, article.amount);
    }

    internal static void TransactAndFinishAction(IComponentHook hook, FSharpList<UnValidatedActionDto> dataForTransact, bool isSuccess)
    {
        var transactLogs = Stores.TransactLogsStore(hook);
        var newLogs = new List<TransactLog>();
        // Every DTO gets a success entry, whatever isSuccess is.
        foreach (UnValidatedActionDto dto in dataForTransact)
        {
            var labels = Hooks.BuildTransactionLabels(hook, dto);
            newLogs.Add(TransactLog.NewSuccessed($"[{labels.fromCost} ==> {labels.toCost}] {labels.partStr}"));
        }
        // Append places the new entries, in input order, ahead of the existing log.
        transactLogs.Value = ListModule.Append(ListModule.OfSeq(newLogs), Stores.TransactLogsStore(hook).Value);
        // The transacting flag is reset on both paths.
        LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<bool>(string.Concat("smart-booker-", "IsTransacting"), false).Value = false;
        if (isSuccess)
        {
            LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpList<Article>>(string.Concat("smart-booker-", "Articles"), FSharpList<Article>.Empty).Value = FSharpList<Article>.Empty;
            Stores.IFHArticlesStore(hook).Value = FSharpList<IFHArticle>.Empty;
            Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.bookingDoneSound));
            return;
        }
        // On failure, both article stores are left as they were.
        Hooks.PlayAudioForConfig(hook, FuncConvert.FromFunc<Sounds, string>(x => x.notBookedSound));
    }
}
