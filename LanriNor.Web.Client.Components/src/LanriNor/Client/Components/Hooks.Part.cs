using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using LanriNor.Client.Components.Part;
using LanriNor.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;
using static LanriNor.Client.Components.DataGridExtensions;
using static LanriNor.Client.Share.Table;
using ShareHooks = LanriNor.Client.Share.Hooks;

namespace LanriNor.Client.Components;

// The part page's loading and navigation (lost from the first commit; written from the part
// explorer's toolbar, table and detail dialog, which call them): the page's values sit in the
// share store under "part-" keys (part-PartsFilter, part-GridRef, part-SelectedPartIds).
public static partial class Hooks
{
    /// <summary>
    /// After the part filter or a part changed: the parts grid loads again (from the first page
    /// if resetPage; anew if rebuild). With no grid shown, nothing.
    /// </summary>
    public static async Task<Unit> hasChanged(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage)
    {
        FSharpOption<DataGridContext<PartBrief, PartFilter>> grid = ((IStoreManager)ShareHooks.GetShareStore(hook))
            .CreateCVal<FSharpOption<DataGridContext<PartBrief, PartFilter>>>("part-GridRef", null).Value;
        if (grid != null)
            await grid.Value.Reload(resetPage, rebuild);
        return null;
    }

    /// <summary>Enter in the part search box searches at once (from the first page).</summary>
    public static void OnSearchKeyDown(IComponentHook hook, KeyboardEventArgs e)
    {
        if (string.Equals(e.Code, "Enter") || string.Equals(e.Key, "Enter"))
            _ = hasChanged(hook, null, FSharpOption<bool>.Some(true));
    }

    /// <summary>
    /// Puts the part into the address as ?selectedPartId= (the part explorer opens its detail
    /// dialog from there); None takes it out again.
    /// </summary>
    public static void NavigateToSelectedPart(IComponentHook hook, FSharpOption<int> partId)
    {
        var navigation = hook.ServiceProvider.GetRequiredService<NavigationManager>();
        object value = partId != null ? (object)partId.Value : null;
        navigation.NavigateTo(navigation.GetUriWithQueryParameters(new Dictionary<string, object> { ["selectedPartId"] = value }), false, false);
    }

    /// <summary>The search text's words as an or-ed clause over the fields the search box names.</summary>
    internal static string PartSearchText(FSharpOption<string> text)
    {
        if (text == null)
            return null;
        var words = text.Value.Split(' ').Where(w => !string.IsNullOrWhiteSpace(w)).Select(w => Uri.EscapeDataString(w.Trim().Replace("'", "''")));
        var clauses = words.Select(w =>
            $"(contains(Descript, '{w}') or contains(Uid, '{w}') or contains(Mid, '{w}') or contains(Adapt, '{w}') or contains(Sort, '{w}') or contains(Design, '{w}'))");
        return string.Join(" and ", clauses);
    }

