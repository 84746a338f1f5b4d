/*
 * Keeps the smart booker's cart articles and the list of excluded booking part ids in shared
 * adaptive stores, and edits them. Every write runs inside one adaptive transaction, so dependents
 * see each edit as a single change. Two adaptive checks combine the general config, the user's
 * mergeParts flag and the cart, assembly and tool list stores to tell whether the cart matches
 * exactly one assembly or one tool list. An async loader reads server stock for the cart's parts
 * and writes it back into the same store.
 */
using System;
using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.LogisticsAnalysis;

namespace LanriNor.Client.Logistics.SmartBooker;

public static class Hooks_Article
{
    /// <summary>
    /// Wraps a C# delegate so it can be passed to the F# list, adaptive and transaction functions.
    /// </summary>
    private static FSharpFunc<T, TResult> ToFSharpFunc<T, TResult>(Func<T, TResult> f) =>
        FSharpFunc<T, TResult>.FromConverter(new Converter<T, TResult>(f));

    /// <summary>
    /// Returns null because the F# unit value is represented as null in C#.
    /// </summary>
    private static void Transact(Action action) =>
        TransactionModule.transact(ToFSharpFunc<Unit, Unit>(_ =>
        {
            action();
            return null;
        }));

    /// <summary>
    /// The shared store is addressed by the "smart-booker-Articles" key and starts as an empty
    /// list.
    /// </summary>
    private static ChangeableValue<FSharpList<Article>> ArticlesStore(IComponentHook hook) =>
        global::LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal("smart-booker-" + "Articles", FSharpList<Article>.Empty);

    /// <summary>
    /// 用购物车中的配件 Id 初始化排除列表
    /// </summary>
    public static void InitArticles(this IComponentHook hook)
    {
        var articles = Stores.ExcludedBookingItemsStore(hook);
        // Maps each cart article to its part id and drops duplicates, so two lines for one part
        // give one id.
        var articles_ = ListModule.Distinct(ListModule.Map(ToFSharpFunc<Article, int>(x => x.part.id), ArticlesStore(hook).Value));

        Transact(() => articles.Value = articles_);
    }

    /// <summary>
    /// 添加一个配件 Id
    /// </summary>
    /// <param name="x">配件的 Id</param>
    public static void AddArticleId(this IComponentHook hook, int x)
    {
        // Cons then Distinct keeps the first copy. Adding 5 to [3;5] gives [5;3;5], then [5;3]: an
        // id already present moves to the front and is not doubled.
        var articles = Stores.ExcludedBookingItemsStore(hook);
        Transact(() =>
            articles.Value = ListModule.Distinct(FSharpList<int>.Cons(x, articles.Value))
        );
    }

    /// <summary>
    /// 清空全部的配件 Id
    /// </summary>
    public static void ClearArticleIds(this IComponentHook hook)
    {
        var articles = Stores.ExcludedBookingItemsStore(hook);
        var articles_ = FSharpList<int>.Empty;

        Transact(() => articles.Value = articles_);
    }

    /// <summary>
    /// 移除配件 Id
    /// </summary>
    /// <param name="x">配件 Id</param>
    public static void RemoveArticleId(this IComponentHook hook, int x)
    {
        var articles = Stores.ExcludedBookingItemsStore(hook);
        // Keeps every id not equal to x, so all copies go, and an absent id leaves the list
        // unchanged.
        Transact(() => articles.Value = ListModule.Filter(ToFSharpFunc<int, bool>(y => x != y), articles.Value));
    }

    /// <summary>
    /// 更新数量
    /// </summary>
    public static void AdjustArticleAmount(this IComponentHook hook, Article article, int n)
    {
        // The new amount is the old amount plus n, passed to Utils.ensureAmount with the bounds 0
        // and 1_000_000. All other fields are copied unchanged.
        var newA = new Article(article.part, Utils.ensureAmount(0, 1_000_000, article.amount + n), article.available, article.ordered, article.sitePart, article.assemblyNr, article.toolListIdent, article.jobName);
        Transact(() =>
        {
            // Replaces each article structurally equal to the passed one. The selection then
            // points at the new value, so a later adjustment can find it by equality.
            ArticlesStore(hook).Value = ListModule.Map(ToFSharpFunc<Article, Article>(x => x.Equals(article, LanguagePrimitives.GenericEqualityComparer) ? newA : x), ArticlesStore(hook).Value);
            Stores.SelectedArticleStore(hook).Value = FSharpOption<Article>.Some(newA);
        });
    }

