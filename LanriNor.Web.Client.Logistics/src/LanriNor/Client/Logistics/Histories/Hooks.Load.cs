using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Client.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using static AppHttpClientExtensions;
using static LanriNor.Client.Components.DataGridExtensions;

namespace LanriNor.Client.Logistics.Histories
{
    // The booking history's loads (lost from the first commit; their task states are left in
    // Hooks.cs): the grid's page (called as Hooks.dnf by Histories.GridDataLoader), all the
    // filtered bookings (the CSV download) and the report of them (the download button).
    public static partial class Hooks
    {
        /// <summary>
        /// One page of bookings for the grid: its page, size and sort, filtered to the current
        /// site (sender or receiver) and the grid's column filters; the part, purchase order and
        /// address come along. The filter text is kept under "HistoriesFilterStr" for the download.
        /// </summary>
        public static async Task<GridData<TransactionItem>> dnf(IComponentHook hook, DataGridContext<TransactionItem, Unit> context)
        {
            GridState<TransactionItem> state = context.getMudGridState.Invoke(null);
            string filterStr = BuildGridFilter(hook, context);
            TransactionModule.transact<Unit>(new FilterStrUpdater { filterStr = filterStr, @this = CreateFilterStr(hook) });
            LogisticsApi logistics = hook.ServiceProvider.GetRequiredService<LogisticsApi>();
            string orderBy = string.Join(",", state.SortDefinitions.Select(s => ODataPath(s.SortBy.Replace('.', '/')) + (s.Descending ? " desc" : "")));
            List<Query> queries = BookingQueries(filterStr, string.IsNullOrEmpty(orderBy) ? "Nr desc" : orderBy);
            queries.Add(Query.NewSkip(state.Page * state.PageSize));
            queries.Add(Query.NewTake(state.PageSize));
            FSharpResult<ODataResult<TransactionItem>, HttpError> result = await logistics.GetActions<TransactionItem>(
                FSharpOption<ODataQueryContext<TransactionItem>>.Some(new ODataQueryContext<TransactionItem>(ListModule.OfSeq(queries))), null, null, null, null);
            if (result.IsError)
                return new GridData<TransactionItem> { Items = Array.Empty<TransactionItem>(), TotalItems = 0 };
            ODataResult<TransactionItem> rows = result.ResultValue;
            return new GridData<TransactionItem> { Items = rows.Value, TotalItems = rows.Count != null ? rows.Count.Value : rows.Value.Length };
        }

        /// <summary>The bookings matching filterStr with their part, purchase order and address, in that order.</summary>
        internal static List<Query> BookingQueries(string filterStr, string orderBy) => new List<Query>
        {
            Query.NewExpandEx(ListModule.OfArray(new[]
            {
                Tuple.Create("Part", FSharpList<Query>.Empty),
                Tuple.Create("CommissionNrNavigation", FSharpList<Query>.Empty),
                Tuple.Create("AddressNrNavigation", FSharpList<Query>.Empty),
            })),
            Query.NewFilter(filterStr),
            Query.NewOrderBy(orderBy),
        };

        /// <summary>The site's bookings that match filterStr (one page of 100, or all).</summary>
        internal static Task<FSharpResult<ODataResult<TransactionItem>, HttpError>> LoadBookings(IComponentHook hook, string filterStr, bool fetchAll, CancellationToken cancellationToken) =>
            hook.ServiceProvider.GetRequiredService<LogisticsApi>().GetActions<TransactionItem>(
                FSharpOption<ODataQueryContext<TransactionItem>>.Some(new ODataQueryContext<TransactionItem>(ListModule.OfSeq(BookingQueries(filterStr, "Nr desc")))), null,
                FSharpOption<bool>.Some(fetchAll), null, FSharpOption<CancellationToken>.Some(cancellationToken));

        /// <summary>
        /// The report of the bookings the grid's filters select (kept under "HistoriesFilterStr"):
        /// their numbers, then the server's report of them (the Excel list, or the report template
        /// when preferReport), opened in the browser. A cancelled download stops between the steps.
        /// </summary>
        internal static async Task<FSharpResult<Unit, HttpError>> DownloadReport(IComponentHook hook, FSharpOption<bool> preferReport, FSharpOption<CancellationToken> cancellationToken)
        {
            LogisticsApi logistics = hook.ServiceProvider.GetRequiredService<LogisticsApi>();
            var queries = ListModule.OfArray(new[] { Query.NewSelectType(typeof(NumberedEntity<long>)), Query.NewFilter(CreateFilterStr(hook).Value) });
            FSharpResult<ODataResult<NumberedEntity<long>>, HttpError> numbers = await logistics.GetActions<NumberedEntity<long>>(
                FSharpOption<ODataQueryContext<NumberedEntity<long>>>.Some(new ODataQueryContext<NumberedEntity<long>>(queries)), null, FSharpOption<bool>.Some(true), null, cancellationToken);
            if (numbers.IsError)
                return FSharpResult<Unit, HttpError>.NewError(numbers.ErrorValue);
            if (IsCancelled(cancellationToken, null))
                return FSharpResult<Unit, HttpError>.NewOk(null);
            int siteNr = Stores.GetCurrentSite(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Nr;
            var request = new LanriNor.Share.Reports.GenerateTransactionReq(siteNr, MapNumbers(numbers.ResultValue));
            string path = Operators.DefaultArg(preferReport, false) ? "/api/v1/Reports/Actions/Report" : "/api/v1/Reports/Actions/Xls";
            FSharpResult<string, HttpError> link = await hook.ServiceProvider.GetRequiredService<AppHttpClient>().Post<LanriNor.Share.Reports.GenerateTransactionReq, string>(path, request, null, cancellationToken);
            if (link.IsError)
                return FSharpResult<Unit, HttpError>.NewError(link.ErrorValue);
            if (!IsCancelled(cancellationToken, null))
                await hook.ServiceProvider.GetRequiredService<Microsoft.JSInterop.IJSRuntime>().InvokeVoidAsync("open", link.ResultValue);
            return FSharpResult<Unit, HttpError>.NewOk(null);
        }
    }
}
