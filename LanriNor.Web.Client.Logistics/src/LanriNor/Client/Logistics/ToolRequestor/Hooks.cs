/*
 * Keeps the tool-requester screen's state in changeable values held by the shared store, each
 * found by a fixed string key, and offers helpers that change those values inside adaptive
 * transactions. Selected articles live in two cells that belong together: a list of request
 * articles and a map from article to amount. Adding, removing and resetting run as small function
 * objects passed to transact, so that dependents see each change to both cells as one update.
 * UseTransactions loads account details through UseLocalData and keeps only rows whose source
 * account belongs to the current site. The remaining function objects build OData filter text,
 * turn request articles into booking articles and match cost centers by site or number.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace LanriNor.Client.Logistics.ToolRequestor
{
    [CompilationMapping(SourceConstructFlags.Module)]
    [AutoOpen]
    public static partial class Hooks
    {
        /// <summary>
        /// Returns the selected-machine cell from the shared store, keyed by the prefix plus
        /// "SelectedMachine". Its starting value is None, which means no cost center is chosen yet.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 0 })]
        public static FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Share.Logistics.CostCenter>> UseSelectedMachine(Fun.Blazor.IComponentHook a)
        {
            return ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<FSharpOption<LanriNor.Share.Logistics.CostCenter>>(string.Concat("too-requester-", "SelectedMachine"), null);
        }

        /// <summary>
        /// Returns the article-loading flag from the shared store. The flag starts as false.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 0 })]
        public static FSharp.Data.Adaptive.ChangeableValue<bool> UseIsLoadingArticle(Fun.Blazor.IComponentHook a)
        {
            return ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<bool>(string.Concat("too-requester-", "IsLoadingArticle"), false);
        }

        /// <summary>
        /// Returns the list of selected request articles, which starts empty. The part and assembly
        /// add actions push new entries onto the front, so the newest article comes first.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 0 })]
        public static FSharp.Data.Adaptive.ChangeableValue<FSharpList<RequestArticle>> UseSelectedArticles(Fun.Blazor.IComponentHook a)
        {
            return ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<FSharpList<RequestArticle>>(string.Concat("too-requester-", "SelectedRequestArticles"), ListModule.Empty<RequestArticle>());
        }

        /// <summary>
        /// Returns the amount for each selected article, which starts as an empty map. Its keys are
        /// the same RequestArticle values as in the selected list. Removal and reset change the
        /// list and this map together.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 0 })]
        public static FSharp.Data.Adaptive.ChangeableValue<FSharpMap<RequestArticle, int>> UseSelectedArticleAmounts(Fun.Blazor.IComponentHook a)
        {
            return ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<FSharpMap<RequestArticle, int>>(string.Concat("too-requester-", "SelectedRequestArticlesAmount"), MapModule.Empty<RequestArticle, int>());
        }

        /// <summary>
        /// Returns the free-text request notes, which start as the empty string.
        /// ResetRequesterAction sets them back to that value.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 0 })]
        public static FSharp.Data.Adaptive.ChangeableValue<string> UseRequestNotes(Fun.Blazor.IComponentHook a)
        {
            return ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<string>(string.Concat("too-requester-", "RequestNotes"), "");
        }

        /// <summary>
        /// Sets the amount for one article inside a transaction. Because Map.Add replaces an
        /// existing key, a map holding A→2 becomes A→5 after AddArticle(hook, A, 5), not A→7. The
        /// selected-article list is not changed here.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 2 })]
        public static void AddArticle(Fun.Blazor.IComponentHook hook, RequestArticle article, int amount)
        {
            var stateMap = UseSelectedArticleAmounts(hook);
            FSharp.Data.Adaptive.TransactionModule.transact<Unit>(new AddArticleAmountAction(article, amount, stateMap));
        }

        /// <summary>
        /// Removes the article from both the list and the amounts map inside one transaction, so
        /// dependents never see it in one cell and not the other. An article that is not selected
        /// leaves both cells unchanged.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void RemoveArticle(Fun.Blazor.IComponentHook hook, RequestArticle article)
        {
            FSharpFunc<Unit, Unit> removeFn = new RemoveArticleAction(hook, article);
            FSharp.Data.Adaptive.TransactionModule.transact<Unit>(removeFn);
        }

        /// <summary>
        /// Turns the HTTP result into a loading state. Ok becomes Loaded with the whole OData
        /// result. Error becomes NotStartYet, which drops the HttpError, so the caller sees the
        /// same state as before any load.
        /// </summary>
        internal static Fun.Result.LoadingState<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> ToLoadingState(FSharpResult<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>, AppHttpClientExtensions.HttpError> x)
        {
            if (x.IsOk)
            {
                var x2 = x.ResultValue;
                return Fun.Result.LoadingState<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.NewLoaded(x2);
            }
            else
            {
                return Fun.Result.LoadingState<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.NotStartYet;
            }
        }

        /// <summary>
        /// Carries the loading state over to a filtered list of rows. NotStartYet and Loading pass
        /// through without data. Loaded and Reloading keep their case, but only rows whose source
        /// account site matches the current site stay in the list. Each predicate call reads the
        /// current site from the shared store again.
        /// </summary>
        internal static Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> FilterLoadingState(Fun.Blazor.IComponentHook hook, Fun.Result.LoadingState<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> state)
        {
            if (state.IsNotStartYet)
            {
                return Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.NotStartYet;
            }
            else if (state.IsLoading)
            {
                return Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.Loading;
            }
            else if (state.IsLoaded)
            {
                // The cast matches the IsLoaded test above. Item is the OData result, and its
                // Value is the row list being filtered.
                var x = ((Fun.Result.LoadingState<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.Loaded)(object)state).Item;
                return Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.NewLoaded(ListModule.Filter<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>(new CurrentStoreDetailFilter(hook), x.Value));
            }
            else
            {
                // None of the three earlier tests matched, and the cast treats the state as
                // Reloading. Its rows go through the same site test as in the Loaded branch.
                var x = ((Fun.Result.LoadingState<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.Reloading)(object)state).Item;
                return Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.NewReloading(ListModule.Filter<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>(new CurrentStoreDetailMatcher(hook), x.Value));
            }
        }

        /// <summary>
        /// Loads the account-detail rows under the key "tool-requester-transactions". An omitted
        /// reload argument becomes false. The function passed on receives a LogisticsApi and
        /// returns a task of a loading state whose list is already filtered.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>> UseTransactions(Fun.Blazor.IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            FSharpFunc<LanriNor.Client.Components.LogisticsApi, Task<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>>> fn = new LoadTransactionsFunction(hook);
            return LanriNor.Client.Share.Hooks.UseLocalData<
                FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>,
                LanriNor.Client.Components.LogisticsApi
            >(
                hook,
                "tool-requester-transactions",
                Operators.DefaultArg<bool>(reload, false),
                fn);
        }

        [Serializable]
        internal sealed partial class AddArticleAmountAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The article, amount and amounts cell that AddArticle passes in. The object is run
            /// once by transact.
            /// </summary>
            public RequestArticle article;

            public int amount;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharp.Data.Adaptive.ChangeableValue<FSharpMap<RequestArticle, int>> @this;

            public override Unit Invoke(Unit unitVar0)
            {
                // Map.Add returns a new map with the amount for the article replaced or added.
                // Assigning it to Value publishes that map to dependents.
                this.@this.Value = this.@this.Value.Add(article, amount);
                return null;
            }
        }

        [Serializable]
        internal sealed class ExcludeArticlePredicate : FSharpFunc<RequestArticle, bool>
        {
            /// <summary>
            /// The article to exclude when the selected list is filtered in RemoveArticleAction.
            /// </summary>
            public RequestArticle article;

            [DebuggerNonUserCode]
            internal ExcludeArticlePredicate(RequestArticle article)
            {
                this.article = article;
            }

            public override bool Invoke(RequestArticle y)
            {
                // Generic equality compares the union case and its contents. Every list entry
                // equal to the article is dropped, including duplicates left by repeated add
                // actions.
                return !article.Equals(y, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        [Serializable]
        internal sealed class RemoveArticleAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The hook gives access to the shared-store cells, and the article is the one to
            /// remove from them.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            public RequestArticle article;

            [DebuggerNonUserCode]
            internal RemoveArticleAction(Fun.Blazor.IComponentHook hook, RequestArticle article)
            {
                this.hook = hook;
                this.article = article;
            }

            public override Unit Invoke(Unit _arg1)
            {
                // Rebuilds the list without any entry equal to the article and stores the result
                // back in the same cell.
                UseSelectedArticles(hook).Value = ListModule.Filter<RequestArticle>(new ExcludeArticlePredicate(article), UseSelectedArticles(hook).Value);
                // Map.Remove on a key that is absent returns the map unchanged, so removing an
                // article that has no amount is harmless.
                UseSelectedArticleAmounts(hook).Value = UseSelectedArticleAmounts(hook).Value.Remove(article);
                return null;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ActionTypeFilterClause
        {
            /// <summary>
            /// The or-builder whose EQ calls and operator join the action-type conditions.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> OrBuilder;

            public ActionTypeFilterClause(Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> orBuilder)
            {
                this.OrBuilder = orBuilder;
            }

            internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
            {
                // Starts from the empty combinator and chains two equality conditions on
                // ActionTypeNr, with values 1 and then 9. The or-builder joins them, so a row
                // matches with either number.
                return OrBuilder.EQ(OrBuilder.EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, "ActionTypeNr", 1), "ActionTypeNr", 9).Invoke(sb);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class AndFilterClause
        {
            /// <summary>
            /// The and-builder whose operator comes before the parenthesised inner query.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> AndBuilder;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataFilterContext<object> x;

            public AndFilterClause(Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> andBuilder, Fun.OData.Query.DslCE.ODataFilterContext<object> x)
            {
                this.AndBuilder = andBuilder;
                this.x = x;
            }

            internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
            {
                // Renders the inner filter context to text first, to find out whether there is
                // anything to add.
                var s = x.ToQuery();
                // With an empty inner query the builder is returned untouched. This avoids a stray
                // operator or an empty pair of parentheses in the filter.
                if (string.IsNullOrEmpty(s))
                {
                    return sb;
                }

                // Appends the and-operator and then the inner query in parentheses, so the
                // or-group keeps its grouping inside the larger filter.
                return sb.Append(this.AndBuilder.Operator).Append("(").Append(s).Append(")");
            }
        }

        [Serializable]
        internal sealed class InnerStringFunction : FSharpFunc<string, string>
        {
            /// <summary>
            /// The one-argument function left after the formatter has received its first string.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> Inner;

            [DebuggerNonUserCode]
            internal InnerStringFunction(FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string arg20)
            {
                // Passes the second string to the inner function and returns the finished text.
                return Inner.Invoke(arg20);
            }
        }

        [Serializable]
        internal sealed class StringFunctionComposer : FSharpFunc<string, FSharpFunc<string, string>>
        {
            /// <summary>
            /// The curried "%s eq %s" formatter. Invoke applies the first string and wraps the
            /// remaining function.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> Outer;

            [DebuggerNonUserCode]
            internal StringFunctionComposer(FSharpFunc<string, FSharpFunc<string, string>> outer)
            {
                this.Outer = outer;
            }

            public override FSharpFunc<string, string> Invoke(string arg10)
            {
                FSharpFunc<string, string> inner = Outer.Invoke(arg10);
                return new InnerStringFunction(inner);
            }
        }

        [Serializable]
        internal sealed class RoleUserRoleIdFilter : FSharpFunc<LanriNor.Share.Account.Role, string>
        {
            /// <summary>
            /// A single shared instance; the object holds no state.
            /// </summary>
            internal static readonly RoleUserRoleIdFilter Instance = new RoleUserRoleIdFilter();

            [DebuggerNonUserCode]
            internal RoleUserRoleIdFilter()
            {
            }

            public override string Invoke(LanriNor.Share.Account.Role x)
            {
                // The format "%s eq %s" takes two strings, the field name and then the value, and
                // yields the text of the equality.
                var formatter = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(
                    new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s eq %s"));
                // Formats the role's UserRoleId with the invariant culture and URL-encodes it. For
                // example, an id of 42 gives "UserRoleId eq 42".
                return FSharpFunc<string, string>.InvokeFast<string>(new StringFunctionComposer(formatter), "UserRoleId", System.Web.HttpUtility.UrlEncode(x.UserRoleId.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed partial class HookOrFilterHolder
        {
            /// <summary>
            /// Pairs the component hook with a fresh or-builder. CombinedFilterClause wraps this
            /// holder's Invoke as the combinator for its second clause, and the hook gives that
            /// clause access to the shared store.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> OrBuilder;

            public HookOrFilterHolder(Fun.Blazor.IComponentHook hook, Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> orBuilder)
            {
                this.hook = hook;
                this.OrBuilder = orBuilder;
            }
        }

        [Serializable]
        internal sealed class CurrentStoreDetailFilter : FSharpFunc<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, bool>
        {
            /// <summary>
            /// The hook used on each call to read the current site from the shared store.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal CurrentStoreDetailFilter(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }

            public override bool Invoke(LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail t)
            {
                var stores = LanriNor.Client.Share.Hooks.GetShareStore(this.hook);
                var store = LanriNor.Client.Components.Stores.GetCurrentSite(stores);
                int siteNr = store.Nr;
                int currentSiteNr = siteNr;
                int accountSiteNr = t.accountFrom.SiteNr;
                // The difference is zero exactly when the two site numbers are equal. With the
                // current site 3, an account on site 3 is kept and one on site 4 is dropped.
                return currentSiteNr - accountSiteNr == 0;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class CombinedFilterClause
        {
            /// <summary>
            /// The hook passed on to the second or-group, and the and-builder whose operator joins
            /// both groups onto the query.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> AndBuilder;

            public CombinedFilterClause(Fun.Blazor.IComponentHook hook, Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> andBuilder)
            {
                this.hook = hook;
                this.AndBuilder = andBuilder;
            }

            internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
            {
                // Builds the action-type or-group from a fresh or-builder and wraps it as a filter
                // context with that builder's operator.
                var x = new ActionTypeFilterClause(new Fun.OData.Query.DslCE.ODataOrFilterBuilder<object>());
                Fun.OData.Query.DslCE.Internal.FilterCombinator fc = new Fun.OData.Query.DslCE.Internal.FilterCombinator(x.Invoke);
                Fun.OData.Query.DslCE.ODataFilterContext<object> q = new Fun.OData.Query.DslCE.ODataFilterContext<object>(x.OrBuilder.Operator, fc);
                // Appends the action-type group through AndFilterClause. It goes in as the
                // and-operator followed by the group in parentheses, or adds nothing if the group
                // renders empty.
                var ret = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new AndFilterClause(this.AndBuilder, q).Invoke).Invoke(sb);
                Fun.OData.Query.DslCE.ODataOrFilterBuilder<object> y = new Fun.OData.Query.DslCE.ODataOrFilterBuilder<object>();
                // Builds the second or-group from the hook-based holder and renders it separately,
                // so it can be skipped when it comes out empty.
                fc = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new HookOrFilterHolder(hook, y).Invoke);
                q = new Fun.OData.Query.DslCE.ODataFilterContext<object>(y.Operator, fc);
                var query = q.ToQuery();
                if (string.IsNullOrEmpty(query))
                {
                    return ret;
                }

                // Appends the second group after the first with the same and-operator and
                // parentheses, so both groups must hold for a row.
                return ret.Append(this.AndBuilder.Operator).Append("(").Append(query).Append(")");
            }
        }

        [Serializable]
        internal sealed class CurrentStoreDetailMatcher : FSharpFunc<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, bool>
        {
            /// <summary>
            /// The hook used to read the current site on each call. This matcher applies the same
            /// site-equality test as CurrentStoreDetailFilter and serves the Reloading branch.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal CurrentStoreDetailMatcher(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }

            public override bool Invoke(LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail t)
            {
                var stores = LanriNor.Client.Share.Hooks.GetShareStore(this.hook);
                var store = LanriNor.Client.Components.Stores.GetCurrentSite(stores);
                int siteNr = store.Nr;
                int currentSiteNr = siteNr;
                int accountSiteNr = t.accountFrom.SiteNr;
                return currentSiteNr - accountSiteNr == 0;
            }
        }

        [Serializable]
        internal sealed class LoadResultMapper : FSharpFunc<FSharpResult<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>, AppHttpClientExtensions.HttpError>, Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>>
        {
            /// <summary>
            /// The hook that FilterLoadingState needs for its site test.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal LoadResultMapper(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> Invoke(FSharpResult<AppHttpClientExtensions.ODataResult<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>, AppHttpClientExtensions.HttpError> x)
            {
                // The raw result is converted first and then filtered. An error therefore arrives
                // as NotStartYet and passes through with no list.
                return FilterLoadingState(hook, ToLoadingState(x));
            }
        }

        [Serializable]
        internal sealed partial class LoadTransactionsFunction : FSharpFunc<LanriNor.Client.Components.LogisticsApi, Task<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>>>
        {
            /// <summary>
            /// The hook that UseTransactions captures. This function object receives a LogisticsApi
            /// and produces the task of filtered rows.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal LoadTransactionsFunction(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }
        }

        [Serializable]
        internal sealed class AddPartArticleAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The hook for the selection cells and the part to add as a request article.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Logistics.SmartBooker.PartArticle part;

            [DebuggerNonUserCode]
            internal AddPartArticleAction(Fun.Blazor.IComponentHook hook, LanriNor.Client.Logistics.SmartBooker.PartArticle part)
            {
                this.hook = hook;
                this.part = part;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Wraps the part in the Part case, so it can share the list and map with
                // assemblies.
                RequestArticle article = RequestArticle.NewPart(part);
                // Pushes the article onto the front of the list without checking for an existing
                // copy. Adding the same part twice lists it twice.
                var tmp = FSharpList<RequestArticle>.Cons(article, UseSelectedArticles(hook).Value);
                UseSelectedArticles(hook).Value = tmp;
                var stateMap = UseSelectedArticleAmounts(hook);
                var v = UseSelectedArticleAmounts(hook).Value;
                // Keeps the amount already stored for this article, and otherwise starts at 1. A
                // new part gets 1; a part already at 3 stays at 3.
                FSharpOption<int> a = MapModule.TryFind<RequestArticle, int>(article, UseSelectedArticleAmounts(this.hook).Value);
                int h;
                if (a != null)
                {
                    int value = a.Value;
                    h = value;
                }
                else
                {
                    h = 1;
                }

                // Writes the chosen amount into the map read above and publishes it to the amounts
                // cell.
                v = v.Add(article, h);
                stateMap.Value = v;
                return null;
            }
        }

        [Serializable]
        internal sealed class AddAssemblyArticleAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The hook for the selection cells and the assembly to add as a request article.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Logistics.SmartBooker.AssemblyArticle assembly;

            [DebuggerNonUserCode]
            internal AddAssemblyArticleAction(Fun.Blazor.IComponentHook hook, LanriNor.Client.Logistics.SmartBooker.AssemblyArticle assembly)
            {
                this.hook = hook;
                this.assembly = assembly;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Wraps the assembly in the Assembly case and pushes it onto the front of the
                // list, with no duplicate check, the same way as the part action.
                RequestArticle article = RequestArticle.NewAssembly(assembly);
                var tmp = FSharpList<RequestArticle>.Cons(article, UseSelectedArticles(hook).Value);
                UseSelectedArticles(hook).Value = tmp;
                var stateMap = UseSelectedArticleAmounts(hook);
                var v = UseSelectedArticleAmounts(hook).Value;
                // An existing amount is kept, and otherwise the article starts at 1, the same way
                // as for parts.
                FSharpOption<int> a = MapModule.TryFind<RequestArticle, int>(article, UseSelectedArticleAmounts(this.hook).Value);
                int h;
                if (a != null)
                {
                    int value = a.Value;
                    h = value;
                }
                else
                {
                    h = 1;
                }

                v = v.Add(article, h);
                stateMap.Value = v;
                return null;
            }
        }

        [Serializable]
        internal sealed class SiteNrMatchPredicate : FSharpFunc<LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig, bool>
        {
            /// <summary>
            /// The site number that each config is compared with.
            /// </summary>
            public int siteNr;

            [DebuggerNonUserCode]
            internal SiteNrMatchPredicate(int siteNr)
            {
                this.siteNr = siteNr;
            }

            public override bool Invoke(LanriNor.Client.Logistics.SmartBooker.SiteCostCenterConfig x)
            {
                int configSiteNr = x.siteNr;
                // Returns true when the config's siteNr equals the captured number. For example, a
                // capture of 7 matches a config with siteNr 7.
                return configSiteNr - siteNr == 0;
            }
        }

        [Serializable]
        internal sealed class CostCenterByStoreNrFinder : FSharpFunc<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, FSharpOption<LanriNor.Share.Logistics.CostCenter>>
        {
            /// <summary>
            /// The number to match against each row's source account. None never matches, because
            /// the compared value is always Some.
            /// </summary>
            public FSharpOption<int> toolStoreNr;

            [DebuggerNonUserCode]
            internal CostCenterByStoreNrFinder(FSharpOption<int> toolStoreNr)
            {
                this.toolStoreNr = toolStoreNr;
            }

            public override FSharpOption<LanriNor.Share.Logistics.CostCenter> Invoke(LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail x)
            {
                int nr = x.accountFrom.Nr;
                // With toolStoreNr Some 5, a row whose accountFrom.Nr is 5 yields Some of that
                // cost center, and a row with any other number yields None.
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(FSharpOption<int>.Some(nr), this.toolStoreNr))
                {
                    return FSharpOption<LanriNor.Share.Logistics.CostCenter>.Some(x.accountFrom);
                }

                return null;
            }
        }

        [Serializable]
        internal sealed class PartRequestToArticleMapper : FSharpFunc<RequestArticle, FSharpOption<LanriNor.Client.Logistics.SmartBooker.Article>>
        {
            /// <summary>
            /// The hook used to read the amounts map for each request article.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal PartRequestToArticleMapper(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }

            public override FSharpOption<LanriNor.Client.Logistics.SmartBooker.Article> Invoke(RequestArticle request)
            {
                if ((object)request is RequestArticle.Part)
                {
                    RequestArticle.Part a = (RequestArticle.Part)(object)request;
                    LanriNor.Client.Logistics.SmartBooker.PartArticle item = a.item;
                    LanriNor.Client.Logistics.SmartBooker.PartArticle partArticle = item;
                    // Uses the stored amount, and otherwise 0. A part with no entry in the map
                    // becomes an Article with amount 0, whereas the add actions start at 1.
                    FSharpOption<int> a2 = MapModule.TryFind<RequestArticle, int>(request, UseSelectedArticleAmounts(this.hook).Value);
                    int amount;
                    if (a2 != null)
                    {
                        int value = a2.Value;
                        amount = value;
                    }
                    else
                    {
                        amount = 0;
                    }

                    // Builds the booking article from the part and its amount. The remaining
                    // constructor arguments are set to zero or null.
                    var thePart = new LanriNor.Client.Logistics.SmartBooker.Article(partArticle, amount, 0, 0, null, null, null, null);
                    return FSharpOption<LanriNor.Client.Logistics.SmartBooker.Article>.Some(thePart);
                }

                // Assembly entries give None here, so a choose over the selection keeps only
                // parts.
                return null;
            }
        }

        [Serializable]
        internal sealed partial class RequestToArticlesMapper : FSharpFunc<RequestArticle, FSharpList<LanriNor.Client.Logistics.SmartBooker.Article>>
        {
            /// <summary>
            /// The hook that gives access to the selection cells. This function object maps one
            /// request article to a list of booking articles.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal RequestToArticlesMapper(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }
        }

        [Serializable]
        internal sealed class AssemblyArticleExtractor : FSharpFunc<RequestArticle, FSharpOption<LanriNor.Client.Logistics.SmartBooker.AssemblyArticle>>
        {
            /// <summary>
            /// A single shared instance; the extractor holds no state.
            /// </summary>
            internal static readonly AssemblyArticleExtractor Instance = new AssemblyArticleExtractor();

            [DebuggerNonUserCode]
            internal AssemblyArticleExtractor()
            {
            }

            public override FSharpOption<LanriNor.Client.Logistics.SmartBooker.AssemblyArticle> Invoke(RequestArticle _arg3)
            {
                // Returns the AssemblyArticle inside an Assembly entry, and None for parts, so a
                // choose over the list collects only assemblies.
                if ((object)_arg3 is RequestArticle.Assembly)
                {
                    RequestArticle.Assembly a = (RequestArticle.Assembly)(object)_arg3;
                    return FSharpOption<LanriNor.Client.Logistics.SmartBooker.AssemblyArticle>.Some(a.item);
                }

                return null;
            }
        }

        [Serializable]
        internal sealed class ResetRequesterAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The hook for the cells that are cleared together.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal ResetRequesterAction(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Empties the list and the amounts map together and resets the notes to "". The
                // selected machine and the loading flag keep their values.
                UseSelectedArticles(hook).Value = FSharpList<RequestArticle>.Empty;
                UseSelectedArticleAmounts(hook).Value = MapModule.Empty<RequestArticle, int>();
                UseRequestNotes(hook).Value = "";
                return null;
            }
        }
    }
}
