using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using LanriNor.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The archive's tool-list and rich-document jobs on the seeded server as it starts (no object
/// types added): the seed's object types let admin put a tool list and an HTML document into a folder.
public class CncJobSeedTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   [Fact]
   public async Task A_tool_list_and_an_html_document_go_into_a_folder_of_the_seeded_archive()
   {
      var client = server.Client;
      var folder = (await client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      var db = server.Factory.Services.CreateScope().ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
      var toolList = db.ToolLists.First();

      var put = await client.PostAsync($"/api/v1/NCFolder/{folder}/ToolList/{toolList.Nr}", null);
      Assert.True(put.IsSuccessStatusCode, put.StatusCode + await put.Content.ReadAsStringAsync());
      var up = await client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/Setup.html", "<h1>Setup</h1>");
      Assert.True(up.IsSuccessStatusCode, up.StatusCode + await up.Content.ReadAsStringAsync());

      var files = db.NcobjectsFiles.AsNoTracking().Include(x => x.NcobjectTypeNrNavigation).ToList();
      Assert.Contains(files, x => x.ToolListNr == toolList.Nr && x.NcobjectTypeNrNavigation.InternalServerType == 2);
      Assert.Equal("html", files.Single(x => x.FileName == "Setup.html").NcobjectTypeNrNavigation.FileExtension);
   }
}
