/*
 * Drives the server's accounts and permission endpoints over HTTP against a fresh SQLite-backed
 * server for each test, signed in as the default admin. The first test creates a role and a user,
 * links them, then signs in as that user: reading roles is allowed, but creating one is refused.
 * The second test reads and writes role permissions through the client's typed HTTP wrapper, the
 * same path the client takes.
 */
using System.Linq;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using LanriNor.Share.Permission;
using LanriNor.Tests.Components;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Server;

/// Roles and users through the accounts API, and RightsAuthorize refusing a user without the right;
/// the roles' dashboard and category rights (the permission manager's dashboard tab), read as the
/// client's login reads them, written one role and target at a time.
public class RightsTests
{
   [Fact]
   public async Task Admin_manages_roles_and_users_and_a_user_without_the_right_is_refused()
   {
      using var factory = SqliteServer.Start();
      using var admin = await SqliteServer.LoggedIn(factory);
      var role = await admin.PostAsJsonAsync("/api/v1/Roles", new { userRoleId = 0, userRole = "Operators" });
      Assert.Equal(HttpStatusCode.OK, role.StatusCode);
      // The create endpoint answers with the new key as a bare JSON number, and the following
      // routes use that key.
      var roleId = await role.Content.ReadFromJsonAsync<int>();
      var user = await admin.PostAsJsonAsync("/api/v1/Users", new { appUserId = 0, name = "bob", password = "pw", newPassword = (string)null });
      var userId = await user.Content.ReadFromJsonAsync<int>();
      Assert.Equal(HttpStatusCode.OK, (await admin.PostAsync($"/api/v1/Roles/{roleId}/Users/{userId}", null)).StatusCode);
      var users = await admin.GetFromJsonAsync<JsonElement>($"/api/v1/Users?$filter=Name eq 'bob'");
      Assert.Equal(1, users.GetProperty("value").GetArrayLength());

      using var bob = await SqliteServer.LoggedIn(factory, "bob", "pw");
      Assert.Equal(HttpStatusCode.OK, (await bob.GetAsync("/api/v1/Roles")).StatusCode);
      // The new role was granted no rights, so reading passes but creating a role is refused with
      // 403. The answer is not 401 because bob is signed in.
      Assert.Equal(HttpStatusCode.Forbidden, (await bob.PostAsJsonAsync("/api/v1/Roles", new { userRoleId = 0, userRole = "Mine" })).StatusCode);
   }

   [Fact]
   public async Task A_roles_category_and_dashboard_rights_are_written_and_read_back()
   {
      using var factory = SqliteServer.Start();
      using var admin = await SqliteServer.LoggedIn(factory);
      var http = ClientStart.Service<AppHttpClientExtensions.AppHttpClient>(admin);
      async Task<FSharpList<Permission>> Read() => (await http.Get<FSharpList<Permission>>("/api/Permissions", null, null)).ResultValue;
      // The admin's own rights include ModifyPermission, so the list has entries before anything
      // is written.
      Assert.Contains(await Read(), p => p.Target.Equals(PermissionTarget.ModifyPermission));

      async Task Put(int right, PermissionTarget target) =>
         Assert.True((await http.Put<Permission, Microsoft.FSharp.Core.Unit>("/api/Permissions", new Permission(right, 7, target), null, null)).IsOk);
      await Put(Right.Read.Priority, PermissionTarget.NewCategory(3));
      await Put(Right.Read.Priority, PermissionTarget.NewDashboard(3));
      await Put(Right.Delete.Priority, PermissionTarget.NewCategory(3));
      // Writing Delete for category 3 after Read replaces that row rather than adding a second
      // one. Role 7 therefore ends with exactly two permissions, ordered by target with the
      // category before the dashboard.
      Assert.Equal(new[] { new Permission(Right.Delete.Priority, 7, PermissionTarget.NewCategory(3)), new Permission(Right.Read.Priority, 7, PermissionTarget.NewDashboard(3)) },
         (await Read()).Where(p => p.RoleId == 7).OrderBy(p => p.Target));
   }
}
