// AppHttpClientExtensions, continued: the OData calls (over Fun.OData.Query's query text), the
// LoadingState view of an OData page (Fun.Result) and the notice an error shows (the client's
// I18n and Notification).
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Fun.OData.Query.DslCE;
using Fun.Result;
using LanriNor.Client.Share;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class AppHttpClientExtensions
{
    /// <summary>The rows of an OData page as Loaded; an error (already inspected) leaves NotStartYet.</summary>
    public static async Task<LoadingState<FSharpList<T>>> getODataValue<T, TError>(Task<FSharpResult<ODataResult<T>, TError>> query)
    {
        var result = await query;
        return result.IsOk ? LoadingState<FSharpList<T>>.NewLoaded(result.ResultValue.Value) : LoadingState<FSharpList<T>>.NotStartYet;
    }

    public abstract partial class HttpError
    {
        /// <summary>Shows the error as an error notice.</summary>
        public void Handle(Fun.Blazor.I18n.I18n i18n, Notification notify)
        {
            notify.DisplayError(i18n.tran("Common.MsgError") + ": " + Message, null);
        }
    }

    public partial class AppHttpClient
    {
        static string withQuery(string url, string query) =>
            string.IsNullOrEmpty(query) ? url : url + (url.Contains('?') ? "&" : "?") + query;

        /// <summary>
        /// Runs the OData query with its total count, pageSize rows a page (100 by default); with
        /// fetchAll every page is fetched and the rows joined. A query that sets its own $top or
        /// $skip is sent as it is, as one page.
        /// </summary>
        public async Task<FSharpResult<ODataResult<T>, HttpError>> ODataQuery<T>(string url, [OptionalArgument] FSharpOption<ODataQueryContext<T>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<int> pageSize, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken)
        {
            var query = queries == null ? "" : queries.Value.ToQuery();
            if (query.Contains("$top=") || query.Contains("$skip="))
                return await Send<ODataResult<T>>(HttpMethod.Get, withQuery(url, query + "&$count=true"), null, ignoreInspect, cancellationToken);
            int size = Operators.DefaultArg(pageSize, 100);
            bool all = Operators.DefaultArg(fetchAll, false);
            var rows = new List<T>();
            FSharpOption<int> count = null;
            for (int skip = 0; ; skip += size)
            {
                var page = await Send<ODataResult<T>>(HttpMethod.Get, withQuery(withQuery(url, query), $"$count=true&$top={size}&$skip={skip}"), null, ignoreInspect, cancellationToken);
                if (page.IsError)
                    return FSharpResult<ODataResult<T>, HttpError>.NewError(page.ErrorValue);
                rows.AddRange(page.ResultValue.Value);
                count = page.ResultValue.Count;
                if (!all || page.ResultValue.Value.Length < size || (count != null && skip + size >= count.Value))
                    break;
            }
            return FSharpResult<ODataResult<T>, HttpError>.NewOk(new ODataResult<T>(count, ListModule.OfSeq(rows)));
        }

        /// <summary>One record by its OData url (a missing one is NotFound).</summary>
        public Task<FSharpResult<T, HttpError>> ODataQuerySingle<T>(string url, [OptionalArgument] FSharpOption<ODataQueryContext<T>> queries, [OptionalArgument] FSharpOption<bool> ignoreInspect, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
            Send<T>(HttpMethod.Get, withQuery(url, queries == null ? "" : queries.Value.ToQuery()), null, ignoreInspect, cancellationToken);
    }
}
