using System.Threading.Tasks;
using Fun.OData.Query;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;

namespace LanriNor.Client.GeneralConfig
{
    /// <summary>
    /// The server's user data (the configs of every user, GET /api/v1/config, OData), as the tool
    /// request checks read it (missing from the first commit; written from its callers in Hooks.g.cs).
    /// </summary>
    public class UserDataApi
    {
        internal AppHttpClient http;

        public UserDataApi(AppHttpClient http) => this.http = http;

        public Task<FSharpResult<ODataResult<T>, HttpError>> GetUserDatas<T>(FSharpList<Query> queries) =>
            http.ODataQuery<T>("/api/v1/config", FSharpOption<Fun.OData.Query.DslCE.ODataQueryContext<T>>.Some(new Fun.OData.Query.DslCE.ODataQueryContext<T>(queries)),
                FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(true), null, null);
    }
}
