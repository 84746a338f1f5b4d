/*
 * Uploads a fresh NC file through the server's REST API, then opens it from the CNC archive widget
 * and checks that the preview dialog's editor holds exactly the uploaded text.
 */
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using BlazorMonaco.Editor;
using Bunit;
using LanriNor.Tests.Client;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The file explorer (preview), opened from a file's row of the CNC archive widget, against the
/// server signed in as admin.
public class NCFileExplorerTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public async Task The_preview_button_of_a_file_shows_its_program_text_from_the_server()
   {
      // Next's upper bound is exclusive, so names run from O2000 to O9998 and never equal O1000;
      // the random part keeps reruns against the same server apart.
      var name = $"O{Random.Shared.Next(2000, 9999)}.nc";
      var text = $"G1 X{Random.Shared.Next(1, 999)} ({name})";
      // Takes the number of the first folder the server lists; the text is then posted into it as
      // a JSON string body.
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      Assert.True((await server.Client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/{name}", text)).IsSuccessStatusCode);

      ClientStart.AddServices(this, server.Client);
      var cut = ClientStart.CncArchive(this, out var dialogs);

      // Waiting for the name first lets the archive finish loading the new file before its row is
      // searched.
      cut.WaitForAssertion(() => Assert.Contains(name, cut.Markup), TimeSpan.FromSeconds(30));
      var row = cut.FindAll("tr").First(x => x.TextContent.Contains(name) || x.InnerHtml.Contains(name));
      row.QuerySelectorAll("td").Last().QuerySelector("button").Click(); // the preview, before download and delete
      dialogs.WaitForAssertion(() =>
      {
         var editor = dialogs.FindComponent<StandaloneCodeEditor>().Instance;
         Assert.Equal(text, editor.ConstructionOptions(editor).Value);
      }, TimeSpan.FromSeconds(30));
      Assert.Contains(name, dialogs.Markup);
   }
}