    /// <summary>
    /// 移除配件
    /// </summary>
    /// <param name="article">文章</param>
    public static void RemoveArticle(this IComponentHook hook, Article article)
    {
        Transact(() =>
        {
            // Matches by part id, not by equality, so every cart line for that part is removed.
            // The selection is then cleared, because null is F# None.
            ArticlesStore(hook).Value = ListModule.Filter(ToFSharpFunc<Article, bool>(x => x.part.id != article.part.id), ArticlesStore(hook).Value);
            Stores.SelectedArticleStore(hook).Value = null;
        });
    }

    /// <summary>
    /// 购物车是否正好包含唯一装配体的全部配件
    /// </summary>
    /// <returns>True 为一致</returns>
    public static IAdaptiveValue<bool> MergeSettingValue(this IComponentHook hook) =>
        AValModule.bind(ToFSharpFunc<GeneralConfig, IAdaptiveValue<bool>>(config =>
            AValModule.bind(ToFSharpFunc<bool, IAdaptiveValue<bool>>(shouldMerge =>
                AValModule.bind(ToFSharpFunc<FSharpList<Article>, IAdaptiveValue<bool>>(articles =>
                    AValModule.bind(ToFSharpFunc<FSharpList<AssemblyArticle>, IAdaptiveValue<bool>>(assemblyArticles =>
                        AValModule.map(ToFSharpFunc<FSharpList<ToolListArticle>, bool>(toolListArticles =>
                        {
                            // True only when the feature flag is set, there is exactly one
                            // assembly article and no tool list article. Any other mix gives
                            // false.
                            if (config.enableOneAssemblyOrToolListTransact && assemblyArticles.Length == 1 && toolListArticles.IsEmpty)
                            {
                                var assemblyArticle = assemblyArticles.Head;
                                if (shouldMerge)
                                {
                                    // When merging, parts repeated in the assembly count once.
                                    // Tool parts with ids [7;7;9] need 2 cart articles when
                                    // merging and 3 otherwise.
                                    var ids = ListModule.Distinct(ListModule.Map(ToFSharpFunc<ToolPart, int>(x => x.PartValue.id), assemblyArticle.ToolPartsValue));
                                    return articles.Length == ids.Length;
                                }
                                return articles.Length == assemblyArticle.ToolPartsValue.Length;
                            }
                            return false;
                        }), Stores.ToolListArticlesStore(hook))),
                        Stores.AssemblyArticlesStore(hook))),
                    ArticlesStore(hook))),
                AValModule.map(ToFSharpFunc<UserConfig, bool>(x => x.mergeParts), Hooks.UserConfigValue(hook)))),
            Hooks.GeneralConfigValue(hook));

    /// <summary>
    /// 购物车是否正好包含唯一刀具清单的全部配件
    /// </summary>
    /// <returns>True 为一致</returns>
    public static IAdaptiveValue<bool> AutoMergeSettingValue(this IComponentHook hook) =>
        AValModule.bind(ToFSharpFunc<GeneralConfig, IAdaptiveValue<bool>>(config =>
            AValModule.bind(ToFSharpFunc<bool, IAdaptiveValue<bool>>(shouldMerge =>
                AValModule.bind(ToFSharpFunc<FSharpList<Article>, IAdaptiveValue<bool>>(articles =>
                    AValModule.bind(ToFSharpFunc<FSharpList<AssemblyArticle>, IAdaptiveValue<bool>>(assemblyArticles =>
                        AValModule.map(ToFSharpFunc<FSharpList<ToolListArticle>, bool>(toolListArticles =>
                        {
                            // Mirrors the assembly check: the flag is set, there is no assembly
                            // article and there is exactly one tool list article.
                            if (config.enableOneAssemblyOrToolListTransact && assemblyArticles.IsEmpty && toolListArticles.Length == 1)
                            {
                                var toolListArticle = toolListArticles.Head;
                                if (shouldMerge)
                                {
                                    // Collects the part ids of every tool list's assembly into one
                                    // list and counts each distinct id once when merging.
                                    var vs = ListModule.Distinct(ListModule.Concat(ListModule.Map(ToFSharpFunc<ToolList, FSharpList<int>>(t => ListModule.Map(ToFSharpFunc<ToolPart, int>(p => p.PartValue.id), t.assemblyRef.ToolPartsValue)), toolListArticle.toolLists)));
                                    return articles.Length == vs.Length;
                                }
                                // Without merging, the expected count is the sum of every
                                // referenced assembly's tool part count, repeats included.
                                var n = toolListArticle.toolLists.Sum(t => t.assemblyRef.ToolPartsValue.Length);
                                return articles.Length == n;
                            }
                            return false;
                        }), Stores.ToolListArticlesStore(hook))),
                        Stores.AssemblyArticlesStore(hook))),
                    ArticlesStore(hook))),
                AValModule.map(ToFSharpFunc<UserConfig, bool>(x => x.mergeParts), Hooks.UserConfigValue(hook)))),
            Hooks.GeneralConfigValue(hook));

