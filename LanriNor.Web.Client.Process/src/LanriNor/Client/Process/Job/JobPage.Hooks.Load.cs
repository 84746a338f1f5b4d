using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Process.Job
{
  // The job grid's loading steps (lost from the first commit, called as elp and elo): written from
  // their callers (JobList, JobTable, JobColumns, the job dialog) and the filter closures of
  // JobPage.Hooks.fs.cs.
  public static partial class Hooks
  {
    /// <summary>Loads the job grid again (from its first page if resetPage); with no grid yet, nothing.</summary>
    public static async Task<Unit> elp(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage)
    {
      FSharpOption<DataGridExtensions.DataGridContext<JobBrief, JobFilter>> grid = GridRefValue(hook).Value;
      if (grid != null)
        await grid.Value.Reload(resetPage, rebuild);
      return null;
    }

    /// <summary>
    /// One page of jobs for the grid: its page, size and sort; the page's filter (order number
    /// search, steps, the grid's column filters) as $filter, its RC state, NC folders and location
    /// as the request's query; the location, NC folder and tool list expanded.
    /// </summary>
    public static async Task<GridData<JobBrief>> elo(IComponentHook hook, DataGridExtensions.DataGridContext<JobBrief, JobFilter> context)
    {
      GridState<JobBrief> state = context.getMudGridState.Invoke(null);
      JobFilter filter = JobFilterValue(hook).Value;
      var andQuery = new OdataAndQuery<object>();
      // The NC folder and tool list columns read the C# record's OrDefault members where the F#
      // record had its primed ones; the server knows the navigations.
      string filterText = andQuery.Run(new Internal.FilterCombinator(new GridFilterBuilder(filter, state, andQuery).Invoke))
        .Replace("NcfolderNrNavigationOrDefault/", "NcfolderNrNavigation/").Replace("ToolListNrNavigationOrDefault/", "ToolListNrNavigation/");
      var queries = new List<Query> { Query.NewSkip(state.Page * state.PageSize), Query.NewTake(state.PageSize) };
      if (!string.IsNullOrEmpty(filterText))
        queries.Add(Query.NewFilter(filterText));
      string orderBy = string.Join(",", state.SortDefinitions.Select(s => s.SortBy + (s.Descending ? " desc" : "")));
      queries.Add(Query.NewOrderBy(string.IsNullOrEmpty(orderBy) ? "Id desc" : orderBy));
      queries.Add(Query.NewExpandEx(ListModule.OfSeq(new[]
      {
        new Tuple<string, FSharpList<Query>>("Mlocation", ListModule.Singleton(Query.NewExpandEx(ListModule.Singleton(new Tuple<string, FSharpList<Query>>("JobMaster", FSharpList<Query>.Empty))))),
        new Tuple<string, FSharpList<Query>>("NcfolderNrNavigation", FSharpList<Query>.Empty),
        new Tuple<string, FSharpList<Query>>("ToolListNrNavigation", FSharpList<Query>.Empty),
      })));
      var req = new GetJobsReq(
        filter.rcState != null ? filter.rcState.Value : (short?)null,
        filter.nCFolderNrs.IsEmpty ? null : filter.nCFolderNrs.ToArray(),
        filter.locationId != null ? filter.locationId.Value : (int?)null);
      ProcessApi api = hook.ServiceProvider.GetRequiredService<ProcessApi>();
      FSharpResult<ODataResult<JobBrief>, HttpError> result = await api.GetJobs<JobBrief>(
        FSharpOption<ODataQueryContext<JobBrief>>.Some(new ODataQueryContext<JobBrief>(ListModule.OfSeq(queries))),
        FSharpOption<GetJobsReq>.Some(req), null, null, null);
      if (result.IsError)
        return new GridData<JobBrief> { Items = Array.Empty<JobBrief>(), TotalItems = 0 };
      ODataResult<JobBrief> jobs = result.ResultValue;
      return new GridData<JobBrief> { Items = jobs.Value, TotalItems = jobs.Count != null ? jobs.Count.Value : jobs.Value.Length };
    }
  }

  /// <summary>
  /// The step texts of a job (missing from the first commit; written from its callers): the step a
  /// job has done (the grid's status column) and the one it goes to next (the step button).
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Utils
  {
    public static string tranDoneStep(JTNrEnum jobType, FSharpFunc<string, string> tran, int step) =>
      tran.Invoke($"PCS.JobSteps.{jobType}.Done{step:D2}");

    public static string tranToDoStep(JTNrEnum jobType, FSharpFunc<string, string> tran, int step) =>
      tran.Invoke($"PCS.JobSteps.{jobType}.ToDo{step:D2}");
  }
}
