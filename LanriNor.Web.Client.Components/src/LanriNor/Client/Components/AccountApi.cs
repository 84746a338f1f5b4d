/*
 * Wraps an AppHttpClient to issue an OData query for rights. It returns a task of an F# Result
 * that holds either the OData result or an HttpError.
 */
namespace LanriNor.Client.Components
{
    using static AppHttpClientExtensions;
    using Microsoft.FSharp.Core;
    using Fun.OData.Query.DslCE;
    using System;
    using System.Threading.Tasks;
    [Serializable]
    public partial class AccountApi
    {
        internal AppHttpClient http;
        public AccountApi(AppHttpClient http) => this.http = http;
        /// <summary>
        /// A None argument, which F# represents as null, is replaced by a fresh empty
        /// ODataQueryContext, so the client always receives Some. The remaining arguments pass true
        /// and three nulls.
        /// </summary>
        public Task<FSharpResult<ODataResult<T>, HttpError>> GetRights<T>([OptionalArgument] FSharpOption<ODataQueryContext<T>> quries) => this.http.ODataQuery<T>("/api/v1/Rights", FSharpOption<ODataQueryContext<T>>.Some(quries != null ? quries.Value : new ODataQueryContext<T>()), FSharpOption<bool>.Some(true), null, null, null);
    }
}
