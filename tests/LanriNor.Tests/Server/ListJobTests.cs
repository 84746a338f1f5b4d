/*
 * Uses one signed-in server, shared by the class, for two checks. It reads each list endpoint one
 * row at a time with a count, and it duplicates the first tool list, then compares the copy
 * through the client's ToolApi and directly in the database.
 */
using System.Linq;
using System.Net.Http.Json;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Tests.Components;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Server;

/// The explorers' reads, paged and counted as the client asks for them, and tool-list duplication
/// (the copy read back as the tool-list editor's record).
public class ListJobTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   [Theory]
   [InlineData("/api/v1/Parts", 1)]
   [InlineData("/api/v1/Tools", 1)]
   [InlineData("/api/v1/ToolLists", 1)]
   [InlineData("/api/v1/CostCenters", 1)]
   [InlineData("/api/v1/Rights", 1)]
   [InlineData("/api/v1/RCStates", 2)]
   [InlineData("/api/v1/RCStates/Parts", 0)]
   [InlineData("/api/v1/Dashboards", 0)]
   [InlineData("/api/v1/config", 0)]
   [InlineData("/api/v1/NCMachines", 0)]
   [InlineData("/api/v1/NCFolders", 0)]
   [InlineData("/api/v1/NCFiles", 0)]
   public async Task Lists_answer_with_the_seeded_rows(string url, int atLeast)
   {
      // $count=true adds @odata.count with the number of all matches, while $top=1 caps the page.
      // So a count of 5 still comes with at most one row, and some lists may legitimately be empty
      // (atLeast 0).
      var page = await server.Client.GetFromJsonAsync<JsonElement>(url + "?$top=1&$count=true");
      Assert.True(page.GetProperty("@odata.count").GetInt32() >= atLeast);
      Assert.True(page.GetProperty("value").GetArrayLength() <= 1);
   }

   [Fact]
   public async Task A_tool_list_is_duplicated_with_its_tools()
   {
      var (factory, client) = (server.Factory, server.Client);
      var source = (await client.GetFromJsonAsync<JsonElement>("/api/v1/ToolLists?$top=1")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      // The duplication endpoint answers the new list's number as a bare JSON integer.
      var copy = await (await client.PostAsJsonAsync($"/api/v1/ToolLists/{source}/Duplication", new { ident = "Copy" })).Content.ReadFromJsonAsync<int>();
      var tools = ClientStart.Service<ToolApi>(client);
      var copied = (await tools.GetToolList<LanriNor.Share.Tool.ToolListCuo>(copy, null)).ResultValue;
      // The copy keeps its own number and takes the ident given in the duplication body.
      Assert.Equal((copy, "Copy"), (copied.Number, copied.Ident));
      using var scope = factory.Services.CreateScope();
      var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
      // ToolList rows are counted for the source number and for the copy's number. Equal counts
      // mean every tool row of the list was copied.
      Assert.Equal(db.ToolList.Count(x => x.ToolListNr == source), db.ToolList.Count(x => x.ToolListNr == copy));
   }
}
