using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;
using static AppHttpClientExtensions;
using static LanriNor.Client.Components.DataGridExtensions;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components.ToolList
{
  // The tool-list page's loading (lost from the first commit, written from the closures it used):
  // the lists the grid shows under the page's filter, and the grid's reload.
  public static partial class Hooks
  {
    /// <summary>The search text's words (blank ones dropped, trimmed), each through format.</summary>
    internal static IEnumerable<string> SearchWords(FSharpOption<string> text, FSharpFunc<string, string> format) =>
      text == null
        ? Enumerable.Empty<string>()
        : text.Value.Split(' ').Where(NonEmptyStringPredicate.Instance.Invoke).Select(TrimStringValue.Instance.Invoke).Select(new UrlEncodedInputFunc(new StringFuncPassThrough(format)).Invoke);

    /// <summary>
    /// The tool search as a clause over one tool-list line ("ToolList"): a word in the line's
    /// tool description, design or sort.
    /// </summary>
    internal static string ToolFilterText(ToolListFilter filter)
    {
      var words = filter.toolGeneralSearchText == null
        ? Enumerable.Empty<string>()
        : filter.toolGeneralSearchText.Value.Split(' ').Where(NonEmptyStringTest.Instance.Invoke).Select(TrimStringFunc.Instance.Invoke)
            .Select(new UrlEncodedStringFunc(new StringFuncWrapper(FSharpFunc<string, string>.FromConverter(w =>
              $"(contains(ToolList/ToolNrNavigation/Descript, '{w}') or contains(ToolList/ToolNrNavigation/Design, '{w}') or contains(ToolList/ToolNrNavigation/Sort, '{w}'))"))).Invoke);
      return string.Join(" or ", words);
    }

    internal sealed partial class OrFilterArgs
    {
      /// <summary>The general search's words, or-ed: a word in the list's ident, description or NC program.</summary>
      internal StringBuilder Invoke(StringBuilder sb)
      {
        foreach (var clause in SearchWords(filter.generalSearch, FSharpFunc<string, string>.FromConverter(w =>
                   $"(contains(Ident, '{w}') or contains(Descript, '{w}') or contains(Ncp, '{w}'))")))
          sb.Append(OrQuery.Operator).Append(clause);
        return sb;
      }
    }

    internal sealed partial class AndExpressionsAppender
    {
      internal StringBuilder Invoke(StringBuilder sb)
      {
        foreach (var expression in expressions)
          sb.Append(AndQuery.Operator).Append("(").Append(expression).Append(")");
        return sb;
      }
    }

    /// <summary>
    /// One page of tool lists for the grid: its page, size and sort, filtered by the page's
    /// filter and the grid's column filters. The page's numbers go to the store (the selection is
    /// cleared); with autoPrint and a single list found, its report opens.
    /// </summary>
    public static async Task<GridData<ToolListBrief>> grt(IComponentHook hook, DataGridContext<ToolListBrief, ToolListFilter> dataGrid, [OptionalArgument] FSharpOption<bool> autoPrint, [OptionalArgument] FSharpOption<string> reportTemplate, [OptionalArgument] FSharpOption<bool> ignoreInspect)
    {
      GridState<ToolListBrief> state = dataGrid.getMudGridState.Invoke(null);
      ToolListFilter filter = GetToolListFilter(hook).Value;
      var andQuery = new OdataAndQuery<object>();
      string filterText = andQuery.Run(new Internal.FilterCombinator(new ToolListFilterBuilder(filter, state, ToolFilterText(filter), andQuery).Invoke));
      var queries = new List<Query> { Query.NewSkip(state.Page * state.PageSize), Query.NewTake(state.PageSize) };
      if (!string.IsNullOrEmpty(filterText))
        queries.Add(Query.NewFilter(filterText));
      string orderBy = string.Join(",", state.SortDefinitions.Select(s => s.SortBy + (s.Descending ? " desc" : "")));
      queries.Add(Query.NewOrderBy(string.IsNullOrEmpty(orderBy) ? "Nr desc" : orderBy));
      var toolApi = hook.ServiceProvider.GetRequiredService<ToolApi>();
      var result = await toolApi.GetToolLists<ToolListBrief>(FSharpOption<FSharpList<Query>>.Some(ListModule.OfSeq(queries)), null, null);
      if (result.IsError)
        return new GridData<ToolListBrief> { Items = Array.Empty<ToolListBrief>(), TotalItems = 0 };
      ODataResult<ToolListBrief> lists = result.ResultValue;
      TransactionModule.transact(new SetToolListNrsAction(hook, ListModule.Map(FSharpFunc<ToolListBrief, int>.FromConverter(x => x.Nr), lists.Value)));
      if (autoPrint != null && autoPrint.Value && lists.Value.Length == 1)
      {
        string template = reportTemplate != null ? reportTemplate.Value : null;
        if (template == null)
        {
          var templates = await hook.ServiceProvider.GetRequiredService<ReportApi>().GetTemplates(ReportsCategory.ToolList);
          if (templates.IsOk)
            template = templates.ResultValue.FirstOrDefault(MrtPathMatcher.Instance.Invoke);
        }
        if (template != null)
          LanriNor.Client.Share.Dialogs.ShowDialog(hook, new DialogOptions { FullScreen = true, CloseOnEscapeKey = true }, new ReportDialogRenderer(hook, lists, template));
      }
      return new GridData<ToolListBrief> { Items = lists.Value, TotalItems = lists.Count != null ? lists.Count.Value : lists.Value.Length };
    }

    /// <summary>Loads the grid again (from the first page if resetPage); with no grid yet, nothing.</summary>
    public static async Task<Unit> RefreshGrid(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage)
    {
      FSharpOption<DataGridContext<ToolListBrief, ToolListFilter>> grid = GetGridRef(hook).Value;
      if (grid != null)
        await grid.Value.Reload(resetPage, rebuild);
      return null;
    }

    /// <summary>After the page's filter changed: the grid loads again.</summary>
    public static Task<Unit> ChangeState(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage) =>
      RefreshGrid(hook, rebuild, resetPage);
  }
}