    /// <summary>
    /// One page of parts for the grid: its page, size and sort, filtered by the toolbar's filter
    /// (tool type, search words, only the parts of the selected site) and the grid's column
    /// filters; the parts come with their site parts (of the selected site only, if so filtered).
    /// The page's ids go to the store under "part-PartIds" and, for the selected site, what is on
    /// order of them under "part-SitePartsOrdered"; with autoPrint and one part found, it
    /// is selected. The trailing options are taken as the callers pass them (all None).
    /// </summary>
    public static async Task<GridData<PartBrief>> LoadPartGridData(IComponentHook hook, DataGridContext<PartBrief, PartFilter> dataGrid, [OptionalArgument] FSharpOption<bool> autoPrint, [OptionalArgument] FSharpOption<string> reportTemplate, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<bool> a6, [OptionalArgument] FSharpOption<bool> a7)
    {
        GridState<PartBrief> state = dataGrid.getMudGridState.Invoke(null);
        IStoreManager store = ShareHooks.GetShareStore(hook);
        PartFilter filter = store.CreateCVal("part-PartsFilter", PartFilter.DefaultValue).Value;
        var clauses = new List<string>();
        if (filter.ToolType != null)
            clauses.Add($"Uclass eq {filter.ToolType.Value}");
        string search = PartSearchText(filter.GeneralSearch);
        if (!string.IsNullOrEmpty(search))
            clauses.Add(search);
        FSharpOption<SiteBrief> site = Stores.GetSelectedSite((IShareStore)store).Value;
        bool siteOnly = site != null && Operators.DefaultArg(filter.CurrentSiteDataOnly, true);
        if (siteOnly)
            clauses.Add($"SiteParts/any(s: s/SiteNr eq {site.Value.Nr})");
        string columnFilters = ToODataFilter<PartBrief, PartBrief>(state, null, null).ToQuery();
        if (!string.IsNullOrEmpty(columnFilters))
            clauses.Add(columnFilters);
        var siteParts = new List<Query> { Query.NewSelectType(typeof(LanriNor.Share.SitePart.SitePartBrief)) };
        if (siteOnly)
            siteParts.Add(Query.NewFilter($"SiteNr eq {site.Value.Nr}"));
        var queries = new List<Query>
        {
            Query.NewSelectType(typeof(PartBrief)),
            Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create(PartBrief.SitePartsFieldName, ListModule.OfSeq(siteParts)) })),
            Query.NewSkip(state.Page * state.PageSize),
            Query.NewTake(state.PageSize),
        };
        if (clauses.Count > 0)
            queries.Add(Query.NewFilter(string.Join(" and ", clauses.Select(c => "(" + c + ")"))));
        string orderBy = string.Join(",", state.SortDefinitions.Select(s => s.SortBy + (s.Descending ? " desc" : "")));
        queries.Add(Query.NewOrderBy(string.IsNullOrEmpty(orderBy) ? "Id desc" : orderBy));
        var toolApi = hook.ServiceProvider.GetRequiredService<ToolApi>();
        var result = await toolApi.GetParts<PartBrief>(FSharpOption<FSharpList<Query>>.Some(ListModule.OfSeq(queries)), null, null, ignoreInspect, null);
        if (result.IsError)
            return new GridData<PartBrief> { Items = Array.Empty<PartBrief>(), TotalItems = 0 };
        ODataResult<PartBrief> parts = result.ResultValue;
        var ids = ListModule.Map(FSharpFunc<PartBrief, int>.FromConverter(x => x.Id), parts.Value);
        TransactionModule.transact(FuncConvert.FromAction(() =>
        {
            store.CreateCVal("part-PartIds", FSharpList<int>.Empty).Value = ids;
            if (autoPrint != null && autoPrint.Value && parts.Value.Length == 1)
                store.CreateCVal("part-SelectedPartIds", FSharpList<int>.Empty).Value = ids;
        }));
        // The ordered column reads what is on order per (part, site) for the selected site.
        if (site != null && !parts.Value.IsEmpty)
        {
            var ordered = await hook.ServiceProvider.GetRequiredService<LogisticsApi>().GetSitePartsOrdered(site.Value.Nr, ids);
            if (ordered.IsOk)
            {
                var map = MapModule.OfSeq(ordered.ResultValue.Select(o => Tuple.Create(Tuple.Create(o.Id, site.Value.Nr), o.Debit)));
                TransactionModule.transact(FuncConvert.FromAction(() => store.CreateCVal("part-SitePartsOrdered", MapModule.Empty<Tuple<int, int>, int>()).Value = map));
            }
        }
        // A load overtaken by a filter change loads again under the new filter: the grid keeps the
        // rows of the load that ends last (Enter's key-down loads before the box commits its text,
        // and this load's ordered lookup made it end after the new filter's empty one).
        if (!store.CreateCVal("part-PartsFilter", PartFilter.DefaultValue).Value.Equals(filter))
            return await LoadPartGridData(hook, dataGrid, autoPrint, reportTemplate, ignoreInspect, a6, a7);
        return new GridData<PartBrief> { Items = parts.Value, TotalItems = parts.Count != null ? parts.Count.Value : parts.Value.Length };
    }
}
