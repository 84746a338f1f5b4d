/*
 * Account writes against the server's user and role routes. Each method makes one HTTP call
 * through the shared client and returns a Result that is Unit on success or an HttpError. Creates
 * use POST, updates use PUT and removals use DELETE. Ids and role membership travel in the path,
 * while user, role and rights data travel as the body.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using LanriNor.Share.Account;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components
{
  // The account writes the permission manager and the user dialogs call (missing from the first
  // commit; written from the server's AccountsController routes and the client's callers in 010).
  public partial class AccountApi
  {
    /// <summary>
    /// Create and update share one route and body type and differ only in verb. The body's content,
    /// not the URL, tells the server which user is meant.
    /// </summary>
    public Task<FSharpResult<Unit, HttpError>> CreateUser(UpsertUserDto user) => this.http.Post<UpsertUserDto, Unit>("/api/v1/Users", user, null, null);

    public Task<FSharpResult<Unit, HttpError>> UpdateUser(UpsertUserDto user) => this.http.Put<UpsertUserDto, Unit>("/api/v1/Users", user, null, null);

    /// <summary>The signed-in user's own name and password.</summary>
    public Task<FSharpResult<Unit, HttpError>> UpdateMyProfile(UpsertUserDto user) => this.http.Put<UpsertUserDto, Unit>("/api/v1/Me/Profile", user, null, null);

    /// <summary>
    /// The id is appended to the path as its decimal text, for example 42 becomes /api/v1/Users/42.
    /// </summary>
    public Task<FSharpResult<Unit, HttpError>> DeleteUser(int id) => this.http.Delete("/api/v1/Users/" + id, null, null);

    public Task<FSharpResult<Unit, HttpError>> CreateRole(Role role) => this.http.Post<Role, Unit>("/api/v1/Roles", role, null, null);

    public Task<FSharpResult<Unit, HttpError>> UpdateRole(Role role) => this.http.Put<Role, Unit>("/api/v1/Roles", role, null, null);

    public Task<FSharpResult<Unit, HttpError>> DeleteRole(int id) => this.http.Delete("/api/v1/Roles/" + id, null, null);

    /// <summary>
    /// Membership is given entirely by the path, so the POST sends a null body.
    /// </summary>
    public Task<FSharpResult<Unit, HttpError>> AddUserToRole(int roleId, int userId) => this.http.Post<object, Unit>("/api/v1/Roles/" + roleId + "/Users/" + userId, null, null, null);

    public Task<FSharpResult<Unit, HttpError>> RemoveUserFromRole(int roleId, int userId) => this.http.Delete("/api/v1/Roles/" + roleId + "/Users/" + userId, null, null);

    /// <summary>
    /// The role id goes in the path and the rights change goes as the body.
    /// </summary>
    public Task<FSharpResult<Unit, HttpError>> UpdateRoleRights(int roleId, RoleRightsChangePayload payload) => this.http.Put<RoleRightsChangePayload, Unit>("/api/v1/Roles/" + roleId + "/Rights", payload, null, null);
  }
}
