using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// Roles and users through the accounts API, and RightsAuthorize refusing a user without the right.
public class RightsTests
{
   [Fact]
   public async Task Admin_manages_roles_and_users_and_a_user_without_the_right_is_refused()
   {
      using var factory = SqliteServer.Start();
      using var admin = await SqliteServer.LoggedIn(factory);
      var role = await admin.PostAsJsonAsync("/api/v1/Roles", new { userRoleId = 0, userRole = "Operators" });
      Assert.Equal(HttpStatusCode.OK, role.StatusCode);
      var roleId = await role.Content.ReadFromJsonAsync<int>();
      var user = await admin.PostAsJsonAsync("/api/v1/Users", new { appUserId = 0, name = "bob", password = "pw", newPassword = (string)null });
      var userId = await user.Content.ReadFromJsonAsync<int>();
      Assert.Equal(HttpStatusCode.OK, (await admin.PostAsync($"/api/v1/Roles/{roleId}/Users/{userId}", null)).StatusCode);
      var users = await admin.GetFromJsonAsync<JsonElement>($"/api/v1/Users?$filter=Name eq 'bob'");
      Assert.Equal(1, users.GetProperty("value").GetArrayLength());

      using var bob = await SqliteServer.LoggedIn(factory, "bob", "pw");
      Assert.Equal(HttpStatusCode.OK, (await bob.GetAsync("/api/v1/Roles")).StatusCode);
      Assert.Equal(HttpStatusCode.Forbidden, (await bob.PostAsJsonAsync("/api/v1/Roles", new { userRoleId = 0, userRole = "Mine" })).StatusCode);
   }
}
