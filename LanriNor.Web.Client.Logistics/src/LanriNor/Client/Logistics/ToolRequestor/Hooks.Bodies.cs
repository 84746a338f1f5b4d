/*
 * Turns a part number or a tool number into an article in the tool request, and sends the finished
 * request. AddPartById and AddToolById run their fetch through Loading, which keeps the
 * article-loading flag raised while the request is in flight. They then add the found article in a
 * transaction. SubmitRequest reads the site, its cost-centre config, the loaded booking rules, the
 * machine, the selected articles and the notes once, at the moment of the call. It builds one
 * draft for the smart booker and resets the requestor only when the booker reports success.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using SmartBooker = LanriNor.Client.Logistics.SmartBooker;

namespace LanriNor.Client.Logistics.ToolRequestor
{
    /// <summary>
    /// The tool requestor's lost bodies: the booking rules it may request along, parts and tools
    /// picked by id, and the request itself, sent as a tool-request draft the smart booker takes up.
    /// </summary>
    public static partial class Hooks
    {
        /// <summary>
        /// Builds an expand clause for a single navigation property by wrapping its nested queries
        /// in a one-entry F# list. Calls can be nested inside each other, as AddToolById does, to
        /// expand navigations within navigations.
        /// </summary>
        static Query Expand(string navigation, params Query[] queries) =>
            Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(Tuple.Create(navigation, ListModule.OfArray(queries)), FSharpList<Tuple<string, FSharpList<Query>>>.Empty));

        /// <summary>A part's stock at the current site (its SiteParts of that site only).</summary>
        static Query SitePartsHere(IComponentHook hook) =>
            Expand("SiteParts", Query.NewSelectType(typeof(SmartBooker.SitePart)), Query.NewFilter($"SiteNr eq {LanriNor.Client.Components.Stores.GetCurrentSite(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Nr}"));

        /// <summary>
        /// Wraps an async fetch so that the article-loading flag is true while it runs. The flag is
        /// set and cleared in two separate transactions, so observers see both changes. The finally
        /// block clears the flag even when load throws, and the exception still reaches the caller.
        /// The null result is the F# unit value.
        /// </summary>
        static async Task<Unit> Loading(IComponentHook hook, Func<Task> load)
        {
            ChangeableValue<bool> isLoading = UseIsLoadingArticle(hook);
            TransactionModule.transact(FuncConvert.FromAction(() => isLoading.Value = true));
            try { await load(); }
            finally { TransactionModule.transact(FuncConvert.FromAction(() => isLoading.Value = false)); }
            return null;
        }

        /// <summary>The part with this id (with its stock at the current site) is added to the request.</summary>
        public static Task<Unit> AddPartById(IComponentHook hook, int id) => Loading(hook, async () =>
        {
            var api = hook.ServiceProvider.GetRequiredService<LanriNor.Client.Components.ToolApi>();
            // The query has three parts: the current site's stock as an expand, an Id filter, and
            // a Take of 1, so at most one part comes back. For id 17 the filter text is "Id eq
            // 17".
            var queries = ListModule.OfArray(new[]
            {
                SitePartsHere(hook),
                Query.NewFilter($"Id eq {id}"), Query.NewTake(1),
            });
            FSharpOption<SmartBooker.PartArticle> part = await SmartBooker.Utils.handleODataResult(api.GetParts<SmartBooker.PartArticle>(FSharpOption<FSharpList<Query>>.Some(queries), null, null, null, null));
            // A null option is None, which means no part matched. Nothing is added, and Loading
            // still lowers the flag.
            if (part != null)
                TransactionModule.transact(new AddPartArticleAction(hook, part.Value));
        });

        /// <summary>The tool with this number (an assembly of parts) is added to the request.</summary>
        public static Task<Unit> AddToolById(IComponentHook hook, int id) => Loading(hook, async () =>
        {
            var api = hook.ServiceProvider.GetRequiredService<LanriNor.Client.Components.ToolApi>();
            // The tool's query nests expands three levels deep: its ToolParts, each tool part's
            // Part, and that part's stock at the current site. The added assembly therefore
            // already carries per-site stock for every component. The filter matches the id
            // argument against the Nr field, so AddToolById(hook, 40) sends "Nr eq 40".
            var queries = ListModule.OfArray(new[]
            {
                Query.NewSelectType(typeof(SmartBooker.AssemblyArticle)),
                Expand("ToolParts", Query.NewSelectType(typeof(SmartBooker.ToolPart)), Expand("Part", Query.NewSelectType(typeof(SmartBooker.PartArticle)), SitePartsHere(hook))),
                Query.NewFilter($"Nr eq {id}"), Query.NewTake(1),
            });
            FSharpOption<SmartBooker.AssemblyArticle> tool = await SmartBooker.Utils.handleODataResult(api.GetTools<SmartBooker.AssemblyArticle>(FSharpOption<FSharpList<Query>>.Some(queries), null, null));
            // None means no tool has that Nr, and nothing is added. A found assembly goes in
            // through its own transaction.
            if (tool != null)
                TransactionModule.transact(new AddAssemblyArticleAction(hook, tool.Value));
        });

        /// <summary>
        /// Sends the request: a tool-request draft from the site's tool store to the chosen
        /// machine, with the requested parts (by their amounts), the tools and the notes; then the
        /// requestor starts empty again.
        /// </summary>
        public static async Task SubmitRequest(IComponentHook hook)
        {
            var store = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            int siteNr = LanriNor.Client.Components.Stores.GetCurrentSite(store).Nr;
            // The general config is read with AdaptiveToken.Top, which takes its current value
            // without registering a dependency. The site's cost-centre config is the first entry
            // whose site number matches. When no entry matches, siteConfig is None.
            FSharpOption<SmartBooker.SiteCostCenterConfig> siteConfig = ListModule.TryFind(new SiteNrMatchPredicate(siteNr), SmartBooker.Hooks.GeneralConfigValue(hook).GetValue(AdaptiveToken.Top).siteCostCenterConfigs);
            // The rules come from the transactions hook's loading state. Until they have loaded,
            // LoadedRules yields an empty list, and then no source cost centre can be found.
            FSharpList<SmartBooker.RoleActionAccountDetail> rules = LoadedRules(UseTransactions(hook, null).Value);
            // The source is the first rule from which CostCenterByStoreNrFinder picks a cost
            // centre. The finder is given the site config's tool-store number, or None when the
            // site has no config. When nothing is picked, the draft's source caption is the empty
            // string, and the same holds for a missing machine.
            FSharpOption<LanriNor.Share.Logistics.CostCenter> from = ListModule.TryPick(new CostCenterByStoreNrFinder(siteConfig == null ? null : FSharpOption<int>.Some(siteConfig.Value.costCenterToolStore)), rules);
            FSharpOption<LanriNor.Share.Logistics.CostCenter> machine = UseSelectedMachine(hook).Value;
            FSharpList<RequestArticle> selected = UseSelectedArticles(hook).Value;
            // Only entries with IsPart go through RequestToArticlesMapper into the article list.
            // AssemblyArticleExtractor picks the tools into the assembly list, so a tool is sent
            // as an assembly rather than as its parts. The timestamp is local time, and the last
            // list is always empty.
            var draft = new SmartBooker.SimpleDraft(
                DateTime.Now,
                LanriNor.Client.Components.Stores.GetCurrentUser(store).Name,
                from == null ? "" : from.Value.Caption,
                machine == null ? "" : machine.Value.Caption,
                UseRequestNotes(hook).Value,
                ListModule.Collect(new RequestToArticlesMapper(hook), ListModule.Filter(FuncConvert.FromFunc<RequestArticle, bool>(x => x.IsPart), selected)),
                ListModule.Choose(AssemblyArticleExtractor.Instance, selected),
                FSharpList<SmartBooker.ToolListArticle>.Empty);
            var result = await SmartBooker.Hooks.AddToolRequest(hook, draft);
            // On an error the selection, machine and notes stay as they were, because the reset
            // runs only after an Ok result.
            if (result.IsOk)
                TransactionModule.transact(new ResetRequesterAction(hook));
        }

        /// <summary>
        /// Loaded and Reloading both carry a usable list; Reloading keeps the earlier data while a
        /// refresh runs. Every other state gives an empty list instead of failing.
        /// </summary>
        static FSharpList<SmartBooker.RoleActionAccountDetail> LoadedRules(Fun.Result.LoadingState<FSharpList<SmartBooker.RoleActionAccountDetail>> state) =>
            state is Fun.Result.LoadingState<FSharpList<SmartBooker.RoleActionAccountDetail>>.Loaded loaded ? loaded.Item
            : state is Fun.Result.LoadingState<FSharpList<SmartBooker.RoleActionAccountDetail>>.Reloading reloading ? reloading.Item
            : FSharpList<SmartBooker.RoleActionAccountDetail>.Empty;

        internal sealed partial class HookOrFilterHolder
        {
            /// <summary>"UserRoleId eq N" for each of the signed-in user's roles, joined by or.</summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                var roles = LanriNor.Client.Components.Stores.GetCurrentUser(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Roles;
                // The first flag keeps the or operator off the front. For roles 3 and 7 the output
                // is the first clause, then the operator, then the second clause. With no roles
                // nothing is appended, and the builder is returned unchanged.
                bool first = true;
                foreach (var role in roles)
                {
                    if (!first)
                        sb.Append(OrBuilder.Operator);
                    sb.Append(RoleUserRoleIdFilter.Instance.Invoke(role));
                    first = false;
                }
                return sb;
            }
        }

        /// <summary>The booking rules of the user's roles (issues and transfers) with their action type and cost centres.</summary>
        internal sealed partial class LoadTransactionsFunction
        {
            public override async Task<Fun.Result.LoadingState<FSharpList<SmartBooker.RoleActionAccountDetail>>> Invoke(LanriNor.Client.Components.LogisticsApi api)
            {
                // The and-builder's operator joins the clauses that CombinedFilterClause writes.
                // ToQuery then renders the whole filter as one string, which becomes the request's
                // filter.
                var andBuilder = new ODataAndFilterBuilder<object>();
                string filter = new ODataFilterContext<object>(andBuilder.Operator, new Fun.OData.Query.DslCE.Internal.FilterCombinator(new CombinedFilterClause(hook, andBuilder).Invoke)).ToQuery();
                var queries = ListModule.OfArray(new[]
                {
                    Query.NewFilter(filter),
                    Query.NewExpandEx(ListModule.OfArray(new[]
                    {
                        Tuple.Create("ActionTypeNrNavigation", FSharpList<Query>.Empty),
                        Tuple.Create("AccountNrFromNavigation", FSharpList<Query>.Empty),
                        Tuple.Create("AccountNrToNavigation", FSharpList<Query>.Empty),
                    })),
                });
                return new LoadResultMapper(hook).Invoke(await api.GetRoleActionAccounts<SmartBooker.RoleActionAccountDetail>(FSharpOption<FSharpList<Query>>.Some(queries), FSharpOption<bool>.Some(true), null));
            }
        }

        /// <summary>A requested part is one article of its amount; a requested tool is its parts.</summary>
        internal sealed partial class RequestToArticlesMapper
        {
            /// <summary>
            /// Part mapping is tried first, and a request that yields a part becomes a one-element
            /// list. Otherwise an assembly is expanded into its articles by
            /// processAssemblyArticles. A request that is neither yields an empty list, which
            /// Collect simply contributes nothing for.
            /// </summary>
            public override FSharpList<SmartBooker.Article> Invoke(RequestArticle request)
            {
                FSharpOption<SmartBooker.Article> part = new PartRequestToArticleMapper(hook).Invoke(request);
                if (part != null)
                    return FSharpList<SmartBooker.Article>.Cons(part.Value, FSharpList<SmartBooker.Article>.Empty);
                FSharpOption<SmartBooker.AssemblyArticle> assembly = AssemblyArticleExtractor.Instance.Invoke(request);
                return assembly == null ? FSharpList<SmartBooker.Article>.Empty : SmartBooker.Utils.processAssemblyArticles(assembly.Value);
            }
        }
    }
}

namespace LanriNor.Client.Logistics.ToolRequestor
{
    public static partial class Hooks
    {
        internal sealed partial class AddArticleAmountAction
        {
            /// <summary>
            /// Captures the article, the amount to add, and the changeable map from requested
            /// article to amount that the action updates.
            /// </summary>
            internal AddArticleAmountAction(RequestArticle article, int amount, FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Collections.FSharpMap<RequestArticle, int>> @this)
            {
                this.article = article;
                this.amount = amount;
                this.@this = @this;
            }
        }
    }
}
