/*
 * Typed OData list and single-record reads that the API classes expose. Context turns an optional
 * query list into an ODataQueryContext, and None gives an empty context. List passes a route, that
 * context and the paging options to the client's ODataQuery. It fills in fetchAll false and page
 * size 100 when the caller gives None. For example, GetSites(None, None, None) asks for the first
 * 100 sites with no query options. GetUsers(Some queries, Some true, Some 20) fetches every page,
 * 20 records at a time. The type argument T is the shape the caller wants each record read into.
 * Single-record reads go to ODataQuerySingle with the same Context and no extra options.
 */
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components
{
  // The list and record reads the hooks call on the API classes (Hooks_AppBasic, Tool/ToolList
  // hooks, the logistics search). Queries come as an OData query list; the routes are the server's.
  internal static class ApiQueries
  {
    /// <summary>
    /// The result is always Some, so callers never pass None as the context. Only the query list
    /// itself is optional.
    /// </summary>
    internal static FSharpOption<ODataQueryContext<T>> Context<T>(FSharpOption<FSharpList<Query>> queries) =>
      FSharpOption<ODataQueryContext<T>>.Some(queries == null ? new ODataQueryContext<T>() : new ODataQueryContext<T>(queries.Value));

    // Same defaults as GetRCStates: first page only, 100 records.
    internal static Task<FSharpResult<ODataResult<T>, HttpError>> List<T>(AppHttpClient http, string url, FSharpOption<FSharpList<Query>> queries, FSharpOption<bool> fetchAll, FSharpOption<int> pageSize, FSharpOption<bool> ignoreInspect = null, FSharpOption<CancellationToken> cancellationToken = null) =>
      http.ODataQuery<T>(url, Context<T>(queries), FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(fetchAll, false)), ignoreInspect, FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(pageSize, 100)), cancellationToken);
  }

  public partial class AccountApi
  {
    /// <summary>
    /// The T chosen by the caller decides which user fields are read.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetUsers<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Users", queries, fetchAll, pageSize);
  }

  public partial class SiteApi
  {
    /// <summary>
    /// Sites use the shared list defaults: first page only, 100 records per page.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetSites<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Sites", queries, fetchAll, pageSize);
  }

  public partial class MachineApi
  {
    /// <summary>
    /// Machines are read the same way. Filtering, sorting or selecting are given only through the
    /// query list.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetMachines<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Machines", queries, fetchAll, pageSize);
  }

  public partial class CNCApi
  {
    /// <summary>
    /// These are the NC machines, a separate route from the general machines read by MachineApi.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetNCMachines<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/NCMachines", queries, fetchAll, pageSize);

    /// <summary>
    /// Same defaults as the other list reads. Supplying Some true for fetchAll reads all pages.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetNCClassifications<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/NCClassifications", queries, fetchAll, pageSize);
  }

  public partial class ToolApi
  {
    /// <summary>
    /// Route and method name keep the numbered plural as it stands.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetClassGroups1s<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/ClassGroups1s", queries, fetchAll, pageSize);

    /// <summary>
    /// This is the only list read here that passes ignoreInspect and a cancellation token on to the
    /// client. The other reads leave both at their null defaults.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetParts<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
      ApiQueries.List<T>(this.http, "/api/v1/Parts", queries, fetchAll, pageSize, ignoreInspect, cancellationToken);

    /// <summary>
    /// The tool-list collection. A single list by number is read with GetToolList.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetToolLists<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/ToolLists", queries, fetchAll, pageSize);

    /// <summary>The tools (the tool explorer's page).</summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetTools<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Tools", queries, fetchAll, pageSize);

    /// <summary>One tool by its number.</summary>
    public Task<FSharpResult<T, HttpError>> GetById<T>(int toolNr, [OptionalArgument] FSharpOption<FSharpList<Query>> queries) =>
      this.http.ODataQuerySingle<T>($"/api/v1/Tools/{toolNr}", ApiQueries.Context<T>(queries), null, null);

    /// <summary>One tool list by its number.</summary>
    public Task<FSharpResult<T, HttpError>> GetToolList<T>(int toolListNr, [OptionalArgument] FSharpOption<FSharpList<Query>> queries) =>
      this.http.ODataQuerySingle<T>($"/api/v1/ToolLists/{toolListNr}", ApiQueries.Context<T>(queries), null, null);
  }

  public partial class LogisticsApi
  {
    /// <summary>
    /// Cost centers use the shared defaults.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetCostCenters<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/CostCenters", queries, fetchAll, pageSize);

    /// <summary>
    /// The cost-center types are a separate route from the cost centers.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetCostCenterTypes<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/CostCenterTypes", queries, fetchAll, pageSize);

    /// <summary>
    /// The role action accounts, read as a typed OData list.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetRoleActionAccounts<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/RoleActionAccounts", queries, fetchAll, pageSize);

    /// <summary>
    /// The action types, with the same optional query, fetch-all and page-size handling.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetActionTypes<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/ActionTypes", queries, fetchAll, pageSize);

    /// <summary>
    /// Suppliers, with the first page of 100 records unless told otherwise.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetSuppliers<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Suppliers", queries, fetchAll, pageSize);
  }

  public partial class ProcessApi
  {
    /// <summary>
    /// Locations, read through the shared list helper.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetLocations<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Locations", queries, fetchAll, pageSize);

    /// <summary>
    /// The types live under the Locations route rather than at a top-level route of their own.
    /// </summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetLocationTypes<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Locations/Types", queries, fetchAll, pageSize);
  }
}
