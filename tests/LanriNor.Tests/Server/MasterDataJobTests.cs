using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// Machines and sites (with their role links) as the client edits them.
public class MasterDataJobTests
{
   [Fact]
   public async Task Machines_are_created_renamed_and_deleted()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      var nr = await (await client.PostAsJsonAsync("/api/v1/Machines", new { nr = 0, name = "Mill 1", rem = "5 axis" })).Content.ReadFromJsonAsync<int>();
      Assert.Equal(HttpStatusCode.OK, (await client.PutAsJsonAsync($"/api/v1/Machines/{nr}", new { nr, name = "Mill 2", rem = (string)null })).StatusCode);
      Assert.Equal("Mill 2", (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Machines/{nr}")).GetProperty("name").GetString());
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/Machines/{nr}")).StatusCode);
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/v1/Machines/{nr}")).StatusCode);
   }

   [Fact]
   public async Task Sites_are_created_and_linked_to_roles()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      var nr = await (await client.PostAsJsonAsync("/api/v1/Sites", new { nr = 0, name = "Plant B" })).Content.ReadFromJsonAsync<int>();
      var roles = await client.GetFromJsonAsync<JsonElement>("/api/v1/Roles");
      var roleId = roles.GetProperty("value")[0].GetProperty("userRoleId").GetInt32();
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/Sites/{nr}/Role/{roleId}", null)).StatusCode);
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/Sites/{nr}/Role/{roleId}")).StatusCode);
      Assert.Equal("Plant B", (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Sites/{nr}")).GetProperty("name").GetString());
   }
}
