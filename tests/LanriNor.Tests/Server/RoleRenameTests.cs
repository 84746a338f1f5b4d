using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// The roles job renames a role (PUT /api/v1/Roles; its handler updates the row in one statement
/// through UpdateAsync).
public class RoleRenameTests
{
   [Fact]
   public async Task A_renamed_role_reads_back_under_its_new_name()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      var created = await client.PostAsJsonAsync("/api/v1/Roles", new { UserRoleId = 0, UserRole = "Setters" });
      created.EnsureSuccessStatusCode();
      var id = await created.Content.ReadFromJsonAsync<int>();
      (await client.PutAsJsonAsync("/api/v1/Roles", new { UserRoleId = id, UserRole = "Presetters" })).EnsureSuccessStatusCode();
      var role = await client.GetFromJsonAsync<JsonElement>($"/api/v1/Roles/{id}");
      Assert.Equal("Presetters", role.GetProperty("userRole").GetString());
   }
}
