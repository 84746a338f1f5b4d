using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components;

public partial class LogisticsApi
{
    /// <summary>Clears the booking history (DELETE /api/v1/Actions; the logistics settings right).</summary>
    public Task<FSharpResult<Unit, HttpError>> ClearHistories() => http.Delete("/api/v1/Actions", null, null);
}
