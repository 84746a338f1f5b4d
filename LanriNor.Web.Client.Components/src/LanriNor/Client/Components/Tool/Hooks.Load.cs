using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using static LanriNor.Client.Components.DataGridExtensions;

namespace LanriNor.Client.Components.Tool;

// The tool page's grid reload, lost from the first commit (as the tool-list page's RefreshGrid).
public static partial class Hooks
{
    /// <summary>Loads the tools grid again (from the first page if resetPage); with no grid yet, nothing.</summary>
    public static async Task<Unit> ReloadGrid(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage)
    {
        FSharpOption<DataGridContext<ToolBrief, ToolFilter>> grid = CreateGridRefValue(hook).Value;
        if (grid != null)
            await grid.Value.Reload(resetPage, rebuild);
        return null;
    }

    /// <summary>After the page's filter changed: the grid loads again.</summary>
    public static Task<Unit> Update(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage) =>
        ReloadGrid(hook, rebuild, resetPage);
}

// The tool page's load (lost from the first commit, written as the tool-list page's grt).
public static partial class Hooks
{
    /// <summary>The search text's words (blank ones dropped), each made a clause by format, or-ed.</summary>
    internal static string OrWords(FSharpOption<string> text, System.Func<string, string> format) =>
        text == null
            ? ""
            : string.Join(" or ", text.Value.Split(' ').Where(w => w.Trim().Length > 0).Select(w => format(System.Uri.EscapeDataString(w.Trim().Replace("'", "''")))));

    /// <summary>
    /// One page of tools for the grid: its page, size and sort, filtered by the page's filter (the
    /// words in the tool's description, design or sort; the words in one of its parts'
    /// description, ident, order number, adapter, sort or design; its class and its machine) and
    /// the grid's column filters. The page's numbers go to the store.
    /// </summary>
    public static async Task<GridData<ToolBrief>> getServerData(IComponentHook hook, DataGridContext<ToolBrief, ToolFilter> dataGrid, [OptionalArgument] FSharpOption<bool> autoPrint, [OptionalArgument] FSharpOption<string> reportTemplate, [OptionalArgument] FSharpOption<bool> ignoreInspect)
    {
        MudBlazor.GridState<ToolBrief> state = dataGrid.getMudGridState.Invoke(null);
        ToolFilter filter = CreateToolFilterValue(hook).Value;
        var clauses = new System.Collections.Generic.List<string>
        {
            OrWords(filter.generalSearchText, w => $"(contains(Descript, '{w}') or contains(Design, '{w}') or contains(Sort, '{w}'))"),
            OrWords(filter.partGeneralSearchText, w => $"ToolParts/any(p: contains(p/Part/Descript, '{w}') or contains(p/Part/Uid, '{w}') or contains(p/Part/Mid, '{w}') or contains(p/Part/Adapt, '{w}') or contains(p/Part/Sort, '{w}') or contains(p/Part/Design, '{w}'))"),
            filter.toolTypeOption == null ? "" : "ClassNr eq " + filter.toolTypeOption.Value,
            filter.machineTypeOption == null ? "" : "MachineNr eq " + filter.machineTypeOption.Value,
            LanriNor.Client.Share.Table.ToODataFilter<ToolBrief, object>(state, null, null).ToQuery(),
        };
        var queries = new System.Collections.Generic.List<Fun.OData.Query.Query>
        {
            Fun.OData.Query.Query.NewSkip(state.Page * state.PageSize),
            Fun.OData.Query.Query.NewTake(state.PageSize),
            // the release-state column (V) reads the tools' release histories
            Fun.OData.Query.Query.NewExpandEx(ListModule.OfArray(new[] { System.Tuple.Create("Rctools", FSharpList<Fun.OData.Query.Query>.Empty) })),
        };
        string filterText = string.Join(" and ", clauses.Where(c => !string.IsNullOrEmpty(c)).Select(c => "(" + c + ")"));
        if (filterText.Length > 0)
            queries.Add(Fun.OData.Query.Query.NewFilter(filterText));
        string orderBy = string.Join(",", state.SortDefinitions.Select(s => s.SortBy + (s.Descending ? " desc" : "")));
        queries.Add(Fun.OData.Query.Query.NewOrderBy(string.IsNullOrEmpty(orderBy) ? "Nr desc" : orderBy));
        var result = await hook.ServiceProvider.GetRequiredService<ToolApi>().GetTools<ToolBrief>(FSharpOption<FSharpList<Fun.OData.Query.Query>>.Some(ListModule.OfSeq(queries)), null, null);
        if (result.IsError)
            return new MudBlazor.GridData<ToolBrief> { Items = System.Array.Empty<ToolBrief>(), TotalItems = 0 };
        AppHttpClientExtensions.ODataResult<ToolBrief> tools = result.ResultValue;
        TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(_ =>
        {
            CreateToolNrsValue(hook).Value = ListModule.Map(FSharpFunc<ToolBrief, int>.FromConverter(x => x.Nr), tools.Value);
            return null;
        }));
        return new MudBlazor.GridData<ToolBrief> { Items = tools.Value, TotalItems = tools.Count != null ? tools.Count.Value : tools.Value.Length };
    }
}
