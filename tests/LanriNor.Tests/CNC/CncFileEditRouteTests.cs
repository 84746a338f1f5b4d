/*
 * Saves a CNC file through the API in the form the editor's archive uses, then checks both the
 * stored text and the database record. First a file is created in the first listed folder, and its
 * record number is read straight from the data context. Then it is overwritten with a PUT that
 * carries only new text. The content endpoint must return that text with Cache-Control: no-store,
 * and the record must keep its name and be at revision 1.
 */
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The CNC file editor's save as the archive sends it: the new text without a new name, read back
/// past the browser's cache.
public class CncFileEditRouteTests(SignedInServer server) : IClassFixture<SignedInServer>
{
   [Fact]
   public async Task A_file_saved_from_the_editor_without_a_name_keeps_its_name_and_reads_back_the_new_text()
   {
      var client = server.Client;
      var folder = (await client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      // A random name keeps this file apart from files made by other tests that share the same
      // signed-in server fixture.
      var name = $"O{System.Random.Shared.Next(3000, 9999)}.nc";
      Assert.True((await client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/{name}", "G0 X0")).IsSuccessStatusCode);
      // The POST response is not read. The new record's number is looked up by file name in a
      // fresh scope of the server's own data context.
      var nr = server.Factory.Services.CreateScope().ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>().NcobjectsFiles.Single(x => x.FileName == name).Nr;

      var put = await client.PutAsJsonAsync($"/api/v1/NCFiles/html/{nr}", "G0 X0\nG4");
      Assert.True(put.IsSuccessStatusCode, put.StatusCode + await put.Content.ReadAsStringAsync());
      var read = await client.GetAsync($"/api/v1/NCFiles/{nr}/Content");
      // NoStore is null when the response has no Cache-Control header. The tuple then fails to
      // compare equal to true.
      Assert.Equal(("G0 X0\nG4", true), (await read.Content.ReadAsStringAsync(), read.Headers.CacheControl?.NoStore));
      // A new scope gives a new context, so this reads the row as the PUT left it rather than an
      // entity tracked earlier.
      var file = server.Factory.Services.CreateScope().ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>().NcobjectsFiles.Single(x => x.Nr == nr);
      Assert.Equal((name, 1), (file.FileName, file.Revision));
   }
}
