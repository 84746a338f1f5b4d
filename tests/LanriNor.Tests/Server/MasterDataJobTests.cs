/*
 * Exercises the master data endpoints on the class's shared signed-in server. Each test creates
 * its own record and gets its numeric key back as the bare JSON body of the POST. It then edits,
 * links or deletes the record and reads the outcome back.
 */
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// Machines, sites (with their role links), class groups and release states as the client edits them.
public class MasterDataJobTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   [Fact]
   public async Task Machines_are_created_renamed_and_deleted()
   {
      var (factory, client) = (server.Factory, server.Client);
      var nr = await (await client.PostAsJsonAsync("/api/v1/Machines", new { nr = 0, name = "Mill 1", rem = "5 axis" })).Content.ReadFromJsonAsync<int>();
      Assert.Equal(HttpStatusCode.OK, (await client.PutAsJsonAsync($"/api/v1/Machines/{nr}", new { nr, name = "Mill 2", rem = (string)null })).StatusCode);
      Assert.Equal("Mill 2", (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Machines/{nr}")).GetProperty("name").GetString());
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/Machines/{nr}")).StatusCode);
      // After the delete, a single-item GET on the old number answers 404.
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/v1/Machines/{nr}")).StatusCode);
   }

   [Fact]
   public async Task Sites_are_created_and_linked_to_roles()
   {
      var (factory, client) = (server.Factory, server.Client);
      var nr = await (await client.PostAsJsonAsync("/api/v1/Sites", new { nr = 0, name = "Plant B" })).Content.ReadFromJsonAsync<int>();
      var roles = await client.GetFromJsonAsync<JsonElement>("/api/v1/Roles");
      var roleId = roles.GetProperty("value")[0].GetProperty("userRoleId").GetInt32();
      // A link to the first listed role is added with an empty POST and then removed. Both calls
      // must answer 200, and the site can still be read by its name afterwards.
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsync($"/api/v1/Sites/{nr}/Role/{roleId}", null)).StatusCode);
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/Sites/{nr}/Role/{roleId}")).StatusCode);
      Assert.Equal("Plant B", (await client.GetFromJsonAsync<JsonElement>($"/api/v1/Sites/{nr}")).GetProperty("name").GetString());
   }

   [Fact]
   public async Task Class_groups_are_created_in_their_tree_and_deleted()
   {
      var (factory, client) = (server.Factory, server.Client);
      // The top-level group is created with an empty subgroup list. The subgroup names its parent
      // through classGroup1Nr.
      var group = await (await client.PostAsJsonAsync("/api/v1/ClassGroups1s", new { nr = 0, name = "Drills", classGroups2 = new object[0] })).Content.ReadFromJsonAsync<int>();
      var sub = await client.PostAsJsonAsync("/api/v1/ClassGroups2s", new { nr = 0, name = "Twist", classGroup1Nr = group, classes = new object[0] });
      Assert.Equal(HttpStatusCode.OK, sub.StatusCode);
      // The subgroup's number is read from its create response only after that response's status
      // was checked.
      Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"/api/v1/ClassGroups2s/{await sub.Content.ReadFromJsonAsync<int>()}")).StatusCode);
      // Deleting an unknown top-level group answers 400, not 404.
      Assert.Equal(HttpStatusCode.BadRequest, (await client.DeleteAsync("/api/v1/ClassGroups1s/999")).StatusCode);
   }

   [Fact]
   public async Task A_release_state_change_goes_into_the_history()
   {
      var client = server.Client;
      // The target is sent in the Case/Fields shape the API reads: Case names the kind, Fields
      // holds its values, here part 1.
      var change = new { target = new System.Collections.Generic.Dictionary<string, object> { ["Case"] = "Part", ["Fields"] = new[] { 1 } }, changeToState = 2, changeReason = "checked" };
      Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("/api/v1/RCStates", change)).StatusCode);
      // History rows for part 1 come back through OData, and the first row is the one checked.
      var history = await client.GetFromJsonAsync<JsonElement>("/api/v1/RCStates/Parts?$filter=PartId eq 1");
      var row = history.GetProperty("value")[0];
      // The part had no history: it changes from the first release state.
      Assert.Equal(("checked", 1, 2), (row.GetProperty("changeReason").GetString(), row.GetProperty("changeFromState").GetInt32(), row.GetProperty("changeToState").GetInt32()));
   }
}
