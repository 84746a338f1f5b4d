using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.OData.Query;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;

namespace LanriNor.Client.Process.ToolDuplo
{
    // The duplo grid's page load (lost from the first commit, called as fbg by the grid's server
    // data): places with their location and current duplo (GET /api/v1/Tools/Locations/Places/Duplos).
    public static partial class Hooks
    {
        /// <summary>
        /// One page of places for the grid: the filter's location (with the locations below it) and
        /// job steps go to the request, the grid's page, size and sort to the OData options; with
        /// onlyWithDuplo only the places holding a duplo come.
        /// </summary>
        internal static async Task<GridData<LocationPlaceDuplo>> fbg(IComponentHook hook, FSharpFunc<Unit, ToolDuploFilter> getFilter, DataGridExtensions.DataGridContext<LocationPlaceDuplo, ToolDuploFilter> context, FSharpOption<int[]> jobIds, FSharpOption<bool> onlyWithDuplo)
        {
            GridState<LocationPlaceDuplo> state = context.getMudGridState.Invoke(null);
            ToolDuploFilter filter = getFilter.Invoke(null);
            var req = new GetLocationPlaceDuploReq(
                filter.jobSteps.IsEmpty ? null : filter.jobSteps.ToArray(),
                jobIds != null ? jobIds.Value : null,
                filter.locationIdValue != null ? filter.locationIdValue.Value : (int?)null,
                onlyWithDuplo != null && onlyWithDuplo.Value ? true : (bool?)null);
            var queries = new List<Query> { Query.NewSkip(state.Page * state.PageSize), Query.NewTake(state.PageSize) };
            string orderBy = string.Join(",", state.SortDefinitions.Select(s => s.SortBy + (s.Descending ? " desc" : "")));
            queries.Add(Query.NewOrderBy(string.IsNullOrEmpty(orderBy) ? "LocationId,PlaceId" : orderBy));
            queries.Add(Query.NewExpandEx(ListModule.OfSeq(new[]
            {
                new Tuple<string, FSharpList<Query>>("Location", FSharpList<Query>.Empty),
                new Tuple<string, FSharpList<Query>>("Place", FSharpList<Query>.Empty),
                new Tuple<string, FSharpList<Query>>("ToolDuplo", ListModule.Singleton(Query.NewExpandEx(ListModule.Singleton(new Tuple<string, FSharpList<Query>>("ToolNrNavigation", FSharpList<Query>.Empty))))),
            })));
            AppHttpClient http = hook.ServiceProvider.GetRequiredService<AppHttpClient>();
            FSharpResult<ODataResult<LocationPlaceDuplo>, HttpError> result = await http.ODataQuery<LocationPlaceDuplo>(
                QueryBuilder.MakeForOption("/api/v1/Tools/Locations/Places/Duplos", FSharpOption<GetLocationPlaceDuploReq>.Some(req)),
                FSharpOption<Fun.OData.Query.DslCE.ODataQueryContext<LocationPlaceDuplo>>.Some(new Fun.OData.Query.DslCE.ODataQueryContext<LocationPlaceDuplo>(ListModule.OfSeq(queries))),
                null, null, null, null);
            if (result.IsError)
                return new GridData<LocationPlaceDuplo> { Items = Array.Empty<LocationPlaceDuplo>(), TotalItems = 0 };
            ODataResult<LocationPlaceDuplo> rows = result.ResultValue;
            return new GridData<LocationPlaceDuplo> { Items = rows.Value, TotalItems = rows.Count != null ? rows.Count.Value : rows.Value.Length };
        }
    }
}
