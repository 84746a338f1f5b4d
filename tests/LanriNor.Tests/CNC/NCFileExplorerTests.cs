using System;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using BlazorMonaco.Editor;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Components;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The file explorer (preview), opened from a file's row of the CNC archive widget, against the
/// server signed in as admin.
public class NCFileExplorerTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   sealed class Helper : AppHttpClientExtensions.IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
   }

   [Fact]
   public async Task The_preview_button_of_a_file_shows_its_program_text_from_the_server()
   {
      var name = $"O{Random.Shared.Next(2000, 9999)}.nc";
      var text = $"G1 X{Random.Shared.Next(1, 999)} ({name})";
      var folder = (await server.Client.GetFromJsonAsync<JsonElement>("/api/v1/NCFolders")).GetProperty("value")[0].GetProperty("nr").GetInt32();
      Assert.True((await server.Client.PostAsJsonAsync($"/api/v1/NCFolder/{folder}/NCFile/html/{name}", text)).IsSuccessStatusCode);

      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddBlazoredLocalStorage();
      Services.AddFunBlazorWasm();
      Services.AddScoped<Notification>();
      var http = new AppHttpClientExtensions.AppHttpClient(server.Client, new Helper());
      Services.AddScoped(_ => http);
      Services.AddScoped(_ => new CNCApi(http));
      Services.AddScoped(_ => new SystemApi(http));
      Services.AddScoped<ICNCComponent, CNCComponent>();
      Services.AddSingleton(DispatchProxyButtons.Create<ISystemComponent>());
      Services.AddSingleton(DispatchProxyButtons.Create<IToolComponent>());
      Services.AddSingleton(DispatchProxyButtons.Create<IProcessComponent>());
      Render<MudBlazor.MudPopoverProvider>();
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.CNC.Widgets.cncArchiveManagerWidget(new WidgetViewProp(""))));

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
