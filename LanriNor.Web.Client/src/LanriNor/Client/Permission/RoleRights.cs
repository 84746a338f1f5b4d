using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Account;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Permission;

/// <summary>
/// The system rights a role holds, read from the server's role with its right links (missing from
/// the first commit, where the permission page loads them under the short name bsl and the login
/// keeps the signed-in user's).
/// </summary>
internal static class RoleRights
{
    internal static async Task<FSharpResult<FSharpList<AppUserRights>, HttpError>> load(AppHttpClient http, int roleId)
    {
        var role = await http.Get<JsonElement>("/api/v1/Roles/" + roleId + "?$expand=AppRoleRightLinks($expand=AppRight)", FSharpOption<bool>.Some(true), null);
        if (role.IsError) return FSharpResult<FSharpList<AppUserRights>, HttpError>.NewError(role.ErrorValue);
        var rights = new List<AppUserRights>();
        foreach (var link in role.ResultValue.GetProperty("AppRoleRightLinks").EnumerateArray())
        {
            var r = link.GetProperty("AppRight");
            rights.Add(new AppUserRights(r.GetProperty("AppRightId").GetInt32(), r.GetProperty("Name").GetString(),
                r.TryGetProperty("Description", out var d) && d.ValueKind == JsonValueKind.String ? d.GetString() : null));
        }
        return FSharpResult<FSharpList<AppUserRights>, HttpError>.NewOk(ListModule.OfSeq(rights));
    }
}