    /// <summary>
    /// The collected articles' stock from the server: how many the source cost centre holds
    /// (available) and how many are on order for the site (ordered). A failed request leaves that
    /// figure as it was, and a part this read did not ask for (added meanwhile) keeps its figures.
    /// </summary>
    public static async System.Threading.Tasks.Task<Unit> setTransactionArticleFromDB(this IComponentHook hook)
    {
        // Snapshot taken before the awaits. The store may change while the requests run, which is
        // why withStock skips ids not in this snapshot.
        FSharpList<Article> articles = ArticlesStore(hook).Value;
        // An empty cart makes no request, and the returned null is F# unit.
        if (articles.IsEmpty)
            return null;
        var api = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<LanriNor.Client.Components.LogisticsApi>(hook.ServiceProvider);
        int[] partIds = articles.Select(x => x.part.id).Distinct().ToArray();
        // With no source cost centre chosen, the availability request is skipped and the available
        // figures stay as they are.
        FSharpOption<global::LanriNor.Share.Logistics.CostCenter> from = Stores.StepsStore(hook).Value.fromCostCenter.Value2;
        int siteNr = LanriNor.Client.Components.Stores.GetCurrentSite(Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<IShareStore>(hook.ServiceProvider)).Nr;
        FSharpOption<FSharpList<PartAvailable>> available = from == null ? null : ToAvailableOption(await api.GetSitePartAvailable(from.Value.Nr, partIds));
        // The ordered figures are requested for the current site's number whatever the source cost
        // centre is.
        FSharpOption<FSharpList<PartOrdered>> ordered = ToOrderedOption(await api.GetSitePartsOrdered(siteNr, partIds));
        // Sums every server row for the part. A part with no row gets 0, which is different from a
        // failed request.
        Func<Article, Article> withStock = a => !partIds.Contains(a.part.id) ? a : new Article(a.part,
                a.amount,
                available == null ? a.available : available.Value.Where(x => x.Id == a.part.id).Sum(x => x.Value),
                ordered == null ? a.ordered : ordered.Value.Where(x => x.Id == a.part.id).Sum(x => x.Debit),
                a.sitePart, a.assemblyNr, a.toolListIdent, a.jobName);
        // Reads the store again inside the transaction, so the stock is merged into the current
        // list, not the stale snapshot.
        Transact(() =>
        {
            ArticlesStore(hook).Value = ListModule.Map(ToFSharpFunc(withStock), ArticlesStore(hook).Value);
            // The selection follows (an amount command finds the selected article in the list by equality).
            if (Stores.SelectedArticleStore(hook).Value != null)
                Stores.SelectedArticleStore(hook).Value = FSharpOption<Article>.Some(withStock(Stores.SelectedArticleStore(hook).Value.Value));
        });
        return null;
    }

    /// <summary>
    /// An HTTP error becomes None (null), which tells withStock to keep the old available figure. A
    /// success becomes Some of its list.
    /// </summary>
    internal static FSharpOption<FSharpList<PartAvailable>> ToAvailableOption(FSharpResult<FSharpList<PartAvailable>, AppHttpClientExtensions.HttpError> xR) =>
        xR.IsError ? null : FSharpOption<FSharpList<PartAvailable>>.Some(xR.ResultValue);

    /// <summary>
    /// Same mapping for ordered figures: an error gives None and keeps each article's ordered
    /// value.
    /// </summary>
    internal static FSharpOption<FSharpList<PartOrdered>> ToOrderedOption(FSharpResult<FSharpList<PartOrdered>, AppHttpClientExtensions.HttpError> xR) =>
        xR.IsError ? null : FSharpOption<FSharpList<PartOrdered>>.Some(xR.ResultValue);
}
