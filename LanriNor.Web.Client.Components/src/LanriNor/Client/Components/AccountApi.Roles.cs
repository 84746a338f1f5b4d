using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.OData.Query;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components
{
  public partial class AccountApi
  {
    /// <summary>The user roles (OData over /api/v1/Roles); the logistics sites-per-role list reads them with their site links.</summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetRoles<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/Roles", queries, fetchAll, pageSize);
  }
}
