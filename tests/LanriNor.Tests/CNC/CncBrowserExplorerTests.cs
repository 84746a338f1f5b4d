using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using BlazorMonaco.Editor;
using Bunit;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.CNC;

/// Faults the CNC file explorer (preview) showed in Chromium, caught through a file row of the
/// archive widget against the server signed in as admin.
public class CncBrowserExplorerTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public async Task After_an_editor_save_the_explorer_still_shows_the_saved_file()
   {
      var name = $"O{Random.Shared.Next(2000, 9999)}.nc";
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      Assert.True((await server.Client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/{name}", "G0 X0")).IsSuccessStatusCode);
      ClientStart.AddServices(this, server.Client);
      // the text the Monaco editor holds when the save reads it
      JSInterop.Setup<string>("blazorMonaco.editor.getValue", _ => true).SetResult("G0 X0\nG4");
      var cut = ClientStart.CncArchive(this, out var dialogs);
      cut.WaitForAssertion(() => Assert.Contains(name, cut.Markup), TimeSpan.FromSeconds(30));
      cut.FindAll("tr").First(x => x.InnerHtml.Contains(name)).QuerySelectorAll("td").Last().QuerySelector("button").Click();
      // the editor once the file's text has loaded into it
      dialogs.WaitForAssertion(() =>
      {
         var editor = dialogs.FindComponent<StandaloneCodeEditor>().Instance;
         Assert.Equal("G0 X0", editor.ConstructionOptions(editor).Value);
      }, TimeSpan.FromSeconds(30));
      // the user's typing, as Monaco reports it
      var typed = dialogs.FindComponent<StandaloneCodeEditor>();
      await typed.InvokeAsync(() => typed.Instance.OnDidChangeModelContent.InvokeAsync(new ModelContentChangedEvent()));

      dialogs.WaitForAssertion(() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.Save")).Click(), TimeSpan.FromSeconds(30));

      // the folder's files reloaded: the saved file's new revision
      cut.WaitForAssertion(() => Assert.Contains("V001", cut.FindAll("tr").First(x => x.InnerHtml.Contains(name)).InnerHtml), TimeSpan.FromSeconds(30));
      dialogs.WaitForAssertion(() =>
      {
         var editor = dialogs.FindComponent<StandaloneCodeEditor>().Instance;
         Assert.Equal("G0 X0\nG4", editor.ConstructionOptions(editor).Value);
         Assert.Contains(name, dialogs.Markup);
      }, TimeSpan.FromSeconds(30));
   }
}
