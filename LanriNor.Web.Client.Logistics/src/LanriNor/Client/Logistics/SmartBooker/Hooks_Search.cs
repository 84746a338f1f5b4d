/*
 * Turns a scanned or typed search text into smart-booker articles. Text that matches an article
 * already in the shared list raises that article's amount. A number loads one part by unit number,
 * and any other text loads the first matching tool list together with its tools' parts. Parts and
 * tool lists come from OData queries built here, and their expands keep only the site parts of the
 * current site. Every state change runs as a small function object passed to an adaptive
 * transaction, and sounds are chosen by selector objects over the sound configuration.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Fun.Result;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core.CompilerServices;
using Fun.OData.Query;
using System.Web;
using LanriNor.Share;
using LanriNor.Share.Tool;
using System.Globalization;

namespace LanriNor.Client.Logistics.SmartBooker
{
  /// <summary>
  /// Static helpers whose nested classes are the F# function values passed to list functions,
  /// transactions and the audio player.
  /// </summary>
  public static class Hooks_Search
  {
    /// <summary>
    /// Wraps the arguments in an F# list in the given order, for top-level query lists and nested
    /// expands.
    /// </summary>
    private static FSharpList<Query> QueryList(params Query[] queries) => ListModule.OfArray<Query>(queries);

    /// <summary>
    /// Builds an expand of one navigation property with its own nested options; for example
    /// ExpandOne("Part", select, siteParts) nests the SiteParts expand inside Part.
    /// </summary>
    private static Query ExpandOne(string navigation, params Query[] queries) => Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(new Tuple<string, FSharpList<Query>>(navigation, QueryList(queries)), FSharpList<Tuple<string, FSharpList<Query>>>.Empty));

    /// <summary>
    /// Applies an F# printf format to one integer, so "SiteNr eq %d" with 3 gives "SiteNr eq 3".
    /// </summary>
    private static string FormatNumber(string format, int value) => PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>(format)).Invoke(value);

    /// <summary>
    /// Same as FormatNumber, but for one string argument with a %s format.
    /// </summary>
    private static string FormatText(string format, string value) => PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>(format)).Invoke(value);

    /// <summary>
    /// Queries at most one part whose UNr equals nr, with its site parts expanded but filtered to
    /// the current site; the result passes through handleODataResult into an optional part.
    /// </summary>
    public static Task<FSharpOption<PartArticle>> LoadPartArticle(IComponentHook hook, int nr)
    {
      Tuple<ToolApi, IShareStore> services = DIComponentExtensions.GetMultipleServices<Tuple<ToolApi, IShareStore>>(hook.ServiceProvider);
      IShareStore shareStore = services.Item2;
      ToolApi api = services.Item1;
      // The current site number limits the expanded SiteParts, so the first site part that
      // SearchArticle later takes belongs to this site.
      int siteNr = LanriNor.Client.Components.Stores.GetCurrentSite(shareStore).Nr;
      FSharpList<Query> queries = QueryList(
        ExpandOne("SiteParts", Query.NewSelectType(typeof (SitePart)), Query.NewFilter(FormatNumber("SiteNr eq %d", siteNr))),
        Query.NewFilter(FormatNumber("UNr eq %d", nr)),
        Query.NewTake(1));
      return Utils.handleODataResult(api.GetParts<PartArticle>(FSharpOption<FSharpList<Query>>.Some(queries), null, null, null, null));
    }

    /// <summary>
    /// The scanned or typed text as an article: one already collected (by unit number or mid)
    /// counts one more; a number loads that part, other text the first tool list whose ident holds
    /// it (all its tools' parts, marked with the list). Found articles are acknowledged (below
    /// their site's minimum stock with that sound), nothing found is denied; the collected
    /// articles' stock is read afterwards.
    /// </summary>
    public static async Task<Unit> SearchArticle(IComponentHook hook, string q)
    {
      // Loading flag in the share store under the key "smart-booker-IsLoadingArticles"; it is set
      // before any lookup and written back to false on each path below that returns.
      ChangeableValue<bool> loading = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<bool>("smart-booker-" + "IsLoadingArticles", false);
      TransactionModule.transact<Unit>(new Hooks_Search.SetLoadingTrueAction { @this = loading });
      // An article already collected wins over any server lookup, so scanning the same code twice
      // adds to its amount instead of adding a second entry.
      FSharpOption<Article> existing = FindArticle(hook, q);
      if (existing != null)
      {
        Hooks.PlayAudioForConfig(hook, Hooks_Search.SoundKeySelector.Instance);
        return TransactionModule.transact<Unit>(new Hooks_Search.IncrementArticleAmountAction(hook, existing.Value));
      }
      FSharpList<Article> newArticles;
      FSharpOption<ToolListArticle> toolList = null;
      // Only text that int.TryParse accepts takes the part route; "0042" loads unit number 42,
      // while "42A" is searched as a tool list ident.
      if (int.TryParse(q, out int nr))
      {
        FSharpOption<PartArticle> part = await LoadPartArticle(hook, nr);
        // The new article starts with amount 1, zero available and zero ordered, and the first
        // site part if there is one; it has no assembly, tool list ident or job name.
        newArticles = part == null ? FSharpList<Article>.Empty
          : FSharpList<Article>.Cons(new Article(part.Value, 1, 0, 0, ListModule.TryHead(part.Value.siteParts), null, null, null), FSharpList<Article>.Empty);
      }
      else
      {
        Tuple<ToolApi, IShareStore> services = DIComponentExtensions.GetMultipleServices<Tuple<ToolApi, IShareStore>>(hook.ServiceProvider);
        toolList = await LoadToolListArticle(services.Item1, LanriNor.Client.Components.Stores.GetCurrentSite(services.Item2).Nr, q, null);
        newArticles = toolList == null ? FSharpList<Article>.Empty
          : ListModule.Map(new Hooks_Search.ArticleDataApplier(toolList.Value), ListModule.Collect(Hooks_Search.ToolListArticlesMapper.Instance, toolList.Value.toolLists));
      }
      if (newArticles.IsEmpty)
      {
        Hooks.PlayAudioForConfig(hook, Hooks_Search.SoundValueSelector.Instance);
        return TransactionModule.transact<Unit>(new Hooks_Search.ClearErrorFlagAction { @this = loading });
      }
      // Example: a site part with stock 2 and order minimum 5 counts as below minimum; articles
      // without a site part never do.
      bool belowMinimum = ListModule.Exists(FuncConvert.FromFunc<Article, bool>(a => a.sitePart != null && a.sitePart.Value.StockValue < a.sitePart.Value.OrderMinValue), newArticles);
      Hooks.PlayAudioForConfig(hook, belowMinimum ? Hooks_Search.SoundLabelSelector.Instance : Hooks_Search.SoundAltKeySelector.Instance);
      // New articles go after the ones already collected; the store is read here, before the
      // transaction replaces the list.
      FSharpList<Article> all = ListModule.Append(Stores.ArticlesStore(hook).Value, newArticles);
      // No single tool is passed here, so only the tool list, when one was found, is added to its
      // store.
      TransactionModule.transact<Unit>(new Hooks_Search.ApplyLoadedArticlesAction(hook, null, toolList, newArticles, all));
      TransactionModule.transact<Unit>(new Hooks_Search.ClearLoadingFlagAction { @this = loading });
      // The stock read runs only after the flag is cleared, and its result becomes the method's
      // result.
      return await Hooks_Article.setTransactionArticleFromDB(hook);
    }

    internal static FSharpOption<Article> FindArticle(IComponentHook hook, string f)
    {
      IStoreManager storeManager1 = LanriNor.Client.Share.Hooks.GetShareStore(hook);
      // Looks only in the collected articles list; the first match by ArticleNameFilter is
      // returned, and no match gives None.
      return ListModule.TryFind<Article>(new Hooks_Search.ArticleNameFilter(f), storeManager1.CreateCVal<FSharpList<Article>>("smart-booker-" + "Articles", FSharpList<Article>.Empty).Value);
    }

    /// <summary>
    /// Queries at most one tool list whose Ident contains str, expanded down to its tools' parts
    /// and their site parts at siteNr.
    /// </summary>
    internal static Task<FSharpOption<ToolListArticle>> LoadToolListArticle(ToolApi api, int siteNr, string str, Unit unitVar)
    {
      // Expands are built inside out, each level nesting the previous one, which gives ToolList >
      // ToolNrNavigation > ToolParts > Part > SiteParts.
      Query siteParts = ExpandOne("SiteParts", Query.NewSelectType(typeof (SitePart)), Query.NewFilter(FormatNumber("SiteNr eq %d", siteNr)));
      Query part = ExpandOne("Part", Query.NewSelectType(typeof (PartArticle)), siteParts);
      Query toolParts = ExpandOne("ToolParts", Query.NewSelectType(typeof (ToolPart)), part);
      Query toolNrNavigation = ExpandOne("ToolNrNavigation", Query.NewSelectType(typeof (AssemblyArticle)), toolParts);
      Query toolList = ExpandOne("ToolList", Query.NewSelectType(typeof (ToolList)), toolNrNavigation);
      // Single quotes are doubled for the OData string literal before URL encoding, so "ab'c"
      // becomes "ab''c" and a space becomes "+"; null text searches for "".
      string escaped = (str ?? "").Replace("'", "''");
      FSharpList<Query> queries = QueryList(
        toolList,
        Query.NewFilter(FormatText("contains(Ident, '%s')", HttpUtility.UrlEncode(escaped))),
        Query.NewTake(1));
      return Utils.handleODataResult(api.GetToolLists<ToolListArticle>(FSharpOption<FSharpList<Query>>.Some(queries), null, null));
    }

    /// <summary>
    /// Predicate for FindArticle: an article matches when its unit number written in invariant
    /// digits, or its mid, equals the search text exactly and case-sensitively.
    /// </summary>
    [Serializable]
    internal sealed class ArticleNameFilter : FSharpFunc<Article, bool>
    {
      public string SearchText;

      internal ArticleNameFilter(string searchText) => this.SearchText = searchText;

      public override bool Invoke(Article x)
      {
        FSharpOption<int> unr = x.part.unr;
        // A missing unit number compares as "", so an empty search text matches any article
        // without one.
        string strB = unr != null ? unr.Value.ToString(CultureInfo.InvariantCulture) : "";
        string str1 = SearchText;
        if (string.Equals(strB, str1))
          return true;
        string strB1 = x.part.mid;
        string str2 = SearchText;
        return string.Equals(strB1, str2);
      }
    }

    /// <summary>
    /// Sets the loading flag to true when run by transact.
    /// </summary>
    [Serializable]
    internal sealed class SetLoadingTrueAction : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<bool> @this;

      public override Unit Invoke(Unit unitVar0)
      {
        this.@this.Value = true;
        return (Unit) null;
      }
    }

    /// <summary>
    /// Sound selectors pick one sound from the configuration for PlayAudioForConfig; this one
    /// returns the accepted sound for a repeated scan.
    /// </summary>
    [Serializable]
    internal sealed class SoundKeySelector : FSharpFunc<Sounds, string>
    {
      internal static readonly Hooks_Search.SoundKeySelector Instance = new Hooks_Search.SoundKeySelector();

      public override string Invoke(Sounds x) => x.entryAcceptedSound;
    }

    /// <summary>
    /// Replaces every element structurally equal to OldArticle with newA and keeps the rest, so
    /// equal duplicates are all updated.
    /// </summary>
    [Serializable]
    internal sealed class ArticleReplacer : FSharpFunc<Article, Article>
    {
      public Article OldArticle;
      public Article newA;

      internal ArticleReplacer(Article oldArticle, Article newA)
      {
        this.OldArticle = oldArticle;
        this.newA = newA;
      }

      public override Article Invoke(Article x) => !LanguagePrimitives.GenericEqualityComparer.Equals((object) this.OldArticle, (object) x) ? x : this.newA;
    }

    /// <summary>
    /// Raises the amount of an already collected article, selects it, swaps it into the articles
    /// list and writes false to the loading flag key, all within one transaction.
    /// </summary>
    [Serializable]
    internal sealed class IncrementArticleAmountAction : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;
      public Article TargetArticle;

      internal IncrementArticleAmountAction(IComponentHook hook, Article targetArticle)
      {
        this.hook = hook;
        this.TargetArticle = targetArticle;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        // The raised amount goes through ensureAmount with bounds 0 and 1000; all other fields are
        // copied unchanged.
        Article updated = new Article(this.TargetArticle.part, Utils.ensureAmount<int>(0, 1000, this.TargetArticle.amount + 1), this.TargetArticle.available, this.TargetArticle.ordered, this.TargetArticle.sitePart, this.TargetArticle.assemblyNr, this.TargetArticle.toolListIdent, this.TargetArticle.jobName);
        Stores.SelectedArticleStore(this.hook).Value = FSharpOption<Article>.Some(updated);
        IStoreManager storeManager1 = LanriNor.Client.Share.Hooks.GetShareStore(this.hook);
        // The list is read and written under the same "smart-booker-Articles" key, with the old
        // article mapped to the updated one.
        storeManager1.CreateCVal<FSharpList<Article>>("smart-booker-" + "Articles", FSharpList<Article>.Empty).Value = ListModule.Map<Article, Article>((FSharpFunc<Article, Article>) new Hooks_Search.ArticleReplacer(this.TargetArticle, updated), LanriNor.Client.Share.Hooks.GetShareStore(this.hook).CreateCVal<FSharpList<Article>>("smart-booker-" + "Articles", FSharpList<Article>.Empty).Value);
        IStoreManager storeManager2 = LanriNor.Client.Share.Hooks.GetShareStore(this.hook);
        storeManager2.CreateCVal<bool>("smart-booker-" + "IsLoadingArticles", false).Value = false;
        return (Unit) null;
      }
    }

    /// <summary>
    /// Marks an article with the tool list it was loaded from, keeping every other field.
    /// </summary>
    [Serializable]
    internal sealed class ArticleDataApplier : FSharpFunc<Article, Article>
    {
      public ToolListArticle data;

      internal ArticleDataApplier(ToolListArticle data) => this.data = data;

      public override Article Invoke(Article s)
      {
        string str = data.articleIdent;
        return new Article(s.part, s.amount, s.available, s.ordered, s.sitePart, s.assemblyNr, FSharpOption<string>.Some(str), s.jobName);
      }
    }

    /// <summary>
    /// Turns one tool list into articles by running processAssemblyArticles on its assembly
    /// reference.
    /// </summary>
    [Serializable]
    internal sealed class ToolListArticlesMapper : FSharpFunc<ToolList, FSharpList<Article>>
    {
      internal static readonly Hooks_Search.ToolListArticlesMapper Instance = new Hooks_Search.ToolListArticlesMapper();

      public override FSharpList<Article> Invoke(ToolList x) => Utils.processAssemblyArticles(x.assemblyRef);
    }

    /// <summary>
    /// Sound played when at least one new article is below its site's minimum stock.
    /// </summary>
    [Serializable]
    internal sealed class SoundLabelSelector : FSharpFunc<Sounds, string>
    {
      internal static readonly Hooks_Search.SoundLabelSelector Instance = new Hooks_Search.SoundLabelSelector();

      public override string Invoke(Sounds x) => x.belowMinimumInventorySound;
    }

    /// <summary>
    /// Accepted sound for newly found articles that are all at or above their minimum.
    /// </summary>
    [Serializable]
    internal sealed class SoundAltKeySelector : FSharpFunc<Sounds, string>
    {
      internal static readonly Hooks_Search.SoundAltKeySelector Instance = new Hooks_Search.SoundAltKeySelector();

      public override string Invoke(Sounds x) => x.entryAcceptedSound;
    }

    /// <summary>
    /// Denied sound played when neither a part nor a tool list was found.
    /// </summary>
    [Serializable]
    internal sealed class SoundValueSelector : FSharpFunc<Sounds, string>
    {
      internal static readonly Hooks_Search.SoundValueSelector Instance = new Hooks_Search.SoundValueSelector();

      public override string Invoke(Sounds x) => x.entryDeniedSound;
    }

    /// <summary>
    /// Applies a completed search in one transaction: a given tool or tool list goes to the front
    /// of its store, the articles list is replaced with allArticles, and the first new article
    /// becomes the selection.
    /// </summary>
    [Serializable]
    internal sealed class ApplyLoadedArticlesAction : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;
      public FSharpOption<AssemblyArticle> tool;
      public FSharpOption<ToolListArticle> toolList;
      public FSharpList<Article> newArticles;
      public FSharpList<Article> allArticles;

      internal ApplyLoadedArticlesAction(IComponentHook hook, FSharpOption<AssemblyArticle> tool, FSharpOption<ToolListArticle> toolList, FSharpList<Article> newArticles, FSharpList<Article> allArticles)
      {
        this.hook = hook;
        this.tool = tool;
        this.toolList = toolList;
        this.newArticles = newArticles;
        this.allArticles = allArticles;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        if (this.tool != null)
        {
          FSharpOption<AssemblyArticle> tool = this.tool;
          AssemblyArticle assemblyArticle = tool.Value;
          Stores.AssemblyArticlesStore(this.hook).Value = Operators.op_Append<AssemblyArticle>(FSharpList<AssemblyArticle>.Cons(assemblyArticle, FSharpList<AssemblyArticle>.Empty), Stores.AssemblyArticlesStore(this.hook).Value);
        }
        if (this.toolList != null)
        {
          FSharpOption<ToolListArticle> toolList = this.toolList;
          ToolListArticle toolListArticle = toolList.Value;
          Stores.ToolListArticlesStore(this.hook).Value = Operators.op_Append<ToolListArticle>(FSharpList<ToolListArticle>.Cons(toolListArticle, FSharpList<ToolListArticle>.Empty), Stores.ToolListArticlesStore(this.hook).Value);
        }
        IStoreManager storeManager1 = LanriNor.Client.Share.Hooks.GetShareStore(this.hook);
        storeManager1.CreateCVal<FSharpList<Article>>("smart-booker-" + "Articles", FSharpList<Article>.Empty).Value = this.allArticles;
        // TryHead gives None for an empty list, which clears the selection.
        Stores.SelectedArticleStore(this.hook).Value = ListModule.TryHead<Article>(this.newArticles);
        return (Unit) null;
      }
    }

    /// <summary>
    /// Resets the loading flag after found articles have been stored.
    /// </summary>
    [Serializable]
    internal sealed class ClearLoadingFlagAction : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<bool> @this;

      public override Unit Invoke(Unit unitVar0)
      {
        this.@this.Value = false;
        return (Unit) null;
      }
    }

    /// <summary>
    /// A second selector that returns the denied sound.
    /// </summary>
    [Serializable]
    internal sealed class SoundAltValueSelector : FSharpFunc<Sounds, string>
    {
      internal static readonly Hooks_Search.SoundAltValueSelector Instance = new Hooks_Search.SoundAltValueSelector();

      public override string Invoke(Sounds x) => x.entryDeniedSound;
    }

    /// <summary>
    /// Resets the loading flag when the search found nothing.
    /// </summary>
    [Serializable]
    internal sealed class ClearErrorFlagAction : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<bool> @this;

      public override Unit Invoke(Unit unitVar0)
      {
        this.@this.Value = false;
        return (Unit) null;
      }
    }

    /// <summary>
    /// Sets the held flag to false when run by transact.
    /// </summary>
    [Serializable]
    internal sealed class ClearBusyFlagAction : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<bool> @this;

      public override Unit Invoke(Unit unitVar0)
      {
        this.@this.Value = false;
        return (Unit) null;
      }
    }
  }
}
